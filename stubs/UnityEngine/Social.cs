// Stand-in for UnityEngine.Social (the sign-in platform, Game Center on iPhone): signs the local
// player in, keeps the reported scores (the best per board) and achievement progress, and shows
// them when asked. Reports before sign-in or with an empty id fail.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: local player signed in");
				callback?.Invoke(true);
			}
		}

		static LocalUser user = new LocalUser();
		/// <summary>The best score reported on each leaderboard.</summary>
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		/// <summary>The progress (0-100) reported for each achievement.</summary>
		public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
		/// <summary>The screens shown: "leaderboards" or "achievements", in order.</summary>
		public static readonly List<string> Shown = new List<string>();

		static Social()
		{
			Engine.Resetting += () => { user = new LocalUser(); Scores.Clear(); Progress.Clear(); Shown.Clear(); };
		}

		public static ILocalUser localUser { get { return user; } }

		static bool CanReport(string what, string id, Action<bool> callback)
		{
			if (user.authenticated && !string.IsNullOrEmpty(id)) return true;
			Debug.Log("Social: " + what + " '" + id + "' failed, " + (user.authenticated ? "no id" : "not signed in"));
			callback?.Invoke(false);
			return false;
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!CanReport("score for", board, callback)) return;
			if (!Scores.TryGetValue(board, out long best) || score > best) Scores[board] = score;
			Debug.Log("Social: score " + score + " reported to " + board);
			callback?.Invoke(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!CanReport("progress for", achievementID, callback)) return;
			Progress[achievementID] = progress;
			Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
			callback?.Invoke(true);
		}

		public static void ShowLeaderboardUI()
		{
			Shown.Add("leaderboards");
			Debug.Log("Social: leaderboards shown" + List(Scores));
		}

		public static void ShowAchievementsUI()
		{
			Shown.Add("achievements");
			Debug.Log("Social: achievements shown" + List(Progress));
		}

		static string List<T>(Dictionary<string, T> d)
		{
			string s = "";
			foreach (var kv in d) s += " " + kv.Key + "=" + kv.Value;
			return s.Length == 0 ? " (none)" : s;
		}
	}
}
