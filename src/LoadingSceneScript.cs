/*
 * Shows the logo for logoTime seconds, then the title for titleTime, then loads the menu, after
 * starting the ad library and caching an interstitial.
 */
using UnityEngine;

public class LoadingSceneScript : MonoBehaviour {
	public GameObject logo;
	public float logoTime;
	public GameObject title;
	public float titleTime;
	
	void Start() {
		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
		ChartboostAndroid.setImpressionsUseActivities(true);
		ChartboostAndroid.cacheInterstitial(GScript.AD_SCENE);
		// Invoke delays run on scaled time, so they would not fire at a scale of zero.
		Time.timeScale = 1;
		Invoke("ShowTitle", logoTime);
	}
	
	void ShowTitle() {
		logo.SetActive(false);
		title.SetActive(true);
		Invoke("GotoMenu", titleTime);
	}
	
	void GotoMenu() {
		Application.LoadLevel(GScript.MENU_SCENE);
	}
}
