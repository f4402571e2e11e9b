/*
 * Keeps one persistent instance that posts a localized message through SocialConnector. ShareTitle
 * and ShareStageClear build the text for the system language (Japanese or otherwise) and both hand
 * it, with the same URL, to the Share coroutine.
 */
using UnityEngine;
using System.Collections;

public class ShareManagerScript : SingletonMonoBehaviour<ShareManagerScript> {

	// Use this for initialization
	void Awake () {
		// 複数あったら、自身を消去
		if (this != SingletonMonoBehaviour<ShareManagerScript>.Instance)
		{
			// Destroying the whole object keeps the first instance as the only one across scene
			// loads.
			Destroy(this.gameObject);
			return;
		}
		
		// DontDestroyOnLoad
		DontDestroyOnLoad(this);
	}

	public void ShareTitle () {
		if(Application.systemLanguage == SystemLanguage.Japanese )
		{
			StartCoroutine(Share ( "普通の女子高生がシルエット世界で大暴れ！M9を撃って撃って撃ちまくる！超シンプルガールズガンアクションゲーム『シルエット少女』\n※時間がない人にはオススメしません。手が離せなくなります。", "http://goo.gl/N9q9gy", string.Empty));
		}
		else
		{
			StartCoroutine(Share ( "A regular girl from high school wreaks havoc in the Silhouette World! Go wild shooting with a M9! Silhouette Girl, a super simple girl's shooting action game."  , "http://goo.gl/N9q9gy", string.Empty));
		}
	}

	/// <summary>
	/// The numbers go straight into the message: for score 1200 and dead_num 3 the English text
	/// reads "You got 1200 points ... a total of 3 times."
	/// </summary>
	public void ShareStageClear(ulong score, ulong dead_num)
	{
		string comment_text = string.Empty;

		if(Application.systemLanguage == SystemLanguage.Japanese )
		{
			comment_text = "君は今回 "+score+" pointゲットしたようだね。ちなみに今までに死んだ回数は "+ dead_num+" 回だ。随分とたくさん死んだんだね（笑）みんなも挑戦してみて欲しい。";
		}
		else
		{
			comment_text = "You got "+score+" points this time. You also died up to now a total of "+dead_num+" times. That's quite a lot of deaths (Haha!) Everyone's invited to try the challenge.";
		}

		StartCoroutine(Share (comment_text, "http://goo.gl/N9q9gy", string.Empty));
	}

	/// <summary>
	/// Waits until the current frame has finished rendering before calling the share API; an empty
	/// path sends no image, and both callers here pass one.
	/// </summary>
	IEnumerator Share(string text, string url, string path) {
		Debug.Log("Share text = " + text);
		
		// フレームの最後まで待つ
		yield return new WaitForEndOfFrame();
		
		// パスの設定があれば、画像付きで送信
		if (string.IsNullOrEmpty(path)) {
			SocialConnector.Share(text, url, null);
		} else {
			SocialConnector.Share(text, url, path);
		}
	}
}
