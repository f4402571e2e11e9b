// Stand-in for the GoogleMobileAds SDK: banners and interstitials, no network.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public enum AdPosition { Top, Bottom }
	public class AdSize { public static readonly AdSize Banner = new AdSize(); }

	public class AdRequest
	{
		public List<string> TestDevices = new List<string>();
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
		public void LoadAd(AdRequest request) { }
		public void Destroy() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public InterstitialAd(string adUnitId) { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
		public void LoadAd(AdRequest request) { }
		public bool IsLoaded() { return false; }
		public void Show() { }
		public void Destroy() { }
	}
}

// Named by usings in the game's scripts; nothing of them is called.
namespace GoogleMobileAds.Common { internal static class Namespace { } }
namespace GoogleMobileAds.Mediation { internal static class Namespace { } }
