/*
 * Persistent singleton that holds the current stage number and screen across scene loads and
 * exposes debug values tuned in the Inspector. It also quits the app on the Android back key and
 * picks the difficulty badge for a lap count. Awake keeps only the first instance and turns
 * fullscreen off, and Start then resets the stage and screen to the title state.
 */
using UnityEngine;

/// <summary>
/// ゲーム一連でシーン跨いでも残るクラス
/// </summary>
public class GameManagerScript : SingletonMonoBehaviour<GameManagerScript>
{
	//今何面か
	[HideInInspector]
	public int StageNo;

	//今の画面
	[HideInInspector]
	public EN_GAMEN	ActiveGamen;

	//////////////////////////////////////////////////
	//デバッグメニュー用
	public	bool	DebugDougaFlg;		//動画は再生されるのか。
	public	bool	DebugFlg;			//デバッグメニューを可視化

	public	int		Deb_LuckLv		=0;		//ラックのレベル
	public	ulong	Deb_GunDamage	=10;	//主人公の武器の初期のんダメージ
	public	ulong	Deb_GunDamageKeisuu	=1;	//主人公の武器のダメージ計算に使う係数
	public	float	Deb_GunKankaku  =3.0f;	//主人公の武器の連射間隔
	public	float	Deb_GunTime		=5;		//主人公の武器の効果時間
	public	int		Deb_Hp			=3;		//HPの初期値
	public	int		Deb_JumpNum		=2;		//Jumpの初期値
	
	//初期化
	void Awake()
	{
		//シーン切り替えを跨ぐ時にインスタンスを破棄
		if(this != SingletonMonoBehaviour<GameManagerScript>.Instance){
			Destroy(this.gameObject);
			return;
		}

		//シーン切り替えを跨いでオブジェクトを保持し続ける
		DontDestroyOnLoad(this);
		
		Screen.fullScreen = false;
		
		
		// DebugFlg comes from the Inspector, so this error is logged in any build that ships with
		// the flag ticked.
		if(this.DebugFlg){
			Debug.LogError("デバッグモードで出してるよ。絶対本番で出さないこと");
		}
	}


	void Start (){
		ActiveGamen = EN_GAMEN.TITLE_GAMEN;
		StageNo = 0;
	}


	/// <summary>
	/// Update
	/// </summary>
	void Update ()
	{

		//Androidの場合、アプリを終了する処理
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)){
			// Unity maps the Android back button to Escape; GetKey is true on the first frame it
			// is held, so the app quits at once.
			Application.Quit();
		}

	}
	
	/// <summary>
	/// モードバッドのセット
	/// </summary>
	/// <param name="sprite">モードバッドのスプライト</param>
	/// <param name="shuukai">周回数</param>
	public void SetModeBadgeSprite(UISprite sprite,int shuukai){
		//0-8は周回0
		//9-17は周回1
		//18-26は周回2
		//簡単に計算する
		shuukai /= 9;
		
		//0周目はそもそもバイバッチが無いので殺す。
		if(shuukai == 0){
			// After the division by 9, values 0 to 8 give tier 0, which has no badge, so the
			// sprite object is hidden instead.
			sprite.gameObject.SetActive(false);
			return;
		}
		
		//1-3周目はバッチがある
		if(shuukai == 1){
			sprite.spriteName = "starge_level_hard";
		}else if(shuukai == 2){
			sprite.spriteName = "starge_level_expert";
		}else{
			// Every tier of 3 or more lands here; for example shuukai 30 / 9 = 3 shows the hell
			// badge.
			sprite.spriteName = "starge_level_hell";
		}
		// Re-enabling is needed because an earlier call with a low lap count may have hidden this
		// same sprite.
		sprite.gameObject.SetActive(true);
	}
}
