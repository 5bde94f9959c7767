using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads the banner and the interstitial. The menu makes one from a prefab and finds it by name
/// afterwards, so it keeps itself across scene loads.
/// </summary>
public class AdController : MonoBehaviour {

	public string bannerAdUnitId;
	public string interstitialAdUnitId;
	private BannerView banner;
	private InterstitialAd interstitial;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	void RequestBanner(){
		banner = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		banner.AdFailedToLoad += (sender, args) => Debug.Log("Banner failed to load: " + args.Message);
		banner.LoadAd(new AdRequest.Builder().Build());
	}

	void RequestInterstitial(){
		interstitial = new InterstitialAd(interstitialAdUnitId);
		interstitial.AdFailedToLoad += (sender, args) => Debug.Log("Interstitial failed to load: " + args.Message);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Shows the interstitial only when one has loaded, and says whether it did.
	/// </summary>
	public bool ShowInterstitial(){
		if(interstitial != null && interstitial.IsLoaded()){
			interstitial.Show();
			return true;
		}
		return false;
	}
}
