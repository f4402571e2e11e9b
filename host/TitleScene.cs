// TitleScene as its scene file holds it: the managers that stay across scenes, and the title
// screen (TitleManagerScript with its badge, buttons and SpriteStudio animations).
using System;
using UnityEngine;
using static Host.Parts;

namespace Host
{
	public static class TitleScene
	{
		/// <summary>The whole scene: the managers, then the title screen.</summary>
		public static void Build()
		{
			BuildManagers();

			var ui = new GameObject("UI Root");
			var title = Child(ui, "TitleManager").AddComponent<TitleManagerScript>();
			// The icon back's keys bring the sound (1), share (2) and ranking (3) buttons; the logo's
			// key 5 brings the badge and the start button, and frees the buttons.
			title.IconBackSSRoot = SS(Child(ui, "IconBack"), 0, Anim("icon_back", 60, (10, 1), (20, 2), (30, 3)));
			title.TitleSSRoot = SS(Child(ui, "TitleLogo"), -1, Anim("title_en", 60, (45, 5)), Anim("title_ja", 60, (45, 5)));
			title.ModeBadghSprite = Child(ui, "ModeBadge").AddComponent<UISprite>();
			title.ModeBadghSprite.gameObject.SetActive(false);
			title.SoundObj = Button(ui, "SoundButton", title, "SoundButton", false);
			title.SoundSprite = title.SoundObj.AddComponent<UISprite>();
			title.ExtensionObj = Button(ui, "ShareButton", title, "ExtensionButton", false);
			title.LeaderBoardObj = Button(ui, "RankingButton", title, "ViewLeaderButton", false);
			// Nothing brings the achievements button: the scene has it shown from the start.
			Button(ui, "AchieveButton", title, "ViewAchieveButton");
			title.StartButtonObj = Button(ui, "StartButton", title, "NextPage", false);
			title.StartSSRoot = SS(Child(title.StartButtonObj, "StartButtonAnime"), 0, Anim("start_in", 15), Anim("start_loop", 30));
		}

		/// <summary>The managers kept across scenes, with their scene's settings and placeholder clips.</summary>
		public static void BuildManagers()
		{
			new GameObject("GameManager").AddComponent<GameManagerScript>();
			new GameObject("PlayerDataManager").AddComponent<PlayerDataManagerScript>();

			var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
			sound.BGM = Clips<EN_BGM_KIND>(90f);
			sound.SE_System = Clips<EN_SE_SYSTEM>(1f);

			var ad = new GameObject("AdManager").AddComponent<AdManager>();
			ad.Android_Banner = ad.ios_Banner = "ca-app-pub-3940256099942544/6300978111";
			ad.Android_Interstitial = ad.ios_Interstitial = "ca-app-pub-3940256099942544/1033173712";
			ad.Android_CustomBanner_Adfuri = ad.ios_CustomBanner_Adfuri = "0123456789abcdef01234567";
			ad.TestDeviceID = new string[0];
			Child(ad.gameObject, "AdfurikunUtility").AddComponent<AdfurikunUtility>();
			Child(ad.gameObject, "AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>().appID = "89abcdef0123456789abcdef";

			var gc = new GameObject("GameCenterManager").AddComponent<GameCenterManagerScript>();
			gc.iPhoneLeaderboardIDs = Ids<EN_LEADERBOARD_TYPE>("leaderboard_");
			gc.iPhoneAchieveIDs = Ids<EN_ACHIEVE_TYPE>("achievement_");

			new GameObject("ShareManager").AddComponent<ShareManagerScript>();
			new GameObject("FadeManager").AddComponent<FadeManager>();
		}

		/// <summary>A silent clip per value of the enum, in its order, named after it ("bgm_opening").</summary>
		static AudioClip[] Clips<T>(float seconds) where T : struct, Enum
		{
			return Array.ConvertAll(Enum.GetNames<T>(), n => AudioClip.Create(n.ToLowerInvariant(), (int)(seconds * 44100), 1, 44100, false));
		}

		/// <summary>An id per value of the enum, in its order.</summary>
		static string[] Ids<T>(string prefix) where T : struct, Enum
		{
			return Array.ConvertAll(Enum.GetNames<T>(), n => prefix + n.ToLowerInvariant());
		}
	}
}
