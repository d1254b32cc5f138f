using UnityEngine;

/// <summary>
/// The store settings that AdsCaller, AmazonAdsPersistentObject and IAPPersistentObject read from
/// PlayerPrefs, set in the scene; Awake writes them before any Start reads them.
/// </summary>
public class StoreSettings : MonoBehaviour
{
	public string appstore;
	public string rateGameLink_googlePlay, rateGameLink_amazon, rateGameLink_ios;
	public string moreGamesPage_googlePlay, moreGamesPage_amazon, moreGamesPage_ios;
	public string amazon_amazonAdsID;
	
	void Awake ()
	{
		PlayerPrefs.SetString ("appstore", appstore);
		PlayerPrefs.SetString ("rateGameLink_googlePlay", rateGameLink_googlePlay);
		PlayerPrefs.SetString ("rateGameLink_amazon", rateGameLink_amazon);
		PlayerPrefs.SetString ("rateGameLink_ios", rateGameLink_ios);
		PlayerPrefs.SetString ("moreGamesPage_googlePlay", moreGamesPage_googlePlay);
		PlayerPrefs.SetString ("moreGamesPage_amazon", moreGamesPage_amazon);
		PlayerPrefs.SetString ("moreGamesPage_ios", moreGamesPage_ios);
		PlayerPrefs.SetString ("amazon_amazonAdsID", amazon_amazonAdsID);
	}
}
