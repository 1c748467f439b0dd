/*
 * Shows a cached Chartboost interstitial when this scene starts, then loads the main scene after
 * the ad finishes. It loads the main scene at once if no ad is cached or caching fails. Both
 * Chartboost events are hooked in OnEnable and unhooked in OnDisable, which also asks for a new
 * interstitial for the next visit.
 */
using UnityEngine;

public class AdSceneScript : MonoBehaviour
{
	void Start ()
	{
		bool cached = ChartboostAndroid.hasCachedInterstitial(GScript.AD_SCENE);
		Debug.Log("Ad hasCachedInterstitial: " + cached);

		// Without a cached ad no finish event would come, so the scene moves on directly.
		if(cached)
		{
			ChartboostAndroid.showInterstitial(GScript.AD_SCENE);
		} else {
			GotoMain();
		}
		
	}
	
	private void GotoMain(){
		Application.LoadLevel(GScript.MAIN_SCENE);
	}
	
	private void OnEnable()
	{
        Debug.Log("Ad Enable");
		ChartboostAndroidManager.didFailToCacheInterstitialEvent += didFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
	}
	
	private void OnDisable()
	{
        Debug.Log("Ad Disable");
        ChartboostAndroidManager.didFailToCacheInterstitialEvent -= didFailToLoadInterstitialEvent;
        ChartboostAndroidManager.didFinishInterstitialEvent -= didFinishInterstitialEvent;
        
        ChartboostAndroid.cacheInterstitial(GScript.AD_SCENE);
	}
	
    void didFailToLoadInterstitialEvent( string location )
    {
        Debug.Log( "didFailToLoadInterstitialEvent: " + location );
        GotoMain();
    }
	
	void didFinishInterstitialEvent( string location, string reason )
    {
        Debug.Log( "didFinishInterstitialEvent. Location: " + location + ", reason: " + reason );
        GotoMain();
    }
}
