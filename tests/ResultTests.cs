/*
 * Exercises the result screen through its UI. Managers restarts with the title's managers and
 * edited save data. Result loads ResultScene with a finished run's points and cleared stage.
 * Click, Tap and Engine.Run drive buttons, full-screen taps and waits. The tests read labels,
 * active objects, the KanjyouIcon animation, the banner, sounds and the saved GameDataClass. They
 * then call Managers again to check that what was written survives a new start.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ResultTests : World
{
	static PlayerDataManagerScript PD { get { return PlayerDataManagerScript.Instance; } }
	static GameDataClass Data { get { return PD.GameData; } }
	/// <summary>
	/// Looked up through the AdManager child on every read, so it finds the current one after a
	/// restart; Banner is whether custom ad 0 is shown.
	/// </summary>
	static AdfurikunUtility Adfuri { get { return AdManager.Instance.transform.FindChild("AdfurikunUtility").GetComponent<AdfurikunUtility>(); } }
	static bool Banner { get { return Adfuri.IsCustomAdShown(0); } }
	static AudioSource[] Audio { get { return SoundManager.Instance.GetComponents<AudioSource>(); } }

	/// <summary>A new start with the managers, the saved data changed by set (the tutorial done unless set says otherwise).</summary>
	void Managers(Action<GameDataClass> set = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, SystemLanguage language = SystemLanguage.English)
	{
		// Running for 0.2 s lets the managers load the save before it is edited. TutorialSt is set
		// to -1 before set runs, so set can turn the tutorial back on.
		Start(platform, language);
		Scene("Managers", Host.TitleScene.BuildManagers);
		Engine.Run(0.2f);
		Data.TutorialSt = -1;
		set?.Invoke(Data);
	}

	/// <summary>The result of a run that scored point and cleared stages up to clear.</summary>
	static void Result(ulong point, int clear = 0)
	{
		// Both values are written before the load so the new scene sees them; one Step then lets
		// the scene start.
		PD.KonkaiPoint = point;
		PD.KonkaiClearStageNo = clear;
		Engine.LoadScene("ResultScene");
		Engine.Step();
	}

	/// <summary>
	/// Takes the last active match in LiveObjects' order, so hidden objects of the same name are
	/// ignored.
	/// </summary>
	static GameObject Find(string name) { return Engine.LiveObjects().LastOrDefault(g => g.name == name && g.activeInHierarchy); }
	static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	static string Icon()
	{
		Script_SpriteStudio_Root icon = Find("KanjyouIcon")?.GetComponent<Script_SpriteStudio_Root>();
		// Null when no KanjyouIcon is active; otherwise the name of the animation it plays, such
		// as high, gift, bad or upgrade.
		return icon == null ? null : icon.DataAnimation[icon.AnimationNo].Name;
	}

	static void Click(string name)
	{
		// Press and Release each get a frame, as a real click would; the assert names the missing
		// button.
		GameObject b = Find(name);
		Assert.True(b != null, "no active " + name);
		UICamera.Press(b);
		Engine.Step();
		UICamera.Release(b);
		Engine.Step();
	}

	/// <summary>A tap on the top-most full-screen area, then the fade out and in of the next line.</summary>
	static void Tap(float wait = 0.7f)
	{
		// The default 0.7 s wait covers the fade to the next text; 0 is passed for a last tap so
		// the caller sees the moment the dialog closes.
		GameObject a = UICamera.TouchArea();
		UICamera.Press(a);
		Engine.Step();
		UICamera.Release(a);
		Engine.Run(wait);
	}

	[Fact]
	public void ArrivalShowsScoresIconBadgesAndAds()
	{
		// MaxPoint equals this run's 2000, which gives the animated high score mark and the high
		// icon. The retry leaderboard gets 7, that is PlayCt 6 plus one.
		Managers(d => { d.Point = 12345; d.MaxPoint = 2000; d.PlayCt = 6; d.StageClearNo = 9; d.ZenmenKoukokuCt = 0; });
		Result(2000, 9);
		Assert.Equal(("2,000", "12,345", "2,000"), (Text("NowScoreLabel"), Text("TotalScoreLabel"), Text("HiScoreLabel")));
		Assert.Equal((true, false), (Find("HighScoreAnime") != null, Find("HighScore") != null));
		Assert.Equal("high", Icon());
		Assert.NotNull(Find("StoreBadge"));
		Assert.Equal("starge_level_hard", Find("ModeBadge").GetComponent<UISprite>().spriteName);
		Assert.Equal((false, false, true), (Find("HelpButton") != null, Find("PresentButton") != null, Banner));
		Assert.Equal((2000L, 7L), (Social.Scores["leaderboard_default"], Social.Scores["leaderboard_retry_ct"]));
		Assert.DoesNotContain("InterstitialAd: shown", Engine.Log);

		// the video offered: the gift icon over a bad score, the interstitial with it
		Managers(d => { d.Point = 40; d.MaxPoint = 2000; d.PlayCt = 0; d.MovieKoukokuCt = 0; d.ZenmenKoukokuCt = 0; }, language: SystemLanguage.Japanese);
		Result(300, 3);
		Assert.Equal("gift", Icon());
		Assert.Equal((true, false, true), (Find("PresentButton") != null, Find("StoreBadge") != null, Find("HelpButton") != null));
		Assert.Equal((true, false), (Find("HighScore") != null, Find("HighScoreAnime") != null));
		Assert.Null(Find("ModeBadge"));
		// Offering the gift moves both counters from 0 to 4 and shows an interstitial; the retry
		// leaderboard is not posted on this arrival.
		Assert.Equal((4, 4), (Data.MovieKoukokuCt, Data.ZenmenKoukokuCt));
		Assert.Contains("InterstitialAd: shown", Engine.Log);
		Assert.False(Social.Scores.ContainsKey("leaderboard_retry_ct"));

		// no video prepared: no gift icon, no present, the counter stays at 0
		Managers(d => { d.MaxPoint = 2000; d.MovieKoukokuCt = 0; d.ZenmenKoukokuCt = 0; });
		AdManager.Instance.transform.FindChild("AdfurikunMovieRewardUtility").GetComponent<AdfurikunMovieRewardUtility>().appID = "";
		Result(300);
		// Without the video neither counter moves and no interstitial is shown either.
		Assert.Equal(((string)null, false, 0, 0), (Icon(), Find("PresentButton") != null, Data.MovieKoukokuCt, Data.ZenmenKoukokuCt));
		Assert.DoesNotContain("InterstitialAd: shown", Engine.Log);

		// No gift icon appears here, so the score alone picks the icon: against MaxPoint 2000, a
		// score of 399 still gives bad and 400 gives none.
		Managers(d => { d.MaxPoint = 2000; d.MovieKoukokuCt = 3; });
		Result(399);
		Assert.Equal("bad", Icon());
		Result(400);
		Assert.Null(Icon());
	}

	[Fact]
	public void ResultTutorialGuidesThroughTheStore()
	{
		// TutorialSt 1 opens the result tutorial; the counters start above zero so the tutorial's
		// effect on them can be seen.
		Managers(d => { d.TutorialSt = 1; d.ZenmenKoukokuCt = 3; d.MovieKoukokuCt = 3; d.ReviewCt = 21; });
		Result(50);
		Assert.False(Banner);
		Engine.Run(0.5f);
		var lines = new System.Collections.Generic.List<string>();
		// At texts 8, 11 and 14 the tap alone must not advance the text; only the named button
		// does. The last tap has no wait so the banner check after the loop catches the close.
		for (int line = 0; line < 22; line++)
		{
			string text = Text("TextLabel");
			lines.Add(text);
			string button = line == 8 ? "TutorialStoreButton" : line == 11 ? "TutorialGunDamageButton" : line == 14 ? "TutorialStoreBackButton" : null;
			if (line == 21) Tap(0f);
			else if (button == null) Tap();
			else
			{
				Tap();
				Assert.Equal(text, Text("TextLabel"));
				Click(button);
				Engine.Run(0.7f);
			}
			if (line == 9)
			{
				// The run is already counted during the tutorial: TutorialSt is -1, and
				// ZenmenKoukokuCt, MovieKoukokuCt and ReviewCt are each one below what was set.
				// The store shows 100 points and no row is marked osusume.
				Assert.Equal((100m, 1UL, -1, 2, 2, 20), (Data.Point, Data.PlayCt, Data.TutorialSt, Data.ZenmenKoukokuCt, Data.MovieKoukokuCt, Data.ReviewCt));
				PowerUpScript store = Find("StoreDialog(Clone)").GetComponent<PowerUpScript>();
				Assert.Equal("100", store.PointNumLabel.text);
				Assert.DoesNotContain(store.PowerViewSc, r => r.OsusumeObj.activeSelf);
			}
			// The gun damage upgrade bought through the tutorial's button costs all 100 points.
			if (line == 11) Assert.Equal((1, 0m), (Data.GunDamageLv, Data.Point));
			// The store dialog is open from the store button to the back button, that is texts 8
			// to 13.
			Assert.Equal(line >= 8 && line < 14, Find("StoreDialog(Clone)") != null);
		}
		// All 22 texts differ, so no tap was lost or doubled.
		Assert.Equal(22, lines.Distinct().Count());
		Assert.StartsWith("[FF0000]【 Girl 】", lines[0]);
		Assert.False(Banner);
		// The banner returns 0.5 s after the tutorial closes.
		Engine.Run(0.5f);
		Assert.True(Banner);
		Assert.Null(Find("ResultTutorial(Clone)"));

		// A new start keeps the bought level, the spent points and the counted play.
		Managers(d => { });
		Assert.Equal((1, 0m, 1UL), (Data.GunDamageLv, Data.Point, Data.PlayCt));
		Managers();
		Assert.Equal(-1, Data.TutorialSt);
	}

	[Fact]
	public void StageClearStoryTellsEachNewlyClearedStage()
	{
		// Reaching 11 from StageClearNo 8 newly clears stages 8, 9 and 10; no review dialog shows,
		// even though ReviewCt is 0.
		Managers(d => { d.StageClearNo = 8; d.PlayCt = 42; d.ReviewCt = 0; });
		Result(100, 11);
		Assert.Equal((11, false), (Data.StageClearNo, Banner));
		Assert.Null(Find("ReviewDialog(Clone)"));
		// The private English story table is read so the expected lines come from the same data;
		// each stage's lines end at its first null or empty entry.
		var table = (string[,])typeof(ResultStageClearScript).GetField("StageClearTextEN", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find("ResultStageClear(Clone)").GetComponent<ResultStageClearScript>());
		var expected = new System.Collections.Generic.List<string>();
		for (int stage = 8; stage < 11; stage++)
			for (int i = 0; !string.IsNullOrEmpty(table[stage, i]); i++) expected.Add(table[stage, i]);
		var seen = new System.Collections.Generic.List<string>();
		Engine.Run(0.5f);
		while (seen.Count < expected.Count)
		{
			seen.Add(Text("TextLabel"));
			// The last tap has no wait, so the banner check below sees the moment the story
			// closes.
			Tap(seen.Count == expected.Count ? 0f : 0.7f);
		}
		// Stage 10's second line is shown with the play count filled in, here 42. It is compared
		// on its own, then replaced with the table entry for the whole-list check.
		int death = expected.IndexOf(table[10, 1]);
		Assert.Equal("[00FF00]【 X 】\n[FFFFFF]You've died 42 times so far.\nThere's probably no one else in the world\nthat's gone through it as much as you.", seen[death]);
		seen[death] = expected[death];
		Assert.Equal(expected, seen);
		Assert.False(Banner);
		Engine.Run(0.5f);
		Assert.True(Banner);
		Assert.Null(Find("ResultStageClear(Clone)"));

		// the ends capped at 27: stage 26 only; the saved stage never falls
		Managers(d => d.StageClearNo = 26);
		Result(100, 30);
		Engine.Step();
		// Only stage 26's text is told even though 30 was reached, and StageClearNo saves 30.
		Assert.Equal((30, table[26, 0]), (Data.StageClearNo, Text("TextLabel")));
		Managers();
		// A lower clear of 5 leaves StageClearNo at 30 and tells no story.
		Result(100, 5);
		Assert.Equal(30, Data.StageClearNo);
		Assert.Null(Find("ResultStageClear(Clone)"));
	}

	[Fact]
	public void StoreSellsUpgrades()
	{
		// HpLv 2 is already the top level, so its row shows Max with no price.
		Managers(d => { d.Point = 450; d.HpLv = 2; d.MovieKoukokuCt = 3; }, language: SystemLanguage.Japanese);
		Result(100);
		Engine.Run(0.5f);
		Click("StoreButton");
		Assert.False(Banner);
		PowerUpViewScript[] rows = Find("StoreDialog(Clone)").GetComponent<PowerUpScript>().PowerViewSc;
		// Sums up a row as the level or Max, the price or -, the level label's alpha, and whether
		// osusume shows. Alpha 0.3 marks a row that can't be bought.
		string Row(EN_POWERUP_KIND k)
		{
			PowerUpViewScript r = rows[(int)k];
			return (r.LvMaxLabel.gameObject.activeSelf ? "Max" : r.LvNumLabel.text) + " " + (r.PointNumLabel.gameObject.activeSelf ? r.PointNumLabel.text : "-")
				+ " " + r.LvLabel.color.a + (r.OsusumeObj.activeSelf ? " osusume" : "");
		}
		Assert.Equal("450", Text("PointNumLabel"));
		Assert.Equal(new[] { "1 100 1 osusume", "1 150 1", "1 150 1", "1 300 1 osusume", "Max - 0.3", "1 200 1" }, rows.Select((r, i) => Row((EN_POWERUP_KIND)i)));

		// Hp is at its top level, so its click changes nothing. Jump costs 300 of the 450 points
		// and raises its next price to 1,500. With 150 left, the 200 row dims.
		Click("HpButton");
		Assert.Equal((450m, 2), (Data.Point, Data.HpLv));
		Click("JumpButton");
		Assert.Equal((150m, 1), (Data.Point, Data.JumpLv));
		Assert.Equal("150", Text("PointNumLabel"));
		Assert.Equal(new[] { "1 100 1 osusume", "1 150 1", "1 150 1", "2 1,500 0.3", "Max - 0.3", "1 200 0.3" }, rows.Select((r, i) => Row((EN_POWERUP_KIND)i)));
		// The level-up mark sits between 10 and 49 up after 0.3 s and is hidden by 0.6 s.
		Assert.True(rows[3].LevelupSc.gameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.InRange(rows[3].LevelupSc.transform.localPosition.y, 10f, 49f);
		Engine.Run(0.3f);
		Assert.False(rows[3].LevelupSc.gameObject.activeSelf);
		// The Luck click leaves both the points and LuckLv unchanged.
		Click("LuckButton");
		Assert.Equal((150m, 0), (Data.Point, Data.LuckLv));

		Click("StoreBackButton");
		Assert.Null(Find("StoreDialog(Clone)"));
		// After the store closes, the total shows the 150 left, the icon turns to upgrade and the
		// banner returns.
		Assert.Equal(("150", "upgrade", true), (Text("TotalScoreLabel"), Icon(), Banner));
		Managers();
		Assert.Equal((150m, 1), (Data.Point, Data.JumpLv));
	}

	[Fact]
	public void VideoGiftPaysAfterTheVideo()
	{
		// With MovieMitaCt 4, the dialog offers 2,000 points and says one more view brings more.
		Managers(d => { d.MovieKoukokuCt = 0; d.ZenmenKoukokuCt = 2; d.MaxPoint = 1000; d.Point = 0; d.MovieMitaCt = 4; });
		Result(300);
		Engine.Run(0.5f);
		Click("PresentButton");
		Assert.Equal(("", "You've received a gift of\n2,000 points! You can get them by watching the video! ", "Oh! And if you watch the video 1 more times, you can receive even more points!"),
			(Text("PointLabel"), Text("SetumeiLabel"), Text("SetumeiLabel2")));
		Assert.Equal((false, false), (Banner, Find("PresentButton") != null));
		// Cancel closes the dialog without paying and brings back the banner and the gift button.
		Click("CancelButton");
		Assert.Equal((true, true, 0m), (Banner, Find("PresentButton") != null, Data.Point));

		Click("PresentButton");
		Click("WatchButton");
		// The first AudioSource is silent while the video plays. Nothing is paid at 29 s; by 30.5
		// s the gift has landed with the coin sound, and the first source plays again.
		Assert.False(Audio[0].isPlaying);
		Engine.Run(29f);
		Assert.Equal(0m, Data.Point);
		Engine.Run(1.5f);
		Assert.Equal((2000m, 5, "2,000", true), (Data.Point, Data.MovieMitaCt, Text("TotalScoreLabel"), Banner));
		Assert.NotNull(Find("PointUpParticle(Clone)"));
		Assert.Contains(Audio, a => a.isPlaying && a.clip.name == "se_coin");
		Assert.True(Audio[0].isPlaying);

		// the fifth view pays double; with DebugDougaFlg without the video
		Managers(d => d.MovieKoukokuCt = 0, language: SystemLanguage.Japanese);
		// With DebugDougaFlg the watch pays after one step: the 2,000 already saved plus 4,000
		// gives 6000, and MovieMitaCt goes from 5 to 6.
		GameManagerScript.Instance.DebugDougaFlg = true;
		Result(300);
		Engine.Run(0.5f);
		Click("PresentButton");
		Assert.Equal(("4,000 ポイント", ""), (Text("PointLabel"), Text("SetumeiLabel2")));
		Assert.StartsWith("の入ったプレゼントが", Text("SetumeiLabel"));
		Click("WatchButton");
		Engine.Step();
		Assert.Equal((6000m, 6), (Data.Point, Data.MovieMitaCt));
		Managers();
		Assert.Equal((6000m, 6), (Data.Point, Data.MovieMitaCt));
	}

	[Fact]
	public void ReviewRequestAnswers()
	{
		// Pairs each platform and answer with the saved ReviewCt and any opened link. LaterButton
		// saves 10 and the other answers -1; only ReviewButton opens a store page, chosen by
		// platform.
		foreach (var (platform, button, ct, url) in new[] {
			(RuntimePlatform.Android, "ReviewButton", -1, "market://details?id=PACKAGE_NAME"),
			(RuntimePlatform.IPhonePlayer, "ReviewButton", -1, "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=APP_STORE_ID&pageNumber=0&sortOrdering=2&mt=8"),
			(RuntimePlatform.IPhonePlayer, "NeverButton", -1, null),
			(RuntimePlatform.Android, "LaterButton", 10, null) })
		{
			Managers(d => d.ReviewCt = 0, platform);
			Result(100);
			Assert.False(Banner);
			Engine.Run(1f);
			// While the review dialog is up, Share does nothing; once the dialog is answered, the
			// same click shares.
			Click("ShareButton");
			Assert.Empty(SocialConnector.Shared);
			Click(button);
			Assert.Equal((ct, true, false), (Data.ReviewCt, Banner, Find("ReviewDialog(Clone)") != null));
			Assert.Equal(url == null ? new string[0] : new[] { url }, Engine.OpenedUrls);
			Click("ShareButton");
			Assert.Single(SocialConnector.Shared);
			// A new start keeps ReviewCt, and the next result then shows no review dialog.
			Managers();
			Assert.Equal(ct, Data.ReviewCt);
			Result(100);
			Assert.Null(Find("ReviewDialog(Clone)"));
		}
	}

	[Fact]
	public void ShareHelpRestartAndHome()
	{
		Managers(d => d.PlayCt = 12, language: SystemLanguage.Japanese);
		Result(3456);
		// The first Share, made right on arrival, is ignored. After 0.5 s the next one shares a
		// text holding the run's 3456 points and PlayCt 12.
		Click("ShareButton");
		Engine.Run(0.5f);
		Assert.Empty(SocialConnector.Shared);
		Click("ShareButton");
		Assert.Equal("君は今回 3456 pointゲットしたようだね。ちなみに今までに死んだ回数は 12 回だ。随分とたくさん死んだんだね（笑）みんなも挑戦してみて欲しい。", Assert.Single(SocialConnector.Shared));

		// Help hides the banner while its dialog is open, and Close brings it back.
		Click("HelpButton");
		Assert.Equal((false, "画面をタップでジャンプ！\n銃は自動で敵を撃つよ。\nポイントで強化しよう！"), (Banner, Text("SetumeiLabel")));
		Click("CloseButton");
		Assert.Equal((true, false), (Banner, Find("SetumeiDialog(Clone)") != null));

		// Restart goes through ChangeMainScene; Home goes back to TitleScene and shows an
		// interstitial.
		Click("RestartButton");
		Engine.Run(1f);
		Assert.Equal("ChangeMainScene", Engine.ActiveScene);
		Result(100);
		Engine.Run(0.5f);
		Click("HomeButton");
		Engine.Run(1f);
		Assert.Equal("TitleScene", Engine.ActiveScene);
		Assert.Contains("InterstitialAd: shown", Engine.Log);
	}
}
