// Stand-in for the GoogleMobileAds SDK: banners and interstitials, no network. An ad unit id is
// valid when it has the SDK's form "ca-app-pub-<publisher>/<unit>"; an empty or invalid one fails
// to load. Interstitial events arrive later, on the main thread, as the SDK's executor brings them.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public readonly int Width, Height;
		public AdSize(int width, int height) { Width = width; Height = height; }
		public override string ToString() { return Width + "x" + Height; }
	}

	public class AdRequest
	{
		public List<string> TestDevices = new List<string>();
		public class Builder { public AdRequest Build() { return new AdRequest(); } }

		internal static bool ValidUnitId(string id)
		{
			if (string.IsNullOrEmpty(id) || !id.StartsWith("ca-app-pub-")) return false;
			string[] parts = id.Substring(11).Split('/');
			return parts.Length == 2 && IsDigits(parts[0]) && IsDigits(parts[1]);
		}
		static bool IsDigits(string s)
		{
			if (s.Length == 0) return false;
			foreach (char c in s) if (c < '0' || c > '9') return false;
			return true;
		}
	}

	public class BannerView
	{
		/// <summary>The banners on screen now.</summary>
		public static readonly List<BannerView> OnScreen = new List<BannerView>();
		static BannerView() { Engine.Resetting += OnScreen.Clear; }

		public readonly string AdUnitId;
		public readonly AdSize Size;
		public readonly AdPosition Position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId; Size = size; Position = position;
			Debug.Log("BannerView: created " + size + " at " + position + " for '" + adUnitId + "'");
		}

		public void LoadAd(AdRequest request)
		{
			if (!AdRequest.ValidUnitId(AdUnitId)) { Debug.Log("BannerView: failed to load, invalid ad unit id '" + AdUnitId + "'"); return; }
			if (!OnScreen.Contains(this)) OnScreen.Add(this);
			Debug.Log("BannerView: loaded and shown at " + Position + " (" + OnScreen.Count + " on screen)");
		}

		public void Destroy()
		{
			if (OnScreen.Remove(this)) Debug.Log("BannerView: destroyed, hidden");
			else Debug.Log("BannerView: destroyed");
		}
	}

	public class InterstitialAd
	{
		/// <summary>How long a shown interstitial stays up before it closes, in seconds.</summary>
		public const float ShowSeconds = 5f;

#pragma warning disable CS0067 // OnAdLeavingApplication: raised when the player taps the ad; nothing taps one here
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
#pragma warning restore CS0067
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		readonly string adUnitId;
		bool loaded, destroyed;

		/// <summary>The interstitial on screen now, or null.</summary>
		public static InterstitialAd OnScreen { get; private set; }
		static InterstitialAd() { Engine.Resetting += () => OnScreen = null; }

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			Debug.Log("InterstitialAd: created for '" + adUnitId + "'");
		}

		public void LoadAd(AdRequest request)
		{
			bool ok = AdRequest.ValidUnitId(adUnitId);
			MobileAdsEventExecutor.ExecuteInUpdate(0f, () =>
			{
				if (destroyed) return;
				if (!ok)
				{
					Debug.Log("InterstitialAd: failed to load, invalid ad unit id '" + adUnitId + "'");
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
					return;
				}
				loaded = true;
				Debug.Log("InterstitialAd: loaded");
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded && !destroyed; }

		public void Show()
		{
			if (!IsLoaded()) { Debug.Log("InterstitialAd: Show before it is loaded, nothing shown"); return; }
			loaded = false;
			OnScreen = this;
			Debug.Log("InterstitialAd: shown");
			MobileAdsEventExecutor.ExecuteInUpdate(0f, () => OnAdOpening?.Invoke(this, EventArgs.Empty));
			MobileAdsEventExecutor.ExecuteInUpdate(ShowSeconds, () =>
			{
				OnScreen = null;
				Debug.Log("InterstitialAd: closed");
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Destroy()
		{
			destroyed = true;
			Debug.Log("InterstitialAd: destroyed");
		}
	}
}

namespace GoogleMobileAds.Common
{
	/// <summary>Runs the SDK's callbacks on the main thread, in Update, once their time has come.</summary>
	public class MobileAdsEventExecutor : MonoBehaviour
	{
		static MobileAdsEventExecutor instance;
		static readonly List<KeyValuePair<float, Action>> queue = new List<KeyValuePair<float, Action>>();
		static MobileAdsEventExecutor() { Engine.Resetting += queue.Clear; }

		/// <summary>Queues an action for the first Update at least the given real seconds from now.</summary>
		public static void ExecuteInUpdate(float delay, Action action)
		{
			if (instance == null)
			{
				var go = new GameObject("MobileAdsMainThreadExecuter");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<MobileAdsEventExecutor>();
			}
			queue.Add(new KeyValuePair<float, Action>(Time.unscaledTime + delay, action));
		}

		void Update()
		{
			foreach (var item in queue.ToArray())
			{
				if (item.Key > Time.unscaledTime + 1e-4f) continue;
				queue.Remove(item);
				item.Value();
			}
		}
	}
}

// Named by a using in the game's scripts; nothing of it is called.
namespace GoogleMobileAds.Mediation { internal static class Namespace { } }
