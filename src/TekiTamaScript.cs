/*
 * Moves one enemy projectile each physics step by direction × speed × Time.deltaTime and reacts to
 * trigger contacts. TekiScript calls SetTamaData right after spawning. In zigzag mode, Update
 * swaps between the stored up and down vectors every 0.2 seconds. A Player contact kills a
 * character that is not invincible and removes the projectile, and TamaDestroyTag removes it off
 * screen. Both checks are skipped when the collider flag is off.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class TekiTamaScript : MonoBehaviour {
	//移動System
	private Vector3 Speed_vec;		//移動スピードベクトル
	private float Speed = 2f;		//移動スピード
	private Vector3 Speed_DownVec;	//ギザギザ用、下り時のベクトル保存用

	//あたり判定タグ
	private bool ColliderOnFlg;		//あたり判定ON/OFF

	private bool GizaGizaFlg;		//ギザギザ時用

	private bool UpFlg;				//ギザギザ動作用フラグ
	private float YTimeCt;			//ギザギザ上下交代用時間計測

	/// <summary>
	/// 玉設定
	/// </summary>
	/// <param name="sp_vec">Sp_vec.</param>
	/// <param name="sp">Sp.</param>
	/// <param name="collider_on">あたり判定フラグ</param>
	public void SetTamaData(Vector3 sp_vec, float sp, bool collider_on=true, bool gizagiza=false) {
		Speed_vec = sp_vec;
		Speed = sp;
		ColliderOnFlg = collider_on;
		GizaGizaFlg = gizagiza;

		if (GizaGizaFlg) {
			//最初の上下設定
			int num = Random.Range(0, 2);
			if(num == 0) {
				UpFlg = true;
			} else {
				UpFlg = false;
			}
			//最初だけ全体時間と違うように
			YTimeCt = 0.2f;

			Vector3 gizagizaVec = Speed_vec;
			// The vertical part is three times the horizontal: (-1, 0) becomes (-1, 3) going up
			// and (-1, -3) going down.
			gizagizaVec.y = Mathf.Abs(Speed_vec.x) * 3;
			Speed_vec = gizagizaVec;

			//下り時のベクトルも保存しておく
			gizagizaVec.y = gizagizaVec.y * -1;
			Speed_DownVec = gizagizaVec;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (!ColliderOnFlg) {
			return;
		}
		//player
		//外に出た場合も、このタグを付けてる事
		if (other.gameObject.CompareTag("Player")) {
			PlayableCharacter chara = other.gameObject.GetComponent<PlayableCharacter>();
			if (chara == null) {
				return;
			}

			//無敵じゃない事知らべる
			if (!chara.GetMutekiFlg()) {
				RunGameManager.Instance.KillCharacter (chara, false);
			}

			//当たった玉を削除
			Destroy(this.gameObject);

		} else if (other.gameObject.CompareTag ("TamaDestroyTag")) {
			//画面外に出たので玉削除
			Destroy(this.gameObject);
		}
	}

	void Update() {
		if (GizaGizaFlg) {
			YTimeCt -= Time.deltaTime;
			if (YTimeCt <= 0f) {
				//スイッチ
				if(UpFlg) {
					UpFlg = false;
				} else {
					UpFlg = true;
				}
				//時間リセット
				YTimeCt = 0.2f + YTimeCt;
			}
		}
	}

	void FixedUpdate () {
		//玉を飛ばす
		if (GizaGizaFlg) {
			//ギザギザ移動の場合、上下移動変化
			if(UpFlg) {
				this.transform.position += Speed_vec * Speed * Time.deltaTime;
			} else {
				this.transform.position += Speed_DownVec * Speed * Time.deltaTime;
			}
		} else {
			this.transform.position += Speed_vec * Speed * Time.deltaTime;
		}
	}
}
