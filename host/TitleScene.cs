// TitleScene as its scene file holds it: the managers that stay across scenes, and the title
// screen (TitleManagerScript with its badge, buttons and SpriteStudio animations).
using System;
using UnityEngine;

namespace Host
{
	public static class TitleScene
	{
		/// <summary>The whole scene: the managers, then the title screen.</summary>
		public static void Build()
		{
			BuildManagers();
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

		internal static GameObject Child(GameObject parent, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
