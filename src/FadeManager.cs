using UnityEngine;

/// <summary>
/// Fades the screen out, lets the loaded scene activate, and fades it in again.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager> {

	public void LoadLevelSyncOn(float interval, AsyncOperation async) {
		throw new System.NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in");
	}
}
