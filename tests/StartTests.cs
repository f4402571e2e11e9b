using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class StartTests : World
{
	static AudioSource Bgm { get { return SoundManager.Instance.GetComponents<AudioSource>()[0]; } }

	static AdManager Managers(string interstitialId = null)
	{
		Scene("Managers", () =>
		{
			Host.TitleScene.BuildManagers();
			if (interstitialId != null) Object.FindObjectOfType<AdManager>().Android_Interstitial = interstitialId;
		});
		Engine.Step();
		return AdManager.Instance;
	}

	[Fact]
	public void AdManagerShowsBannersAndInterstitials()
	{
		AdManager ad = Managers();
		ad.ShowBanner();
		Assert.True(ad.CheckBanner());
		ad.ShowBanner();
		Assert.Single(BannerView.OnScreen);
		ad.HideBanner();
		Assert.False(ad.CheckBanner());
		Assert.Empty(BannerView.OnScreen);

		SoundManager.Instance.PlayBGM(EN_BGM_KIND.BGM_OPENING);
		Engine.Step();
		Assert.True(ad.ShowInterstitial());
		Assert.False(ad.ShowInterstitial());
		Engine.Step();
		Assert.False(Bgm.isPlaying);
		Engine.Run(InterstitialAd.ShowSeconds);
		Assert.True(Bgm.isPlaying);
		Assert.Empty(BannerView.OnScreen);
		Engine.Run(0.5f);
		Assert.Single(BannerView.OnScreen);
		Assert.True(ad.ShowInterstitial());
	}

	[Fact]
	public void FailedInterstitialShowsTheBanner()
	{
		AdManager ad = Managers("");
		Engine.Step();
		Assert.False(ad.ShowInterstitial());
		Assert.True(ad.CheckBanner());
		Assert.Single(BannerView.OnScreen);
	}
}
