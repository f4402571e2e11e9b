/*
 * Drives the title screen: Start caches the ad, leaderboard and share managers by object name,
 * applies the saved mute setting, starts the opening BGM and plays a title logo animation chosen
 * by system language. Input stays locked until the title animation emits user-data number 5, which
 * shows the mode badge and start button, while the icon animation's numbers 1 to 3 reveal the
 * sound, share and, on iPhone only, leaderboard buttons. The button handlers consult the lock
 * before acting. Starting the game relocks input, makes sure a banner is shown and loads the next
 * scene asynchronously before handing it to the fade manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Library_SpriteStudio.Script;

//タイトルマネージャ
public class TitleManagerScript : MonoBehaviour {

	//広告マネージャー
	AdManager AdManagerSc;

	//ゲームセンターマネージャー
	GameCenterManagerScript GameCenterMSc;

	//シェアマネージャー
	ShareManagerScript ShareManagerSc;

	/// <summary>
	/// When true, button handlers that call CheckButton return without acting; set in Start,
	/// cleared by title user-data 5, and set again by NextPage.
	/// </summary>
	private bool ButtonLock;

	public UISprite ModeBadghSprite;

	//サウンドのスプライト
	public UISprite SoundSprite;

	//ボタンオブジェクト
	public GameObject LeaderBoardObj;
	public GameObject ExtensionObj;
	public GameObject SoundObj;

	//キャラアニメ
	public Script_SpriteStudio_Root IconBackSSRoot;

	//タイトルロゴアニメ
	public Script_SpriteStudio_Root TitleSSRoot;

	//スタートボタン
	public GameObject StartButtonObj;

	//スタートボタンアニメ
	public Script_SpriteStudio_Root StartSSRoot;

	//スタートボタンフラグ
	bool StartButtonLoopFlg;

	void Start()
	{
		// Locked from the first frame so presses made before the title animation reaches its
		// user-data key are ignored.
		ButtonLock = true;

		//フレーム固定
		Application.targetFrameRate = 30;

		// GameObject.Find matches the exact object name and returns null if none exists, so each
		// named manager object must be in the scene or these lines throw.
		AdManagerSc = GameObject.Find ("AdManager").GetComponent<AdManager> ();
		GameCenterMSc = GameObject.Find ("GameCenterManager").GetComponent<GameCenterManagerScript> ();
		ShareManagerSc = GameObject.Find ("ShareManager").GetComponent<ShareManagerScript> ();

		//ミュート設定にしたがってボタンとサウンドを設定
		SetSoundData(SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.SoundMute);

		//BGM再生
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM (EN_BGM_KIND.BGM_OPENING);

		StartButtonLoopFlg = false;

        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // Animation 1 is used for a Japanese system language and 0 for every other language.
            TitleSSRoot.AnimationPlay(1, 1);
        }
        else
        {
            TitleSSRoot.AnimationPlay(0, 1);
        }

		//ユーザーデータコールバック
		IconBackSSRoot.FunctionUserData = IconBackAnimeUserFunc;
        TitleSSRoot.FunctionUserData = TitleAnimeUserFunc;
		// The start button's first animation ends here, and the callback then switches it to a
		// looping animation.
		StartSSRoot.FunctionPlayEnd = FunctionCallBackPlayEnd;

		StartGame();
	}

	//ゲーム開始
	void StartGame()
	{
		// When the flag is set, an interstitial is tried; it is cleared at once so the next title
		// visit shows a banner instead.
		if (SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ZenmenKoukouFlg == true) {
			//リザルトから戻ってきたら、 show Interstitial する（show Banner ではなく)
			StartCoroutine (ShowInt ());

			//フラグを元に戻す
			SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.ZenmenKoukouFlg = false;
		} else {
			//ゲーム開始時も show Banner する（show Interstitial ではなく)
			AdManagerSc.ShowBanner ();
		}
	}

	IEnumerator ShowInt()
	{
		// The interstitial call is delayed by 0.1 seconds rather than made directly from Start.
		yield return new WaitForSeconds (0.1f);

		ShowInterstitial ();
	}

	void ShowInterstitial()
	{
		Debug.Log ("全面広告表示");

		//show Interstitial して、失敗したら、 show Banner する
		if (AdManagerSc.ShowInterstitial()==false)
		{
			Debug.Log ("全面広告 失敗で、 showBanner");

			// A fallback banner is requested only when none is already showing.
			if (AdManagerSc.CheckBanner () == false) {
				AdManagerSc.ShowBanner ();
			}
		}
	}

	/// <summary>
	/// SpriteStudioアニメーションコールバック
	/// </summary>
    public void IconBackAnimeUserFunc(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Library_SpriteStudio.Data.AttributeUserData Data, bool FlagWayBack)
    {
        // ユーザーデータアトリビュート取得
        if (Data.IsNumber == true)
        {
            uint NumberUser = Data.Number;
            // Number 1 shows the sound button, 2 the share button and 3 the leaderboard button;
            // other numbers change nothing here.
            if (NumberUser == 1)
            {
                //サウンドボタン表示
				SoundObj.SetActive(true);
            }
            else if (NumberUser == 2)
            {
                //拡散ボタン表示
				ExtensionObj.SetActive(true);
            }
            else if (NumberUser == 3)
            {
                //ランキングボタン表示
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					LeaderBoardObj.SetActive (true);
				}
            }

        }
    }

    /// <summary>
    /// SpriteStudioアニメーションコールバック
    /// </summary>
    public void TitleAnimeUserFunc(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Library_SpriteStudio.Data.AttributeUserData Data, bool FlagWayBack)
    {
        // ユーザーデータアトリビュート取得
        if (Data.IsNumber == true)
        {
            uint NumberUser = Data.Number;
            // Only number 5 unlocks input, and the badge is set from the saved StageClearNo before
            // the start button appears.
            if (NumberUser == 5)
            {
                //モードバッジ表示
                SingletonMonoBehaviour<GameManagerScript>.Instance.SetModeBadgeSprite(ModeBadghSprite, SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.StageClearNo);

                //スタートボタン表示
                StartButtonObj.SetActive(true);

                //入力ロック解除
                ButtonLock = false;
            }

        }
    }

    /// <summary>
    /// SpriteStudio再生終了コールバック
    /// </summary>
    public bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
	{
		// The flag makes the switch to looping animation 1 happen once; the 0 passed as the second
		// argument is the looping form, compared with the 1 used in Start.
		if (StartButtonLoopFlg == false) {
			//スタートボタンループ再生
			StartSSRoot.AnimationPlay (1, 0);

			//ループスタート
			StartButtonLoopFlg = true;
		}

		return true;
	}

	bool CheckButton()
	{
		// True means presses are blocked, so callers return early.
		if (ButtonLock) {
			//押せない状態
			return true;
		}

		return false;
	}

	//ランキングボタン
	public void ViewLeaderButton()
	{
		if (CheckButton()) {
			return;
		}

		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
		GameCenterMSc.ShowLeaderboard ();
	}

	//実績ボタン
	public void ViewAchieveButton()
	{
		//仮でバナー広告生成
		AdManagerSc.ShowBanner ();

		if (CheckButton()) {
			return;
		}

		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
		//実績画面を表示
		GameCenterMSc.ShowAchieve();
	}

	//拡散ボタン
	public void ExtensionButton()
	{
		if (CheckButton()) {
			return;
		}

		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
		ShareManagerSc.ShareTitle();
	}

	//サウンドボタン
	public void SoundButton()
	{
		if (CheckButton()) {
			return;
		}

		//ミュート反転
		if (SingletonMonoBehaviour <SoundManager>.Instance.volume.Mute) {
			//ミュート解除
			SetSoundData (false ,true);
		} else {
			//ミュート
			SetSoundData (true ,true);
		}

		// The sound effect plays after the new mute state has been applied.
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);
	}

	/// <summary>
	/// ミュート情報に合わせて
	/// ボタンとサウンド状態を設定
	/// </summary>
	void SetSoundData(bool mflg , bool saveflg = false)
	{
		// Muted shows the off sprite, unmuted the on sprite.
		if (mflg) {
			SoundSprite.spriteName = "btn_sound_off";

		} else {
			SoundSprite.spriteName = "btn_sound_on";
		}

		//サウンドミュートを反映
		SingletonMonoBehaviour<SoundManager>.Instance.SoundMute (mflg);

		// Start relies on the false default so restoring the saved value does not write it back;
		// SoundButton passes true to persist the change.
		if (saveflg) {
			//セーブデータに保存
			SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.SoundMute = mflg;
			//セーブ
			SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.SaveData();
		}
	}
    
	//次ページへ
	public void NextPage()
	{
		if (CheckButton()) {
			return;
		}

		// Relocked before loading so a second tap cannot start another scene load.
		ButtonLock = true;

		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK);

		//バナーが表示されていない場合は表示する
		if (AdManagerSc.CheckBanner () == false) {
			AdManagerSc.ShowBanner ();
		}

		StartCoroutine (ChangeGameGamen ());
	}

	//遷移コルーチン(本家のやり方に合わせてみた)
	IEnumerator ChangeGameGamen()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync ("ChangeMainScene");
		// The scene loads in the background but does not activate until the fade manager allows
		// it.
		async.allowSceneActivation = false;

		// With activation held back, Unity's progress stops at 0.9, so this loop waits, about a
		// frame per pass, until loading is done.
		while (async.progress <0.899f) {
			yield return new WaitForSeconds (0.0f);
		}

		//フェード時間、同期非同期、シーン切り替えタイミングを渡す
		//終了で自動でシーンを変更する
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevelSyncOn(0.3f, async);
	}
}
