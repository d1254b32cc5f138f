// Stand-ins for the ad SDKs (AppLovin, Chartboost, Amazon mobile ads, AdMob), which are not on
// these machines: each prints what it was asked, and no ad is shown.
using System;

public static class AppLovin
{
	public static void ShowInterstitial() { Console.WriteLine("AppLovin: interstitial"); }
}

public static class Chartboost
{
	public static void ShowInterstitial() { Console.WriteLine("Chartboost: interstitial"); }
}

public static class AdMobAndroid
{
	public static void destroyBanner() { Console.WriteLine("AdMob: destroy banner"); }
}

public enum AmazonBannerSize { AB_SMART_BANNER }
public enum AmazonBannerPlacement { AB_PLACEMENT_BOTTOM }

public static class EasyAmazonAdsManager
{
	public static bool isFixedSize;
	public static void Init(string appKey, AmazonBannerSize size, AmazonBannerPlacement placement, bool testMode, bool logging)
	{
		Console.WriteLine("Amazon ads: init " + appKey + " " + size + " " + placement);
	}
	public static void ShowBanner() { Console.WriteLine("Amazon ads: show banner"); }
	public static void HideBanner() { Console.WriteLine("Amazon ads: hide banner"); }
}
