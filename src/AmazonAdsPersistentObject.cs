/*
 * Shows an Amazon smart banner at the placement chosen in the inspector. It does this only when
 * appstore is "amazon" and no purchase has been recorded.
 */
using UnityEngine;

public class AmazonAdsPersistentObject : MonoBehaviour
{
	public AmazonBannerPlacement amazonBannerPlacement = AmazonBannerPlacement.AB_PLACEMENT_BOTTOM;
	
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetString ("appstore") == "noAds") {
			return;
			
		}
		
		if (PlayerPrefs.GetString ("appstore") != "amazon") {
			return;
			
		}
		
		if (PlayerPrefs.GetInt ("playerMadeAPurchase") == 1) {
			return;
		
		}
		
		// The object is kept across scene loads only after all three checks pass. Otherwise it is
		// destroyed with its scene.
		DontDestroyOnLoad (gameObject);
		
		Debug.Log ("#################" + " Amazon ads ID: " + PlayerPrefs.GetString ("amazon_amazonAdsID"));
		
		EasyAmazonAdsManager.Init (PlayerPrefs.GetString ("amazon_amazonAdsID"), AmazonBannerSize.AB_SMART_BANNER, amazonBannerPlacement, false, false);

		EasyAmazonAdsManager.isFixedSize = true;
		
		EasyAmazonAdsManager.ShowBanner ();

	}
		
}
