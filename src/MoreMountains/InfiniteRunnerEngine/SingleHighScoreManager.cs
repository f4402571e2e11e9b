using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{	
	/// <summary>
	/// Static class that stores and makes use of PlayerPrefs to keep track only of the current highscore ever
	/// </summary>
	public static class SingleHighScoreManager 
	{
		/// Returns the current highscore, 0 if not set
		public static float GetHighScore()
		{
			return PlayerPrefs.GetFloat("highscore",0);
		}

		/// Saves a new highscore if provided value is higher than the current highscore
		public static bool SaveNewHighScore(float newHighscore)
		{
			// Saves only when the value is strictly greater, so an equal score returns false.
			float currentHighScore = GetHighScore();
			if (newHighscore > currentHighScore)
			{
				PlayerPrefs.SetFloat("highscore",newHighscore);
				return true;
			}
			return false;
		}

		/// Deletes the highscore and issues a HighScoreReset event
		public static void ResetHighScore()
		{
			// Anything listening for HighScoreReset is notified after the key is gone.
			PlayerPrefs.DeleteKey("highscore");
			EventManager.TriggerEvent ("HighScoreReset");
		}

	}
}
