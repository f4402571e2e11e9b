/*
 * Keeps one object alive across scenes that signs the local user in to the platform's social
 * service at start, then passes scores, achievement progress and UI requests to Unity's Social
 * API. The GameCenterOn flag is set only by AuthCallBack and gates every call. Score and
 * achievement reports are dropped silently until sign-in has succeeded. The two Show methods start
 * a new sign-in instead of opening the UI when the user is not signed in. Leaderboard and
 * achievement enum values are used as indexes into the two ID arrays filled in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// GameCenterを扱うスクリプト
/// </summary>
public class GameCenterManagerScript : SingletonMonoBehaviour<GameCenterManagerScript> {

	//ゲームセンターが使えるかどうか
	bool	GameCenterOn;

	/// <summary>
	/// Indexed by the int value of EN_LEADERBOARD_TYPE in ReportScore, so the order must follow the
	/// enum and hold an entry for every reported value, or the lookup throws
	/// IndexOutOfRangeException.
	/// </summary>
	public	string[]	iPhoneLeaderboardIDs;
	/// <summary>
	/// Indexed the same way by EN_ACHIEVE_TYPE in ReportAchieve.
	/// </summary>
	public	string[]	iPhoneAchieveIDs;
	
	//初期化
	void Awake()
	{
		//シーン切り替えを跨ぐ時にインスタンスを破棄
		if(this != SingletonMonoBehaviour<GameCenterManagerScript>.Instance){
			Destroy(this.gameObject);
			return;
		}

		//シーン切り替えを跨いでオブジェクトを保持し続ける
		DontDestroyOnLoad(this);
		GameCenterOn = false;
	}
	
	/// <summary>
	/// Start
	/// </summary>
	void Start () {
		Auth();
	}
	
	/// <summary>
	/// ゲームセンターに認証する
	/// </summary>
	void Auth()
	{
		// Sign-in is asynchronous: the result arrives later in AuthCallBack, and GameCenterOn
		// stays false until then.
		Social.localUser.Authenticate(AuthCallBack);
	}
	
	/// <summary>
	/// 認証されてないなら認証する
	/// </summary>
	/// <returns>
	/// 認証をしたかどうか。
	/// 認証されてるなら認証完了前でも成功で返す
	/// </returns>
	bool AuthIfNeeded()
	{
		if (!GameCenterOn){
			// Returns true as soon as sign-in is requested, before the callback runs, so the
			// calling Show method skips its UI this time and the user has to press again once
			// signed in.
			this.Auth();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 認証から帰ってきます
	/// </summary>
	public void AuthCallBack(bool success){
		if (success){
			//認証OK
			GameCenterOn = true;
			Debug.Log ("Authenticated");
			
		}else{
			//認証NG
			GameCenterOn = false;
			Debug.Log ("Failed to authenticate");
		}
	}
	
	/// <summary>
	/// leaderboard情報をサーバに送ります
	/// </summary>
	public void ReportScore(EN_LEADERBOARD_TYPE lno, long score){
		if (!GameCenterOn){
			return;
		}
		Social.ReportScore(score, iPhoneLeaderboardIDs[(int)lno], ReportScoreCallBack);
	}
	
	/// <summary>
	/// リポート後のコールバック
	/// </summary>
	public void ReportScoreCallBack(bool success){
		if (success){
			Debug.Log ("ReportScore OK");
		}else{
			Debug.Log ("ReportScore NG");
		}		
	}
	
	/// <summary>
	/// ゲームセンターのLeaderBoardを表示する
	/// </summary>
	public void ShowLeaderboard(){
		if (this.AuthIfNeeded())
		{
			return;
		}
		Social.ShowLeaderboardUI();
	}
	
	
	/// <summary>
	/// archive情報をサーバに送ります
	/// </summary>
	public void ReportAchieve(EN_ACHIEVE_TYPE ano,float per){
		if (!GameCenterOn){
			return;
		}
		Social.ReportProgress(iPhoneAchieveIDs[(int)ano], per, ReportAchieveCallBack);
	}
	
	/// <summary>
	/// リポート後のコールバック
	/// </summary>
	public void ReportAchieveCallBack(bool success){
		if (success){
			Debug.Log ("アチーブメント送信 ReportScore OK");
		}else{
			Debug.LogError ("アチーブメント送信 ReportScore NG");
		}		
	}
	
	/// <summary>
	/// ゲームセンターのAchieveを表示する
	/// </summary>
	public void ShowAchieve(){
		// Same gate as ShowLeaderboard, written inline: the UI opens only when AuthIfNeeded
		// reports that it started nothing.
		if (!this.AuthIfNeeded()) Social.ShowAchievementsUI();
	}
}
