// Stand-in for the AdMob plugin: it logs the ad that it would show and shows none.
using UnityEngine;

public class AdmobAd {
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance(){
		return instance;
	}

	public void ShowInterstitialAd(){
		Debug.Log( "AdMob: interstitial ad" );
	}

	public void ShowBannerAd(){
		Debug.Log( "AdMob: banner ad shown" );
	}

	public void HideBannerAd(){
		Debug.Log( "AdMob: banner ad hidden" );
	}
}
