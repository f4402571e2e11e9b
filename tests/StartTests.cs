/*
 * Drives the title and story scenes through host commands and checks what the player sees and
 * hears. It covers button timing, muting, sharing, the fade into the story, story text per
 * language and day, and ads. Title loads the real title scene, while Story and Managers build only
 * the manager objects. Story also swaps MainScene for an empty scene that counts its loads.
 * Restarts go through World.Start on the same data folder, so a save written by one start is read
 * by the next.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class StartTests : World
{
	/// <summary>
	/// The music channel is taken as the first AudioSource on the sound manager; the start-button
	/// test reads the effect channel at index 3.
	/// </summary>
	static AudioSource Bgm { get { return SoundManager.Instance.GetComponents<AudioSource>()[0]; } }
	static PlayerDataManagerScript Data { get { return PlayerDataManagerScript.Instance; } }
	static GameObject Obj(string name) { return Engine.LiveObjects().Last(g => g.name == name); }
	static T The<T>() where T : Component { return Object.FindObjectOfType<T>(); }

	/// <summary>Host commands, as the host reads them.</summary>
	static void Do(params string[] commands) { foreach (string c in commands) Host.Program.Run(c); }

	static void Title()
	{
		Engine.LoadScene("TitleScene");
		Engine.Step();
	}

	/// <summary>Counts the loads of an empty MainScene.</summary>
	int mains;
	/// <summary>
	/// Any MainScene load only bumps mains, so a test can count how often the story hands over to
	/// the run without building it.
	/// </summary>
	void Story(int tutorialSt = 0, ulong playCt = 0)
	{
		Engine.RegisterScene("MainScene", () => mains++);
		Scene("Managers", Host.TitleScene.BuildManagers);
		Engine.Step();
		Data.GameData.TutorialSt = tutorialSt;
		Data.GameData.PlayCt = playCt;
		Engine.LoadScene("ChangeMainScene");
		Engine.Step();
	}

	static AdManager Managers(string interstitialId = null)
	{
		Scene("Managers", () =>
		{
			Host.TitleScene.BuildManagers();
			// An empty id here makes ShowInterstitial return false while banners still work, as
			// the end of the ad test checks.
			if (interstitialId != null) The<AdManager>().Android_Interstitial = interstitialId;
		});
		Engine.Step();
		return AdManager.Instance;
	}

	[Fact]
	public void FirstStartWakesTheManagersAndTheIntroBringsTheButtons()
	{
		Title();
		Assert.True(File.Exists(Path.Combine(DataDir, "PDATA.bin")));
		Assert.All(new Object[] { GameManagerScript.Instance, Data, SoundManager.Instance, AdManager.Instance, GameCenterManagerScript.Instance, ShareManagerScript.Instance, FadeManager.Instance }, m => Assert.True(m));
		Assert.Equal("bgm_opening", Bgm.clip.name);
		Assert.True(Bgm.isPlaying);
		Assert.Equal(0, The<TitleManagerScript>().TitleSSRoot.AnimationNo);

		// The title's buttons appear in turn: sound by 0.5 s, share by 1.2 s, start by 1.7 s.
		Do("wait 0.5");
		Assert.True(Obj("SoundButton").activeSelf);
		Assert.False(Obj("ShareButton").activeSelf);
		Do("wait 0.7");
		Assert.True(Obj("ShareButton").activeSelf);
		Assert.False(Obj("RankingButton").activeSelf);
		Assert.False(Obj("StartButton").activeSelf);
		// Locked until the logo's key 5: the sound stays on, no achievements, only the banner.
		Do("click SoundButton", "click AchieveButton", "wait 0.5");
		Assert.False(SoundManager.Instance.volume.Mute);
		Assert.Empty(Social.Shown);
		Assert.Single(BannerView.OnScreen);
		Assert.True(Obj("StartButton").activeSelf);
		Assert.False(Obj("ModeBadge").activeSelf);
		Assert.False(Obj("RankingButton").activeSelf);

		// The start button plays its first animation once, then loops the second.
		Do("wait 3");
		Script_SpriteStudio_Root start = The<TitleManagerScript>().StartSSRoot;
		Assert.Equal(1, start.AnimationNo);
		Assert.True(start.IsPlaying);

		// After saving StageClearNo 9 and restarting, the title opens with animation 1, shows the
		// ranking button by 1.2 s and the badge by 1.7 s.
		Data.GameData.StageClearNo = 9;
		Data.SaveData();
		Start(RuntimePlatform.IPhonePlayer, SystemLanguage.Japanese);
		Title();
		Assert.Equal(1, The<TitleManagerScript>().TitleSSRoot.AnimationNo);
		Do("wait 1.2");
		Assert.True(Obj("RankingButton").activeSelf);
		Do("wait 0.5");
		Assert.Equal("starge_level_hard", Obj("ModeBadge").GetComponent<UISprite>().spriteName);
		Assert.True(Obj("ModeBadge").activeSelf);
	}

	[Fact]
	public void SoundButtonMutesAndTheSettingIsKept()
	{
		Title();
		Do("wait 2", "click SoundButton");
		Assert.Equal("btn_sound_off", Obj("SoundButton").GetComponent<UISprite>().spriteName);
		Assert.All(SoundManager.Instance.GetComponents<AudioSource>(), s => Assert.True(s.mute));

		// The mute setting survives an engine restart, so it is kept on disk with the player data.
		Start();
		Title();
		Assert.Equal("btn_sound_off", Obj("SoundButton").GetComponent<UISprite>().spriteName);
		Assert.All(SoundManager.Instance.GetComponents<AudioSource>(), s => Assert.True(s.mute));
		Do("wait 2", "click SoundButton");
		Assert.Equal("btn_sound_on", Obj("SoundButton").GetComponent<UISprite>().spriteName);
		Assert.All(SoundManager.Instance.GetComponents<AudioSource>(), s => Assert.False(s.mute));
		Start();
		Title();
		Assert.False(SoundManager.Instance.volume.Mute);
	}

	[Fact]
	public void ShareRankingAndAchievementButtons()
	{
		Title();
		Do("wait 2", "click ShareButton");
		Assert.StartsWith("A regular girl", Assert.Single(SocialConnector.Shared));

		Start(RuntimePlatform.IPhonePlayer, SystemLanguage.Japanese);
		Title();
		Do("wait 2", "click ShareButton", "click RankingButton");
		// The shared text follows the system language, and the ranking button opens the
		// leaderboards.
		Assert.StartsWith("普通の女子高生", Assert.Single(SocialConnector.Shared));
		Assert.Equal(new[] { "leaderboards" }, Social.Shown);
		AdManager.Instance.HideBanner();
		Do("click AchieveButton");
		Assert.Equal(new[] { "leaderboards", "achievements" }, Social.Shown);
		Assert.Single(BannerView.OnScreen);
	}

	[Fact]
	public void StartButtonFadesIntoTheStory()
	{
		Title();
		GameManagerScript gm = GameManagerScript.Instance;
		Do("wait 2");
		AdManager.Instance.HideBanner();
		Do("click StartButton");
		AudioSource se = SoundManager.Instance.GetComponents<AudioSource>()[3];
		Assert.Equal("se_piko_ok", se.clip.name);
		Assert.True(se.isPlaying);
		Assert.Single(BannerView.OnScreen);
		// The fade runs out first: after 0.1 s the title is still active and partly faded. By 0.4
		// s ChangeMainScene is loaded, and by 0.7 s it has faded back in with the same game
		// manager.
		Do("wait 0.1");
		Assert.Equal("TitleScene", Engine.ActiveScene);
		Assert.True(FadeManager.Instance.fadeAlpha > 0.3f);
		Do("wait 0.3");
		Assert.Equal("ChangeMainScene", Engine.ActiveScene);
		Do("wait 0.3");
		Assert.Equal(0f, FadeManager.Instance.fadeAlpha);
		Assert.Same(gm, GameManagerScript.Instance);
		Assert.Single(BannerView.OnScreen);
	}

	[Fact]
	public void FirstStoryGoesLineByLineOnTapsThenIntoTheRun()
	{
		Story();
		UILabel label = Obj("TextLabel").GetComponent<UILabel>();
		Assert.Equal(0f, label.alpha);
		Assert.True(Obj("TouchLabel").activeSelf);
		// The first line needs one tap and fades in within 0.6 s. Each of the next 18 is reached
		// with two taps and 1.2 s, and each differs from the one before.
		Do("tap", "wait 0.6");
		Assert.Contains("welcome", label.text);
		Assert.Equal(1f, label.alpha);
		string last = label.text;
		for (int line = 1; line <= 18; line++)
		{
			Do("tap", "tap", "wait 1.2");
			Assert.NotEqual(last, label.text);
			last = label.text;
		}
		Assert.Contains("Aaahhh", label.text);
		// Two more taps after the last line load MainScene exactly once.
		Do("tap", "wait 0.1", "tap", "wait 1");
		Assert.Equal(1, mains);
		Assert.Equal("MainScene", Engine.ActiveScene);

		Start(language: SystemLanguage.Japanese);
		Story();
		Do("wait 0.6");
		Assert.Contains("ようこそ", Obj("TextLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void LaterStoriesShowTheDayAndGoOnWithoutATap()
	{
		// With TutorialSt 1 and PlayCt 4 the story shows day 5, the count plus one. It needs no
		// tap and moves on between 2 and 5 s; in Japanese, PlayCt 0 gives 1.
		Story(1, 4);
		Assert.Equal("the 5 day begins", Obj("TextLabel").GetComponent<UILabel>().text);
		Assert.False(Obj("TouchLabel").activeSelf);
		Do("wait 2");
		Assert.Equal(0, mains);
		Do("wait 3");
		Assert.Equal(1, mains);

		Start(language: SystemLanguage.Japanese);
		Story(1, 0);
		Assert.Equal("1 回目の初日が始まる", Obj("TextLabel").GetComponent<UILabel>().text);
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
		// A second call right after the first returns false. The ad appears one frame later and
		// pauses the music until it closes. The banner returns half a second after, and a new
		// interstitial can then be shown.
		Assert.True(ad.ShowInterstitial());
		Assert.False(ad.ShowInterstitial());
		Engine.Step();
		Assert.NotNull(InterstitialAd.OnScreen);
		Assert.False(Bgm.isPlaying);
		Engine.Run(InterstitialAd.ShowSeconds);
		Assert.Null(InterstitialAd.OnScreen);
		Assert.True(Bgm.isPlaying);
		Assert.Empty(BannerView.OnScreen);
		Engine.Run(0.5f);
		Assert.Single(BannerView.OnScreen);
		Assert.True(ad.ShowInterstitial());

		Start();
		ad = Managers("");
		Engine.Step();
		Assert.False(ad.ShowInterstitial());
		Assert.True(ad.CheckBanner());
		Assert.Single(BannerView.OnScreen);
	}

	[Fact]
	public void BackOnTheTitleTheInterstitialShowsOnceAndTheManagersStayOne()
	{
		Title();
		Engine.Step();
		Assert.Single(BannerView.OnScreen);
		AdManager ad = AdManager.Instance;
		ad.HideBanner();
		// Setting ZenmenKoukouFlg asks the next title load for an interstitial. It appears within
		// 0.2 s, clears the flag and keeps the banner off, and the reload does not duplicate any
		// manager.
		Data.ZenmenKoukouFlg = true;
		Title();
		Do("wait 0.2");
		Assert.NotNull(InterstitialAd.OnScreen);
		Assert.False(Data.ZenmenKoukouFlg);
		Assert.Empty(BannerView.OnScreen);
		Assert.Same(ad, AdManager.Instance);
		Assert.Single(Engine.LiveObjects(), g => g.GetComponent<AdManager>() != null);
		Assert.Single(Engine.LiveObjects(), g => g.GetComponent<SoundManager>() != null);
		Assert.Single(Engine.LiveObjects(), g => g.GetComponent<FadeManager>() != null);

		// While it shows, none is loaded: the title falls back to the banner.
		Data.ZenmenKoukouFlg = true;
		Title();
		Do("wait 0.2");
		Assert.Single(BannerView.OnScreen);
	}

	[Fact]
	public void BackKeyEndsTheProgramOnAndroidOnly()
	{
		Title();
		// Escape asks the engine to quit only when started as Android.
		Do("key Escape");
		Assert.False(Engine.QuitRequested);
		Start(RuntimePlatform.Android);
		Title();
		Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}
}
