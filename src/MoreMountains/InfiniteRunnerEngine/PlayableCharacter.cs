using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// The player character: runs in place, jumps, picks things up and shoots.
	/// Its origin is at its feet. It keeps its x; the world scrolls under it.
	/// </summary>
	public class PlayableCharacter : MonoBehaviour
	{
		// PlayerTamaScript caps the shot's length at 6, so the gun looks no further.
		private const float GUN_LENGTH = 6f;

		public SSAnimeControllerScript AnimeCtlSc;	//子のSpriteStudio
		public GameObject GunObj;					//銃口
		public GameObject PrePlayerTamaObj;			//弾
		public LayerMask TekiMask;					//銃で狙う相手のレイヤー
		public float JumpForce = 12f;				//ジャンプの初速
		public float JumpReleaseSpeed = 6f;			//指を離したときの上昇速度の上限
		public float Gravity = 40f;
		public float DeadLineY = -8f;				//画面の下 (ズームアウトしても)
		public ulong[] CoinPoint = { 10, 50, 100 };	//EN_COIN_KINDの並び

		[HideInInspector]
		public bool Muteki_Flg;
		[HideInInspector]
		public float MutekiTime;

		private int _jumpCt;
		private int _jumpNum;			//残りジャンプ回数
		private decimal _gunDamage;
		private float _vSpeed;
		private bool _ground;
		private bool _jumpStart;		//このフレームで跳んだ
		private bool _gunFlg;
		private bool _dieFlg;
		private int _groundMask;

		void Awake() {
			_groundMask = 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("BlockLayer") | 1 << LayerMask.NameToLayer("TamaYukaLayer");
		}

		public void SetInitialPosition(Vector3 pos) {
			transform.position = pos;
		}

		/// <summary>
		/// The first character stands on the ground; a respawn drops from where it was put.
		/// </summary>
		public void SetPlayerData(int jump_ct, decimal gun_damage, float gun_kankaku, float gun_time, bool first_flg) {
			_jumpCt = jump_ct;
			_jumpNum = jump_ct;
			_gunDamage = gun_damage;
			_vSpeed = 0f;
			_ground = first_flg;
			_gunFlg = RunGameManager.Instance.PlayerData.GunFlg;
		}

		void Update() {
			if (Muteki_Flg) {
				MutekiTime -= Time.deltaTime;
				if (MutekiTime <= 0f) {
					Muteki_Flg = false;
				}
			}
			Vector3 pos = transform.position;
			if (_ground) {
				// Walking off an edge starts the fall.
				if (!Physics2D.Raycast(new Vector2(pos.x, pos.y + 0.05f), Vector2.down, 0.1f, _groundMask)) {
					_ground = false;
				}
			} else {
				_vSpeed -= Gravity * Time.deltaTime;
				float dy = _vSpeed * Time.deltaTime;
				RaycastHit2D hit = new RaycastHit2D();
				if (dy < 0f) {
					hit = Physics2D.Raycast(new Vector2(pos.x, pos.y + 0.05f), Vector2.down, 0.05f - dy, _groundMask);
				}
				// Only a top that was under the feet is landed on, not ground scrolled in around them.
				if (hit && hit.collider.bounds.max.y <= pos.y + 0.06f) {
					pos.y = hit.point.y;
					_vSpeed = 0f;
					_ground = true;
					_jumpNum = _jumpCt;
				} else {
					pos.y += dy;
				}
				transform.position = pos;
			}
			AnimeCtlSc.UpdateAnimeData(_jumpStart, _ground, _vSpeed, Muteki_Flg, _gunFlg, _dieFlg);
			_jumpStart = false;

			if (pos.y < DeadLineY) {
				RunGameManager.Instance.KillCharacter(this);
			}
		}

		public void MainActionStart() {
			if (_dieFlg || _jumpNum <= 0) {
				return;
			}
			_jumpNum--;
			_vSpeed = JumpForce;
			_ground = false;
			_jumpStart = true;
		}

		/// <summary>
		/// Letting go while rising cuts the rise to JumpReleaseSpeed.
		/// </summary>
		public void MainActionEnd() {
			if (_vSpeed > JumpReleaseSpeed) {
				_vSpeed = JumpReleaseSpeed;
			}
		}

		public void Die() {
			Destroy(gameObject);
		}

		public void ResetJumpNum() {
			_jumpNum = _jumpCt;
		}

		public void SetMutekiFlg(bool tb) {
			Muteki_Flg = tb;
		}

		public bool GetMutekiFlg() {
			return Muteki_Flg;
		}

		public void SetDieFlg(bool tb) {
			_dieFlg = tb;
		}

		public void SetGunFlg(bool tb) {
			_gunFlg = tb;
		}

		/// <summary>
		/// The nearest thing on TekiMask straight ahead of the gun, if it is something a shot can hit.
		/// </summary>
		public bool CheckHitTeki(ref GameObject go, ref Vector2 point) {
			RaycastHit2D hit = Physics2D.Raycast(GunObj.transform.position, Vector2.right, GUN_LENGTH, TekiMask);
			if (!hit) {
				return false;
			}
			GameObject hit_go = hit.collider.gameObject;
			if (hit_go.GetComponent<TekiScript>() == null && hit_go.GetComponent<Script_SpriteStudio_Collider>() == null && !hit_go.CompareTag("TekiTamaAtkOkTag")) {
				return false;
			}
			go = hit_go;
			point = hit.point;
			return true;
		}

		public void CreatePlayerTama(GameObject go, Vector2 point) {
			GameObject tama = Instantiate(PrePlayerTamaObj, GunObj.transform.position, Quaternion.identity) as GameObject;
			tama.GetComponent<PlayerTamaScript>().SetPlayerTama(_gunDamage, GunObj.transform.position, go, point);
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_GUN, false);
		}

		/// <summary>
		/// An item is taken while its visual shows; taking it hides the visual. The heart has no
		/// visual of its own, so the heart object itself is hidden.
		/// </summary>
		void OnTriggerEnter2D(Collider2D other) {
			SetItemObjScript item = other.GetComponent<SetItemObjScript>();
			if (item == null || _dieFlg) {
				return;
			}
			GameObject view = item.AnimeObj != null ? item.AnimeObj : item.gameObject;
			if (!view.activeSelf) {
				return;
			}
			view.SetActive(false);
			if (item.ItemKind == EN_ITEM_KIND.GUN) {
				RunGameManager.Instance.GetGumItem();
				SetGunFlg(true);
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP, false);
			} else if (item.ItemKind == EN_ITEM_KIND.HEART) {
				RunGameManager.Instance.GetHeartItem();
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP, false);
			} else {
				CoinItemScript coin = view.GetComponent<CoinItemScript>();
				if (coin != null) {
					RunGameManager.Instance.AddPoints(CoinPoint[(int)coin.CoinKind]);
				}
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_COIN, false);
			}
		}
	}
}
