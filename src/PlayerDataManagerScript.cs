/*
 * Holds the player's saved progress in a GameDataClass and stores it as a single
 * MessagePack-packed, AES-encrypted file under Application.persistentDataPath. In Awake, the first
 * instance loads that file. If the file is missing or fails with a caught error, it resets to
 * defaults and saves instead. After that, the file is written only when a caller invokes SaveData
 * after changing GameData. Start loads the player-status and lap tables from Resources, so code
 * that reads them must run after this Start. The fields that are not saved carry per-run points
 * and ad-display state between scenes.
 */
using UnityEngine;
using System;
using System.IO;

// MessagePack
using MsgPack;

/// <summary>
/// プレイヤーデータを管理するクラス
/// </summary>
public class GameDataClass {
	/// <summary>
	/// Every public field here is packed by SaveData and unpacked by DeployPlayerData, so changing
	/// the fields changes both what is written and what an existing file must contain.
	/// </summary>
	public bool SoundMute;
	public int ZenmenKoukokuCt;	//全面広告の表示カウンタ
	public int MovieKoukokuCt;		//動画広告の表示カウンタ
	
	
	public int MovieMitaCt;		//動画を見た回数
	public int TutorialSt = 0;		//チュートリアルの状態 0:見てない		1:見た
	public int ReviewCt;			//レビュー画面を出す回数
	
	public int StageClearNo;		//クリアしたステージ。(19)は19ステージクリアー済みという状態なので、ステージ最大と一致する

	public ulong MaxPoint;			//MAXポイント
	/// <summary>
	/// Kept as decimal so it can reach the 27-digit cap that AddPoint enforces, far beyond the
	/// range of ulong.
	/// </summary>
	public decimal Point;			//ポイント
	public ulong PlayCt;			//プレイ回数	
	
	//ストアに関するやつ
	public int GunDamageLv;	//主人公のレベル
	public int GunKankakuLv;
	public int GunKoukaTimeLv;
	public int JumpLv;			//ジャンプ力
	public int HpLv;				//体力
	public int LuckLv;			//運

	//メッセージパック用のコンストラクタを書いておくです
	public	GameDataClass(){
	}
}

/// <summary>
/// プレイヤーデータを管理するクラス
/// </summary>
public class PlayerDataManagerScript : SingletonMonoBehaviour<PlayerDataManagerScript>
{
	[HideInInspector]
	public GameDataClass GameData;
	
	//以下セーブしないデータ
	[HideInInspector]
	public ulong KonkaiPoint;	//今回獲得したポイント
	[HideInInspector]
	public int KonkaiClearStageNo;	//今回クリアしたステージ。ステージ最大になるとリセットされて0に戻る
	
	[HideInInspector]
	public	bool		DougaOK;			//動画を見せるか
	[HideInInspector]
	public	bool		DougaClose;		//動画が閉じられた
	[HideInInspector]
	public	bool		ZenmenKoukouFlg;	//今全面動画広告見せてるか
	
	//現在有効なリソースデータへのリンク
	[HideInInspector]
	public	Entity_PlayerStatus		ExPlayerStatusData;	//プレイヤーステータス
	[HideInInspector]
	public	Entity_StageShuukai		ExShuukaiStatusData;	//周回ステータス


	AesCryptography AesClass = new AesCryptography();
	
	//初期化
	void Awake()
	{
		//シーン切り替えを跨ぐ時にインスタンスを破棄
		if(this != SingletonMonoBehaviour<PlayerDataManagerScript>.Instance){
			Destroy(this.gameObject);
			return;
		}

		//シーン切り替えを跨いでオブジェクトを保持し続ける
		DontDestroyOnLoad(this);
		
		ZenmenKoukouFlg = false;
		KonkaiPoint = 0;

		// Loading in Awake makes GameData available before the Start methods of other scripts in
		// the same scene read it.
		this.DataLoad();
	}
	
	// Use this for initialization
	void Start() {
		// These tables load in Start, not Awake, so any Awake elsewhere that reads them still sees
		// null.
		this.ExPlayerStatusData = Resources.Load<Entity_PlayerStatus>("PlayerStatus");
		this.ExShuukaiStatusData = Resources.Load<Entity_StageShuukai>("StageShuukai");
		Debug.Log("Load ExPlayerStatusData = " + this.ExPlayerStatusData);
	}

	/// <summary>
	/// プレイヤーデータのファイル名を取得します
	/// </summary>
	/// <returns></returns>
	private string getDataFileName() {
		string targetFolder = Application.persistentDataPath;
		string fileName = string.Empty;

		// Produces persistentDataPath followed by /PDATA.bin, using a forward slash on every
		// platform.
		fileName = string.Format("{0}/{1}", targetFolder, "PDATA.bin");

		return fileName;
	}

	/// <summary>
	/// データを初期化する
	/// </summary>
	public void DataInit() {
		this.GameData = new GameDataClass ();
		this.GameData.TutorialSt = 0;
		this.GameData.SoundMute = false;
		// The review, ad and movie counters start at non-zero values, while every level, point
		// total and play count starts at 0.
		this.GameData.ReviewCt = 21;
		this.GameData.ZenmenKoukokuCt = 4;
		this.GameData.MovieKoukokuCt = 4;

		//ステージ数
		this.GameData.StageClearNo = 0;
		this.GameData.MaxPoint = 0;
		this.GameData.Point = 0;
		this.GameData.MovieMitaCt = 1;
		this.GameData.GunDamageLv = 0;
		this.GameData.GunKankakuLv = 0;
		this.GameData.GunKoukaTimeLv = 0;
		this.GameData.JumpLv = 0;
		this.GameData.HpLv = 0;
		this.GameData.LuckLv = 0;
		this.GameData.PlayCt = 0;
		
		// Saving at once writes a file, so the next launch loads it instead of resetting again.
		this.SaveData();
	}

	/// <summary>
	/// 外部からプレイヤーデータを読み込みます
	/// </summary>
	/// <returns>: true=成功 <br/> false=プレイヤーデータなし(初期化した)</returns>
	public bool DataLoad() {
		string szFile;

		szFile = getDataFileName();
		bool fileBool = File.Exists(szFile);

		if (!fileBool) {
			//ファイルがない！
			Debug.LogWarning("ファイルなし : " + szFile);
			Debug.LogWarning("初期化する");
			DataInit();
			// False is returned both here and for an unreadable file; in both cases GameData has
			// already been replaced by defaults and written to disk.
			return false;
		}

		GameDataClass tmpGdata = null;

		// DeployPlayerData returns true when an error occurred, not on success, so this branch is
		// the failure path.
		bool ret = DeployPlayerData(szFile, ref tmpGdata);
		if (ret) {
			//プレイヤーデータが読めない
			Debug.Log("PlayerData 初期化する");
			// A file that failed with one of the caught exceptions is overwritten by DataInit, and
			// its progress is replaced with defaults.
			DataInit();
			return false;
		}
		//プレイヤーデータを読み込んだ
		this.GameData = tmpGdata;
		return true;
	}

	/// <summary>
	/// プレイヤーデータを読み込む
	/// </summary>
	/// <param name="szFile">プレイヤーデータのファイル名</param>
	/// <param name="gdata">プレイヤーデータ</param>
	/// <returns>エラーがあったかどうか</returns>
	private bool DeployPlayerData(string szFile, ref GameDataClass gdata) {
		bool rc = false;

		Debug.LogWarning("DeplayPlayerData(" + szFile + ")");

		gdata = null;
		// プレイヤーデータを読み込む
		try {
			byte[] bytes = File.ReadAllBytes(szFile);
			byte[] restoreBytes = AesClass.Decrypt(bytes);
			var packer = new ObjectPacker();        //アンパックためのフォーマッターのつくる
			gdata = packer.Unpack<GameDataClass>(restoreBytes);    //アンパック

		}
		catch (IOException e) {
			Debug.LogError("Err = " + e.Message);
			rc = true;
		}
		catch (System.Exception e) when (e is System.FormatException || e is System.ArgumentException) {
			//逆シリアル化できませんでした
			Debug.LogError("PlayerData FormatError: " + e.Message);
			// Only IOException, FormatException and ArgumentException (with their subclasses) are
			// caught; any other exception from reading, decrypting or unpacking propagates out of
			// DataLoad and Awake.
			rc = true;
		}

		return rc;
	}
	
	/// <summary>
	/// プレイヤーデータを保存する
	/// </summary>
	public void SaveData() {
		//メッセージパック書き込み用
		var packer = new ObjectPacker();  //シリアライスようOjectにパック
		byte[] data = packer.Pack(this.GameData);
		
		byte[] aesdata = AesClass.Encrypt(data);
		
		string szFile = getDataFileName();
			
		// WriteAllBytes replaces the whole file on each save.
		File.WriteAllBytes(szFile,aesdata);
	}

	/// <summary>
	/// ポイントを足します
	/// </summary>
	/// <param name="sp"></param>
	public void AddPoint(decimal sp) {
		this.GameData.Point += sp;

		// The clamp is chosen by the sign of the change: adding can only pass the upper cap,
		// subtracting only zero. For example, Point 100 with sp = -150 gives -50, which is reset
		// to 0.
		if(sp >= 0){
			// An addition that exceeds decimal's own maximum throws OverflowException on the line
			// above, before this cap is checked.
			if(this.GameData.Point > 999999999999999999999999999m){
				Debug.LogError("ポイントの最大を超えたよ");
				this.GameData.Point = 999999999999999999999999999m;
			}
		}else{
			if(this.GameData.Point < 0){
				Debug.LogError("ポイントの最小を超えたよ");
				this.GameData.Point = 0;
			}
		}
	}

	/// <summary>
	/// CSVを読み込む
	/// </summary>
	private void readCSVData(string filename) {
	}
}
