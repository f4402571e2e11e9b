using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen out, lets the loaded scene activate, and fades it in again.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager> {

	//フェード中の透明度 0:見える 1:真っ暗
	[HideInInspector]
	public float fadeAlpha = 0;

	void Awake(){
		// 複数あったら、自身を消去
		if (this != SingletonMonoBehaviour<FadeManager>.Instance) {
			Destroy (this.gameObject);
			return;
		}

		DontDestroyOnLoad (this);
	}

	/// <summary>
	/// interval秒でフェードアウトし、シーンを切り替えて、interval秒でフェードインする
	/// </summary>
	public void LoadLevelSyncOn(float interval, AsyncOperation async) {
		StartCoroutine (TransScene (interval, async));
	}

	IEnumerator TransScene(float interval, AsyncOperation async){
		//フェードアウト
		float time = 0;
		while (time < interval) {
			time += Time.deltaTime;
			fadeAlpha = Mathf.Clamp01 (time / interval);
			yield return null;
		}
		fadeAlpha = 1;

		//シーン切り替え
		async.allowSceneActivation = true;
		while (!async.isDone) {
			yield return null;
		}

		//フェードイン
		time = 0;
		while (time < interval) {
			time += Time.deltaTime;
			fadeAlpha = 1 - Mathf.Clamp01 (time / interval);
			yield return null;
		}
		fadeAlpha = 0;
	}
}
