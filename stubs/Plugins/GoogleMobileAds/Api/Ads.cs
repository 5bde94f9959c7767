// Stand-in for the Google Mobile Ads plug-in: the banner, interstitial and request that AdController
// uses. There is no ad network here: every load fails with a message that says so.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad network here" });
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public InterstitialAd(string adUnitId) { }
		public bool IsLoaded() { return false; }
		public void Show() { }

		public void LoadAd(AdRequest request)
		{
			if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad network here" });
		}
	}
}
