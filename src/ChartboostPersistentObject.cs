/*
 * Keeps its object through scene loads. One second after ShowChartboostAd it shows a Chartboost
 * interstitial, unless the appstore is "noAds" or a purchase is recorded.
 */
using UnityEngine;

public class ChartboostPersistentObject : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
	}
	
	void ShowChartboostAd ()
	{
		Invoke ("ShowChartboostAd_invoked", 1);
	}
	
	void ShowChartboostAd_invoked ()
	{
		if (PlayerPrefs.GetString ("appstore") == "noAds") {
			return;
		}
		
		if (PlayerPrefs.GetInt ("playerMadeAPurchase") == 1) {
			return;
		}
		
		Chartboost.ShowInterstitial ();
	}
}
