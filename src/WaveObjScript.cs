using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class WaveObjScript : MonoBehaviour {
	// ウェーブに設定するObj
	public GameObject[] TekiObj;

	//おちつけ。
	//いちいちGetComponent毎フレ呼ぶとかアホらしくないか?
	//game起動時に参照獲得しておけ
	private TekiScript[] TekiSc;

	private int TekiCt;				//敵の数をカウント
	private float MsTimeCt;			//敵数確認用

	private StageControllerScript StageCtlSc;	//stage親オブジェクト取得用
	private bool ZenmetuFlg;		//全滅チェックが終わっているかチェック
	private bool StageClearFlg;		//ステージクリアチェック用

	void Awake() {
		MsTimeCt = 0f;
		//今の個数取得
		TekiCt = TekiObj.Length;
		//あんまり変わらないかもしれんが、ね?
		TekiSc = new TekiScript[TekiCt];
		for (int i = 0; i < TekiCt; i++) {
			TekiSc[i] = TekiObj[i].GetComponent<TekiScript>();
		}


		// The parent object must carry a StageControllerScript.
		StageCtlSc = this.gameObject.transform.parent.gameObject.GetComponent<StageControllerScript> ();
		ZenmetuFlg = false;
		StageClearFlg = false;
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		//ゲーム停止中はスキップ(再開時に全滅チェック動く為)
		if (RunGameManager.Instance.Status != EN_GAME_STATUS.RUN) {
			return;
		}
		//全滅してない時
		if (!ZenmetuFlg) {
			//少し時間ごとに計測させるようにコイツの周期のタイミングズラしてる
			MsTimeCt += Time.deltaTime;
			// Statuses are checked every 0.1s rather than every frame; the leftover time carries
			// over.
			if(MsTimeCt >= 0.1f) {
				bool zenmetu_flg = true;
				bool stageclear_flg = true;
				for(int i=0; i<TekiCt; i++)
				{
					//全滅判定のみ実施
					if(TekiSc[i].Teki_Status != EN_TEKI_STATUS.DESTROY) {
						//一匹でも出現してる状態である事を確認
						zenmetu_flg = false;
					}

					//一匹でも死んでないかチェック(一匹でも死んでなければ、ステージクリアチェックはしない)
					if(TekiSc[i].Teki_Status < EN_TEKI_STATUS.DIE) {
						//早い段階でfalseは、無駄にループしてるだけなので、早く抜ける
						stageclear_flg = false;
						// This enemy has already cleared zenmetu_flg above, so the later ones need no
						// check.
						break;
					}
				}

				//死んでない奴がいなければステージクリアチェックを行うように設定
				if (!StageClearFlg && stageclear_flg) {
					StageCtlSc.StageClearCheck();
					StageClearFlg = true;
				}

				if (zenmetu_flg) {
					//trueだったらステージから置所書き込みしてやる
					StageCtlSc.NowWaveTekiZenmetu();
					ZenmetuFlg = true;
				}
				MsTimeCt -= 0.1f;
				
			}
		}
	}

	/// <summary>
	/// Waveに設定した敵の初期化をここでやる予定.
	/// </summary>
	public void WaveTekiInit(int shukai, bool lastwave, int stageno) {
		MsTimeCt = 0f;
		ZenmetuFlg = false;
		StageClearFlg = false;

		WaveOnOff (true);
		
		for (int i = 0; i < TekiCt; i++) {
			TekiSc[i].InitTeki(shukai, stageno, true);
		}
	}

	/// <summary>
	/// WaveのOn/Off切り替え
	/// </summary>
	/// <param name="tb">If set to <c>true</c> tb.</param>
	public void WaveOnOff(bool tb) {

		if (tb) {
			this.gameObject.transform.localPosition = new Vector3 (0f, 0f, 0f);
		} else {
			// The wave is parked at x 30 as well as deactivated.
			this.gameObject.transform.localPosition = new Vector3 (30f, 0f, 0f);
		}
		this.gameObject.SetActive (tb);
	}
}
