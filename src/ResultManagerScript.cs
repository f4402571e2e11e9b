/*
 * Runs the result screen shown after a play: Start fills the score labels from the player-data
 * singleton, then picks what to show (a reward-video present, an interstitial, the stage-clear
 * overlay, the results tutorial or a review prompt), saves if anything changed, and reports
 * scores. Every button handler checks the shared ButtonLock, which Start sets for half a second
 * and Update counts down. A counter of -1 keeps the lock on until a handler or callback clears it.
 * The reward path runs PresentButton, SetMovieDialog and DougaKaisiCallBack, and Update then waits
 * for PDataMSc.DougaClose to grant points, save and unlock.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ResultManagerScript : MonoBehaviour {

	public UILabel	TotalScoreLabel;
	public UILabel	HiScoreLabel;
	public UILabel	NowScoreLabel;
	public GameObject	UIFrontCameraObj;
	public GameObject	PresentObj; 
	PlayerDataManagerScript	PDataMSc;
	AdManager	AdMSc;
	/// <summary>
	/// While true, CheckButton makes every button handler return at once.
	/// </summary>
	bool	ButtonLock;
	/// <summary>
	/// Seconds left before Update clears ButtonLock; any negative value stops the countdown, so the
	/// lock holds until code clears it.
	/// </summary>
	float	ButtonLockCt;
	public GameObject	PreStoreDialogObj; 
	public GameObject	PreReviewDialogObj; 
	public GameObject	PreDougaDialogObj; 
	/// <summary>
	/// Set only when this screen starts a video, so Update restarts the BGM that DougaKaisiCallBack
	/// stopped.
	/// </summary>
	bool	DougaOn_Flg;
	public GameObject	PrePointUpParticle;
	public GameObject	PreResultTutorialObj;
	[HideInInspector]
	public	PowerUpScript		PowerUpSc;
	[HideInInspector]
	public	int	StageClearStartNo;
	[HideInInspector]
	public	int	StageClearEndNo;
	public	GameObject	PreResultStageClerObj;
	public UISprite ModeBadgeSprite;

	public Script_SpriteStudio_Root KanjyouIconAnime;

	/// <summary>
	/// SetKanjyouIcon picks an entry by casting EN_KANJYOU_ICON to int, so this order must follow
	/// that enum's values.
	/// </summary>
	readonly string[] KanjyouIconName = new string[] {
		"high",
		"bad",
		"upgrade",
		"gift",
	};

	public GameObject StoreBadgeObj;

	public GameObject HighScoreObj;
	public GameObject HighScoreAnimeObj;

	public GameObject PreSetumeiDialog; 
	public GameObject SetumeiButtonObj;

	void Start () {
		
		bool	logSave_flg;
		logSave_flg = false;

		Application.targetFrameRate = 30;

		PDataMSc = PlayerDataManagerScript.Instance;
		AdMSc = AdManager.Instance;
		ButtonLock = true;
		ButtonLockCt = 0.5f;

		DougaOn_Flg = false;

		StageClearStartNo = 0;
		StageClearEndNo = 0;

		SoundManager.Instance.PlayBGM( EN_BGM_KIND.BGM_OPENING );

		NowScoreLabel.text = ""+string.Format("{0:#,##0}", PDataMSc.KonkaiPoint );
		TotalScoreLabel.text = ""+string.Format("{0:#,##0}", PDataMSc.GameData.Point );
		HiScoreLabel.text = ""+string.Format("{0:#,##0}", PDataMSc.GameData.MaxPoint );

		bool	movieCt_flg;

		movieCt_flg = false;
		// At zero, a present is offered only if a reward video is ready; the counter goes back to
		// 4. Otherwise it stays at 0 so the next result screen tries again.
		if (PDataMSc.GameData.MovieKoukokuCt <= 0)	{
			if( AdMSc.MoviewJyunbi() == true )	{
				PDataMSc.GameData.MovieKoukokuCt = 4;
				PresentObj.SetActive (true);
				logSave_flg = true;
				movieCt_flg = true;
				SetKanjyouIcon( EN_KANJYOU_ICON.PRESENT );
			} else {
				PDataMSc.GameData.MovieKoukokuCt = 0;
				PresentObj.SetActive (false);
			}

		} else {

			// MaxPoint is an integer, so the fifth is truncated: with MaxPoint 1000, scores of 199
			// or less show the bad icon, and 200 to 999 show none.
			if( PDataMSc.KonkaiPoint == PDataMSc.GameData.MaxPoint ) {
				SetKanjyouIcon( EN_KANJYOU_ICON.HISCORE );
			} else if( PDataMSc.KonkaiPoint < (PDataMSc.GameData.MaxPoint/5) ) {
				SetKanjyouIcon( EN_KANJYOU_ICON.BADSCORE );
			}
			
			PresentObj.SetActive (false);
		}


		// The interstitial plays only when its counter is at zero and a present was offered on
		// this screen. The banner is shown in both branches.
		if (0 >= PDataMSc.GameData.ZenmenKoukokuCt && movieCt_flg == true) {
			AdMSc.ShowCustomBanner();
			AdMSc.ShowInterstitial();
			PDataMSc.GameData.ZenmenKoukokuCt = 4;
			logSave_flg = true;
		} else {
			AdMSc.ShowCustomBanner();
		}

		bool	clearTutorial_flg;
		clearTutorial_flg = false;

		// The tutorial overlay replaces the stage-clear view and clears logSave_flg even if the
		// present branch set it. TutorialEnd saves later.
		if (1 == PDataMSc.GameData.TutorialSt) {
			NGUITools.AddChild( UIFrontCameraObj, PreResultTutorialObj );
			AdMSc.HideCustomBanner ();
			logSave_flg = false;

		}else {
		
			// StageClearTextView may raise GameData.StageClearNo, so this branch always saves.
			clearTutorial_flg = StageClearTextView();
			logSave_flg = true;

		}


		// The review prompt waits for a screen with no stage-clear overlay. A counter of -1 keeps
		// buttons locked until ReviewCallBack answers.
		if (PDataMSc.GameData.ReviewCt == 0 && clearTutorial_flg == false) {
			AdMSc.HideCustomBanner();

			Debug.Log ("レビュー依頼");
			//レビュー依頼ダイアログ
			NGUITools.AddChild( UIFrontCameraObj, PreReviewDialogObj ).GetComponent<PopupScript>().SetButtonCallBack( ReviewCallBack );
			ButtonLock = true;
			ButtonLockCt = -1;
		}
			
		if (logSave_flg == true) {
			PDataMSc.SaveData();
		}

		CheckStoreNew ();
		
		if (PDataMSc.KonkaiPoint == PDataMSc.GameData.MaxPoint) {
			HighScoreAnimeObj.SetActive(true);
		} else {
			HighScoreObj.SetActive( true );
		}

		if (Application.systemLanguage != SystemLanguage.Japanese) {
			SetumeiButtonObj.SetActive( false );
		}

		GameManagerScript.Instance.SetModeBadgeSprite( ModeBadgeSprite, PDataMSc.KonkaiClearStageNo );

		GameCenterManagerScript.Instance.ReportScore(
			EN_LEADERBOARD_TYPE.DEFAULT, 
			(long)( PDataMSc.KonkaiPoint )
		);
		// The retry board gets PlayCt+1 and is skipped while PlayCt is 0.
		if (0 != PDataMSc.GameData.PlayCt) {
			GameCenterManagerScript.Instance.ReportScore(
				EN_LEADERBOARD_TYPE.RETRY_CT,
				(long)(PDataMSc.GameData.PlayCt+1)
				);
		}
	}

	void Update () {
	
		// From Start's 0.5 at 30 fps, about 15 frames pass before buttons respond.
		if (ButtonLock == true && ButtonLockCt >= 0) {
			ButtonLockCt -= Time.deltaTime;
			if (ButtonLockCt <= 0) {
				ButtonLockCt = -1;
				ButtonLock = false;
			}
		}

		if( PDataMSc.DougaClose == true ) {
			if( PDataMSc.DougaOK == true ) {

			} else {
				Debug.LogError("なんか動画広告が変だよ");

			}

			// Without this check, a grant started by some other path would restart BGM that was
			// never stopped.
			if( DougaOn_Flg == true ) {
				DougaOn_Flg = false;
				SoundManager.Instance.PlayBGM( EN_BGM_KIND.BGM_OPENING );
			}

			// Every fifth watch doubles the reward. The check runs before the increment, so with
			// MaxPoint 1000 the watch after MovieMitaCt reaches 5 gives 4000 and the others give
			// 2000, matching SetMovieDialog's text.
			if( ( PDataMSc.GameData.MovieMitaCt % 5 == 0 ) && 
			    ( PDataMSc.GameData.MovieMitaCt != 0 ) ) {
				PDataMSc.GameData.Point += ( PDataMSc.GameData.MaxPoint * 2 * 2 );
			} else {
				PDataMSc.GameData.Point += ( PDataMSc.GameData.MaxPoint * 2 );
			}

			++PDataMSc.GameData.MovieMitaCt;

			TotalScoreLabel.text = ""+string.Format("{0:#,##0}", PDataMSc.GameData.Point );

			PDataMSc.SaveData();

			NGUITools.AddChild( UIFrontCameraObj, PrePointUpParticle );
			SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_COIN , false );
			AdMSc.ShowCustomBanner();

			CheckStoreNew ();

			// Clearing both flags makes the grant run once per video; ButtonLock and its counter
			// are reset so buttons work right away.
			PDataMSc.DougaOK = false;
			PDataMSc.DougaClose = false;
			ButtonLock = false;
			ButtonLockCt = 0;
		}
	}

	bool StageClearTextView() {

		bool	ret_flg;
		ret_flg = false;

		StageClearStartNo = PDataMSc.GameData.StageClearNo;
		StageClearEndNo = PDataMSc.KonkaiClearStageNo;

		//データは過去の仕様で最大27になってる為ここのみ削る
		if (StageClearEndNo - StageClearStartNo > 0) {
			if (StageClearEndNo >= 28) {
				StageClearEndNo = 27;//	28でExモード
			}
			if (StageClearStartNo >= 28) {
				StageClearStartNo = 27;//	28でExモード
			}
		}

		if (StageClearEndNo > StageClearStartNo) {
			NGUITools.AddChild( UIFrontCameraObj, PreResultStageClerObj );
			AdMSc.HideCustomBanner();

			ret_flg = true;
		}

		// The stored value takes the uncapped stage and only ever rises.
		if (PDataMSc.GameData.StageClearNo < PDataMSc.KonkaiClearStageNo) {
			PDataMSc.GameData.StageClearNo = PDataMSc.KonkaiClearStageNo;
		}

		return ret_flg;
	}

	public void	StageClearTextEnd() {
		// Restores the banner that StageClearTextView hid, after a half-second delay.
		WaitShowCustomBanner();
	}

	public void	TutorialEnd(){
		WaitShowCustomBanner();
		PDataMSc.SaveData();
	}

	//-------------------------------------------------------
	//レビューダイアログ
	//0 ストアを開く
	//1 今後表示しない
	//それ以外 後で再表示
	//-------------------------------------------------------
	void ReviewCallBack( int kind )
	{
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK , false );
		// Releases the lock that Start held open with -1 for this dialog.
		ButtonLock = false;
		ButtonLockCt = -1;

		if (0 == kind) {

			if( Application.platform == RuntimePlatform.IPhonePlayer ){
				string	url;
				if( GameManagerScript.Instance.DebugFlg == true ) {
					url = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=DEBUG_APP_STORE_ID&pageNumber=0&sortOrdering=2&mt=8";
				} else {
					url = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=APP_STORE_ID&pageNumber=0&sortOrdering=2&mt=8";
				}
				Application.OpenURL( url );
			}else if( Application.platform == RuntimePlatform.Android ){
				if( GameManagerScript.Instance.DebugFlg == true ) {
					Application.OpenURL("market://details?id=DEBUG_PACKAGE_NAME");
				} else {
					Application.OpenURL("market://details?id=PACKAGE_NAME");
				}
			}
			// Start shows the prompt only when ReviewCt is 0, so -1 stops it for good.
			PDataMSc.GameData.ReviewCt = -1;
			
		} else if (1 == kind) {
			//今回もレビュー要求で非表示
			PDataMSc.GameData.ReviewCt = -1;
		} else {
			//10ステージごとにページ進展で表示
			PDataMSc.GameData.ReviewCt = 10;

		}
		//データ保存
		PDataMSc.SaveData();
		// Brings back the banner that Start hid before opening the dialog.
		AdMSc.ShowCustomBanner();

	}


	/*---- ボタン関係1 -- 
	 * 
	 * */

	bool	CheckButton(){
		return ButtonLock;
	}

	//HomeBackボタン
	public void HomeBackButton(){
	
		if (true == CheckButton()) {
			return;
		}
		// The lock is never cleared here because the scene is being replaced.
		ButtonLock = true;
		ButtonLockCt = -1;
		PDataMSc.ZenmenKoukouFlg = true;
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		StartCoroutine( ChangeGameGamen( "TitleScene" ) );
		
	}

	public void StoreButton(){
		
		if (true == CheckButton()) {
			return;
		}
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		// Buttons stay unlocked; PowerUpSc keeps the opened store dialog's component.
		AdMSc.HideCustomBanner();
		
		PowerUpSc = ( NGUITools.AddChild( UIFrontCameraObj, PreStoreDialogObj )
		              ).GetComponent<PowerUpScript>();
	}
	//ストアから帰って来るよ！
	public void StoreClose( bool powerup_flg ) {
		// Points may have been spent in the store, so the total and the store badge are refreshed.
		TotalScoreLabel.text = ""+string.Format("{0:#,##0}", PDataMSc.GameData.Point );
		
		if( powerup_flg == true ) {
			SetKanjyouIcon( EN_KANJYOU_ICON.KYOUKA );
		}

		CheckStoreNew ();
		
	}

	//シェア
	public void ShareButton() {

		if (CheckButton()) {
			return;
		}
		
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		
		ShareManagerScript.Instance.ShareStageClear( PDataMSc.KonkaiPoint,
		                                             PDataMSc.GameData.PlayCt );
		
		
	}

	//説明
	public void SetumeiButton() {
		if( CheckButton() == true ) {
			return;
		}

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		
		AdMSc.HideCustomBanner();
		NGUITools.AddChild( UIFrontCameraObj, PreSetumeiDialog )
			.GetComponent<PopupScript>().SetButtonCallBack( SetumeiEndCallBack );
		
	}
	void SetumeiEndCallBack( int kind ) {
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		AdMSc.ShowCustomBanner();
	}

	void SetMovieDialog() {
		AdMSc.HideCustomBanner();

		PopupScript ps = NGUITools.AddChild( UIFrontCameraObj, PreDougaDialogObj)
			.GetComponent<PopupScript>();
		ps.SetButtonCallBack( DougaKaisiCallBack );

		string	setumei2_str;
		string	setumei_str;
		int	mitacount;
		// The number of watches into the current cycle of five; e.g. MovieMitaCt 3 gives "2 more"
		// in the text.
		mitacount = PDataMSc.GameData.MovieMitaCt % 5;

		string			pointStr;
		ulong	present = 0;
		// The same formula as Update, applied before its increment, so the amount shown is the
		// amount granted.
		if( ( PDataMSc.GameData.MovieMitaCt % 5 == 0 ) && 
		    ( PDataMSc.GameData.MovieMitaCt != 0 ) ) {
			present = PDataMSc.GameData.MaxPoint * 2 * 2;
		} else {
			present = PDataMSc.GameData.MaxPoint * 2;
		}
		if( Application.systemLanguage == SystemLanguage.Japanese ) {
			pointStr = "" + string.Format( "{0:#,##0}", present ) + " ポイント";

			if( 0 == PDataMSc.GameData.MovieMitaCt ) {
				setumei_str = "のプレゼントが届いてるわよ！\n動画を観たら\n受け取れるみたい！";
				
				setumei2_str = "あ！さらに動画を\nあと"+( 5-(mitacount) )+" 回\n観ると、通常よりも\nたくさんポイントの入った\nプレゼントが貰えるって！";
			} else if( 0 == mitacount ) {
				// The bonus text is longer, so the label is moved to y 68 and made 500 tall.
				Vector3	temp_pos;
				temp_pos = ps.SetumeiLabel.gameObject.transform.localPosition;
				temp_pos.y = 68;
				ps.SetumeiLabel.gameObject.transform.localPosition = temp_pos;
				ps.SetumeiLabel.height = 500;

				setumei_str = "の入ったプレゼントが\n届いてるわよ！\n\n"+
					"なにこれ！いつもよりたくさん\nポイントが入ってる！\n\n"+
						"早く動画を観てプレゼントを\n貰っちゃおうよー！";
				
				setumei2_str = "";
			} else {
				setumei_str = "のプレゼントが届いてるわよ！\n動画を観たら\n受け取れるみたい！";
				
				setumei2_str = "あ！さらに動画を\nあと"+( 5-(mitacount) )+" 回\n観ると、通常よりも\nたくさんポイントの入った\nプレゼントが貰えるって！";
			}
		} else {
			pointStr = string.Format( "{0:#,##0}", present );
			
			if( 0 == PDataMSc.GameData.MovieMitaCt ) {
				setumei_str = "You've received a gift of\n"+pointStr+" points! You can get them by watching the video! ";
				
				setumei2_str = "Oh! And if you watch the video "+( 5-(mitacount) )+" more times, you can receive even more points!";
			} else if( 0 == mitacount ) {
				Vector3	temp_pos;
				temp_pos = ps.SetumeiLabel.gameObject.transform.localPosition;
				temp_pos.y = 68;
				ps.SetumeiLabel.gameObject.transform.localPosition = temp_pos;
				ps.SetumeiLabel.height = 500;
				
				setumei_str = "You've received a gift of\n"+pointStr+" points! What's this!? There's more points in here than usual! Watch the video now and get your gift!";
				
				setumei2_str = "";
			} else {
				setumei_str = "You've received a gift of\n"+pointStr+" points! You can get them by watching the video! ";
				
				setumei2_str = "Oh! And if you watch the video "+( 5-(mitacount) )+" more times, you can receive even more points!";
			}
			// The English text already holds the amount, so the separate point label is left
			// empty.
			pointStr = "";
		}
		
		ps.SetPointLabel( pointStr );
		ps.SetSetumei( setumei_str );
		ps.SetSetumei2( setumei2_str );
		
		
	}

	public void PresentButton() {
		Debug.Log( "PresentOn");
		if (true == CheckButton()) {
			return;
		}
		// Locked until DougaKaisiCallBack declines or Update finishes the grant.
		ButtonLock = true;
		ButtonLockCt = -1;

		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);

		PresentObj.SetActive( false );
		
		SetMovieDialog();
	}

	void DougaKaisiCallBack(int kind) {
		SoundManager.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK , false );
		if (0 == kind) {
			DougaOn_Flg = true;

			if( GameManagerScript.Instance.DebugDougaFlg == true ) {
				// Sets both flags as if a video had finished, so the next Update grants the reward
				// without an ad.
				PDataMSc.DougaClose = true;
				PDataMSc.DougaOK = true;
			} else {
				SoundManager.Instance.StopBGM();
				SingletonMonoBehaviour<AdManager>.Instance.MovieRewardPlay();
			}
		} else {
			// On decline the present button comes back and buttons unlock.
			PresentObj.SetActive( true );

			AdMSc.ShowCustomBanner();
			ButtonLock = false;
			ButtonLockCt = 0;
		}
	}
	
	//もう一度挑戦
	public void RestartButton() {
		if (true == CheckButton()) {
			return;
		}
		ButtonLock = true;
		ButtonLockCt = -1;
		SoundManager.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		StartCoroutine( ChangeGameGamen( "ChangeMainScene" ) );
	}

	// ゲームを担当するシーンを開始する
	IEnumerator ChangeGameGamen( string scene_name ) {
		AsyncOperation async = SceneManager.LoadSceneAsync(scene_name);
		// With activation held back, Unity stops progress at 0.9, so the loop waits for just under
		// that value.
		async.allowSceneActivation = false;
		
		// 読み込みが90％になるまで待つ
		while (async.progress < 0.899f) {
			yield return new WaitForSeconds(0);
		}
		AdMSc.HideCustomBanner ();
		
		// FadeManager gets the pending load, with 0.3, to finish the switch.
		FadeManager.Instance.LoadLevelSyncOn( 0.3f, async );
	}

	//カスタムバナーを表示する
	public void WaitShowCustomBanner(){
		StartCoroutine (WaitShowCustomBannerCoroutine ());
	}
	IEnumerator WaitShowCustomBannerCoroutine () {
		Debug.Log ("カスタムバナーの表示");
		yield return new WaitForSeconds(0.5f);
		AdMSc.ShowCustomBanner ();
	}

	//感情アイコン
	void SetKanjyouIcon( EN_KANJYOU_ICON kan ) {

		KanjyouIconAnime.gameObject.SetActive( true );

		int		index;
		// Maps the enum to an animation name, then to the index AnimationPlay needs.
		index = KanjyouIconAnime.IndexGetAnimation( KanjyouIconName[(int)kan] );

		KanjyouIconAnime.AnimationPlay( index,0,-1,	0.0f,	Script_SpriteStudio_Root.PlayStyle.NO_CHANGE,	"",	System.Int32.MinValue,	"",System.Int32.MaxValue);
	}
	public void CheckStoreNew() {
	
		long		stPoint;
		
		// Each check reads the cost of the next level from the row at the current level. A cost of
		// -1 counts as no further level and never lights the badge.
		stPoint = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.GunDamageLv].GunDamagePoint;
		if( stPoint <= PDataMSc.GameData.Point && stPoint != -1 ) {
			StoreBadgeObj.SetActive( true );
			return ;
		}
		
		stPoint = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.GunKankakuLv].GunKankakuPoint;
		if( stPoint <= PDataMSc.GameData.Point && stPoint != -1 ) {
			StoreBadgeObj.SetActive( true );
			return ;
		}
		
		stPoint = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.GunKoukaTimeLv].GunTimePoint;
		if( stPoint <= PDataMSc.GameData.Point && stPoint != -1 ) {
			StoreBadgeObj.SetActive( true );
			return ;
		}
		
		stPoint = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.HpLv].HpNumPoint;
		if( stPoint <= PDataMSc.GameData.Point && stPoint != -1 ) {
			StoreBadgeObj.SetActive( true );
			return ;
		}
		
		stPoint = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.JumpLv].JumpNumPoint;
		if( stPoint <= PDataMSc.GameData.Point && stPoint != -1 ) {
			StoreBadgeObj.SetActive( true );
			return ;
		}
		
		stPoint = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.LuckLv].LuckPoint;
		if( stPoint <= PDataMSc.GameData.Point && stPoint != -1 ) {
			StoreBadgeObj.SetActive( true );
			return ;
		}
		
		// Reached only when no upgrade is affordable, so a badge shown before is cleared.
		StoreBadgeObj.SetActive( false );
	
	}
}
