/*
 * Static helpers that load and show an interstitial ad. Each first runs a one-time initialisation
 * guarded by a static flag, so either may be called first.
 */
using UnityEngine;
using admob;

public class AdMobManager : MonoBehaviour {
	public static bool initialized = false;

	public static void loadEndOfGameAdd(){
		checkAndInitAdMob ();
		Admob.Instance ().loadInterstitial();
	}
	
	public static void showEndOfGameAddIfLoaded(){
		checkAndInitAdMob ();
		if(Admob.Instance().isInterstitialReady()){
			Admob.Instance().showInterstitial();
		}
	}
	
	private static void checkAndInitAdMob(){
		if (!initialized) {
			Admob.Instance ().initAdmob ("YOUR_ADMOB_BANNER_AD_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
			Admob.Instance ().setTesting (false);
			initialized = true;
		}
	}
}
