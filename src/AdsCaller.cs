/*
 * Provides public methods that show ads, quit the app after a delay and open store pages. Ads go
 * through a scene object found by name or through a static call. Store links are picked by the
 * PlayerPrefs "appstore" value.
 */
using UnityEngine;

public class AdsCaller : MonoBehaviour
{
	public void ShowChartBoost(){
		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd");
	}
	
	public void ShowChartBoostOnExit(){
		Debug.Log("exit game tapped");
		
		// GameObject.Find returns null when no object has that name, so the broadcast fails and
		// the delayed quit below is never scheduled.
		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		
		// Invoke looks up ExitGameNow by its name string, so renaming that method breaks the quit
		// without any compile error.
		Invoke("ExitGameNow", 2);

	}
	
	void ExitGameNow(){
		Debug.Log("Exiting the game");
		Application.Quit();
	}
	
	public void ShowAppLovin(){
		AppLovin.ShowInterstitial();
	}
	
	public void MoreGame(){
		// Each branch opens a URL stored under a store-specific key. Any other appstore value only
		// logs that value.
		if(PlayerPrefs.GetString("appstore") == "google"){
				Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));
		} else if(PlayerPrefs.GetString("appstore") == "amazon"){
				Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));
		} else if(PlayerPrefs.GetString("appstore") == "ios"){	
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
		} else {
			Debug.Log(PlayerPrefs.GetString("appstore"));
		}
	}
	
	public void RateGame(){
		// Follows the same store dispatch as MoreGame, but reads the rateGameLink_ keys.
		if(PlayerPrefs.GetString("appstore") == "google"){
				Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));
		} else if(PlayerPrefs.GetString("appstore") == "amazon"){
				Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));
		} else if(PlayerPrefs.GetString("appstore") == "ios"){	
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
		} else {
			Debug.Log(PlayerPrefs.GetString("appstore"));
		}
	
	}
}
