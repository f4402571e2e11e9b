/*
 * Drives one enemy through its entry, battle and death cycle, and spawns its bullets. InitTeki
 * resets HP and the attack interval, then chains iTween moves to Start_Pos, then Base_Pos, then an
 * optional back-and-forth between Pos2 and Pos1, with each oncomplete callback advancing
 * Teki_Status. In BATTLE, Update counts down the attack timer and starts the attack animation. A
 * SpriteStudio user-data key with number 1 then calls TamaCreate, which picks one pattern index
 * shared by Atk_Patarn, AtkObj and AtkSpeed, and the play-end callback returns the enemy to idle.
 * Hits arrive through the SpriteStudio hit delegate into AtariTama, and zero HP runs DieFunc,
 * which steps the status to DESTROY and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.InfiniteRunnerEngine;

/// <summary>
/// 敵を制御するスクリプト
/// </summary>
public class TekiScript : MonoBehaviour {
	/// <summary>
	/// Only SINIGAMI changes behavior here: it turns on the hide-and-show blink in Update.
	/// </summary>
	public EN_TEKI_KIND TekiKind;		//何かの魂
	/// <summary>
	/// Decimal so that the ulong HP from strSetHp, the loop multiplier and the decimal damage in
	/// AtariTama stay exact; Hp / MaxHp feeds the HP bar ratio.
	/// </summary>
	private decimal MaxHp = 100;		//最大HP
	private decimal Hp;					//今のHP
	/// <summary>
	/// Parsed with ulong.Parse in InitTeki, so it must hold a non-negative whole number; the result
	/// is scaled by the loop and stage multiplier before it becomes MaxHp.
	/// </summary>
	public string strSetHp = "100";		//設定上のHP
	public EN_TEKI_MOVE TekiMovePatarn;	//敵の動きのパターン
	/// <summary>
	/// InitTeki overwrites this on loop 2 or later, so it holds the current, scaled interval in
	/// seconds.
	/// </summary>
	public float AtkKankaku = 3f;		//攻撃間隔
	/// <summary>
	/// Unscaled interval. InitTeki divides this value, not AtkKankaku, so repeated resets do not
	/// compound. With 3 seconds, loop 3 gives 1 second every time rather than 1 and then 0.33.
	/// </summary>
	private float BaseAtkKankaku;		//攻撃感覚(固定値)
	/// <summary>
	/// Indexed with the same pattern number as Atk_Patarn and AtkObj, so the three arrays must line
	/// up; the length of Atk_Patarn decides the range.
	/// </summary>
	public float[] AtkSpeed;			//それぞれの攻撃のスピード
	/// <summary>
	/// Seconds per leg of the MOVE_Y1 back-and-forth tween, so a larger value means slower
	/// movement.
	/// </summary>
	public float MoveSpeed = 3f;		//行ったり来たりの移動スピード(秒数設定)
	//攻撃パターンNo設定
	public EN_TEKI_ATK_PATARN[] Atk_Patarn;
	//攻撃PreFab設定
	public GameObject[] AtkObj;
	//敵の出現位置
	public Vector3 Init_Pos;
	//攻撃時の出現位置
	public Vector3 Start_Pos;
	//攻撃時ベース位置
	public Vector3 Base_Pos;
	//横移動Pos1
	public Vector3 Pos1;
	//横移動Pos2
	public Vector3 Pos2;
	//敵のステータス
	[HideInInspector]
	public EN_TEKI_STATUS Teki_Status;
	//HPバーON/OFF
	public bool HpBarFlg;
	//攻撃間隔用カウンタ
	private float AtkCt;
	//スプライトスタジオ用
	public Script_SpriteStudio_Root SSRoot;
	//動画関連
	public GameObject AnimeParentObj;
	//行ったり来たり移動時用
	private bool MoveUpFlg;
	//攻撃ポイント座標(下手に座標置くと別の敵の間隔に影響してしまうので)
	public GameObject AtkPointObj;
	//透過用
	private Color Moto_Color;
	/// <summary>
	/// Red tint mixed in for 0.1 seconds by DamageEnshutu; Moto_Color, which is white, restores the
	/// normal look.
	/// </summary>
	private Color Atari_Color;
	/// <summary>
	/// Color blend handle fetched in Start; every tint change goes through it.
	/// </summary>
	private Library_SpriteStudio.Control.ColorBlendOverwrite AnimeColorBelnd;
	//敵の種類
	public EN_TEKI_TYPE TekiType;
	//HPバー
	public GameObject PreUIStatus;
	//HPバー高さ調整
	public float HpGageYPos;
	/// <summary>
	/// Created only by InitTeki when both its flag argument and HpBarFlg are set.
	/// </summary>
	[HideInInspector]
	public UnitHUD MonsterUIView;
	//NGUI最上位オブジェクト
	private GameObject NGUI_Parent;
	//死出エフェクト
	private GameObject DieEnshutuObj;
	//攻撃フラグ
	private bool AtkFlg;
	//鎌を透過ON/OFF用
	private bool KieteruFlg;
	/// <summary>
	/// Seconds left in the current visible or hidden phase of the blink, set by AnimationOnOff.
	/// </summary>
	private float KieteruTimeCt;

	//鎌処理用
	private int RenzokuAtkCt;
	/// <summary>
	/// RenzokuAtkCt counts the shots left in an ATK_LINE_3REN burst, and RenzokuAtkNo holds the
	/// burst's pattern index. While the count is non-zero, ReqKougekiNo keeps returning that index.
	/// </summary>
	private int RenzokuAtkNo;
	//鎌出現時間計測
	private float ShutugenTime;

	//Anime表示位置
	private GameObject AnimeViewObj;

	/// <summary>
	/// Stores the Inspector interval before InitTeki scales AtkKankaku; InitTeki repeats this if
	/// the stored value is still zero or less.
	/// </summary>
	void Awake() {
		//デフォ表示用カウンタ
		BaseAtkKankaku = AtkKankaku;
	}

	// Use this for initialization
	void Start () {

		// NGUI_Parent becomes the parent of the HP bar built in InitTeki, and AnimeViewObj
		// receives bullets whose view_on flag is set. Both are looked up here, so InitTeki and
		// those spawns rely on Start having run.
		NGUI_Parent = GameObject.Find("/UI Root/Camera");
		AnimeViewObj = GameObject.Find("View");
		
		// Hits detected by SpriteStudio come back through this delegate into AtariTama.
		SSRoot.FunctionAtariKaraUketa = FunctionAtariKaraUketa ;
		
		AnimeColorBelnd = SSRoot.DataGetColorBlendOverwrite();
		Moto_Color = Color.white;
		Atari_Color = new Color(1f,0.3f,0.3f);
		// Clears any tint so the animation starts in its own colors.
		AnimeColorBelnd.SetOverall(Library_SpriteStudio.KindColorOperation.NON, ref Moto_Color);	// after set manually... [v1.10.0]

		// The user-data hook spawns bullets at a keyed frame, and the play-end hook returns the
		// enemy to idle after an attack.
		SSRoot.FunctionUserData = AnimeUserFunc ;
		SSRoot.FunctionPlayEnd = FunctionCallBackPlayEnd;


		AtkFlg = false;
		// Shows all parts and starts a one-second visible phase.
		AnimationOnOff(true, 1f ) ;

	}

	void Update () {
		// Nothing runs outside BATTLE or while the game is not RUN, so a pause freezes the attack
		// timer, the blink timer and ShutugenTime together.
		if (Teki_Status == EN_TEKI_STATUS.BATTLE && RunGameManager.Instance.Status == EN_GAME_STATUS.RUN) {
			ShutugenTime += Time.deltaTime;
			if (AtkCt > 0f) {
				AtkCt -= Time.deltaTime;
			} else if(!AtkFlg) {
				AtkFlg = true;
				AnimationPlay("anime_Atk", false);
				// The next interval is counted from the start of this attack, so the animation's
				// length overlaps the wait.
				AtkCt = GetAtkKankaku();

				// Starting an attack also reveals a hidden SINIGAMI and resets its visible phase
				// to one second.
				AnimationOnOff(true, 1f);
			}

			//鎌透明化処理
			if(Teki_Status < EN_TEKI_STATUS.DIE && TekiKind == EN_TEKI_KIND.SINIGAMI) {
				// Blink cycle: when a visible phase ends, the enemy hides for a random 8 to 12
				// seconds; when a hidden phase ends, it shows for 1 second. Attacks and hits also
				// reset it to visible.
				KieteruTimeCt -= Time.deltaTime;
				if(KieteruTimeCt <= 0f) {
					if(KieteruFlg) {
						AnimationOnOff(true, 1f);
					} else {
						AnimationOnOff(false, 10f, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// With tb true, shows all parts and the HP bar; with tb false, hides them and spawns the
	/// vanish particle. Either way, tct becomes the length of the new phase. With randomflg, tct is
	/// drawn from 80% to 120% of itself, so 10 gives 8 to 12 seconds.
	/// </summary>
	void AnimationOnOff(bool tb, float tct, bool randomflg=false) {
		if(randomflg) {
			tct = Random.Range(tct*0.8f, tct*1.2f);
		}

		if(tb) {
			SSRoot.HideSetForce(0, false);	// Use all parts

			KieteruFlg = false;
			KieteruTimeCt = tct;
			if(HpBarFlg && MonsterUIView != null) {
				MonsterUIView.HpBarOnOff(true);
			}
		} else {
			// The particle is placed at the enemy's local origin as its child, so it follows the
			// enemy while it moves.
			GameObject kireru_enshutu = GameObject.Instantiate(RunGameManager.Instance.PreKireruParticle) as GameObject;
			kireru_enshutu.transform.parent = this.gameObject.transform;
			kireru_enshutu.transform.localPosition = Vector3.zero;

			SSRoot.HideSetForce(0, true);	// Use all parts

			KieteruFlg = true;
			KieteruTimeCt = tct;
			if(HpBarFlg && MonsterUIView != null) {
				MonsterUIView.HpBarOnOff(false);
			}
		}
	}

	/// <summary>
	/// Runs when an animation ends and returns the enemy to idle after an attack. During a
	/// three-shot burst AtkCt is zeroed, so Update starts the next attack on the following frame.
	/// The first shot sets RenzokuAtkCt to 3 and leaves 2, two more attacks follow at once, and the
	/// interval drawn at the third attack's start applies after the burst. When AtkFlg is clear, as
	/// after the death animation, nothing changes.
	/// </summary>
	public bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
	{
		if(AtkFlg) {
			if(RenzokuAtkCt != 0) {
				//連続攻撃中は次の攻撃にすぐ映れるように
				AtkCt = 0f;
			}
			AnimationPlay("anime_Idle", true);
			AtkFlg = false;
		}

		return(true) ;
	}

	/// <summary>
	/// 玉生成
	/// </summary>
	/// <param name="InstanceRoot"></param>
	/// <param name="PartsName"></param>
	/// <param name="PartsID"></param>
	/// <param name="AnimationNo"></param>
	/// <param name="FrameNoDecode"></param>
	/// <param name="FrameNoKeyData"></param>
	/// <param name="Data"></param>
	/// <param name="FlagWayBack"></param>
	public void AnimeUserFunc(	Script_SpriteStudio_Root InstanceRoot,
	                          	string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData,
	                          	Library_SpriteStudio.Data.AttributeUserData Data,
	                          	bool FlagWayBack )
	{
		// Only numeric user data equal to 1 spawns bullets, and only while an attack is running.
		// Keys reached after DieFunc clears AtkFlg therefore do nothing.
		if (Data.IsNumber == true && Data.Number == 1) {
			//玉生成
			if(AtkFlg) {
				TamaCreate();
			}
		}

	}

	/// <summary>
	/// Toggles the animation object and the CircleCollider2D together. InitTeki turns both off
	/// until StartPosEnd, and DieFunc turns them off at death.
	/// </summary>
	void ColliderOnOff(bool tb) {
		AnimeParentObj.SetActive(tb);
		this.gameObject.GetComponent<CircleCollider2D> ().enabled = tb;
	}

	/// <summary>
	/// 各値初期化
	/// </summary>
	/// <param name="shuukai">周回数</param>
	public void InitTeki(int shuukai, int stageno, bool HpFlg=false) {
		if(BaseAtkKankaku <= 0f) {
			//リセット前に各スクリプトから変えられてた場合用
			BaseAtkKankaku = AtkKankaku;
		}

		// INIT keeps Update idle until BasePosEnd sets BATTLE.
		Teki_Status = EN_TEKI_STATUS.INIT;
		this.gameObject.transform.localPosition = Init_Pos;
		ColliderOnOff (false);
		// MovingObject stays off until the DIE_MOVE step in DieFunc.
		this.GetComponent<MovingObject>().enabled = false;

		RenzokuAtkCt = 0;
		RenzokuAtkNo = 0;

		// MaxHp is the parsed HP times the multiplier for this loop and stage; "100" with a
		// multiplier of 1.5 gives 150. Hp starts full.
		ulong maxHp = ulong.Parse (strSetHp);
		MaxHp = maxHp * (decimal)PlayerDataManagerScript.Instance.ExShuukaiStatusData.param [shuukai].TekiHpBai [stageno];
		Hp = MaxHp;

		// Restarting the appearance time also restarts the interval speed-up in GetAtkKankaku.
		ShutugenTime = 0f;

		//周回数に応じて攻撃間隔を再設定
		if(shuukai >= 2) {
			// A base of 3 seconds gives 1.5 on loop 2 and 1 on loop 3; loops 0 and 1 leave
			// AtkKankaku unchanged.
			AtkKankaku = BaseAtkKankaku / shuukai;
		}
		
		//敵の出現モーション
		iTween.MoveTo (this.gameObject, iTween.Hash (
						"x", Start_Pos.x,
						"y", Start_Pos.y,
						"z", Start_Pos.z,
						"time", 0.5f,
					"oncomplete", "StartPosEnd", 
					"easeType", iTween.EaseType.easeOutBack,
					"islocal", true));
		//最初のアニメーション
		AnimationPlay("anime_Idle", true);

		// Reactivates the object that DieFunc deactivated at the end of the previous life.
		this.gameObject.SetActive (true);

		// The death effect is parented to this enemy, so any leftover from a previous life is
		// removed here.
		if(DieEnshutuObj != null) {
			Destroy (DieEnshutuObj);
		}

		if (HpFlg && HpBarFlg) {
			// Each such call creates a new HUD under NGUI_Parent that follows this transform and
			// starts with a full bar.
			MonsterUIView = NGUITools.AddChild(NGUI_Parent, PreUIStatus).GetComponent<UnitHUD>();
			MonsterUIView.SetHpBarPosition(HpGageYPos);
			MonsterUIView.target = gameObject.transform;
			MonsterUIView.SetHpBar(1f);
			MonsterUIView.HpBarOnOff(true);
		}
	}

	/// <summary>
	/// 攻撃間隔返還
	/// </summary>
	/// <returns>The atk kankaku.</returns>
	float GetAtkKankaku() {
		// Shrinks the interval the longer the enemy has been in battle, down to 20%, then adds
		// ±20% jitter. Bosses start shrinking after 30 seconds at 1% per second, so bai is 80 at
		// 50 seconds and reaches the floor at 110. Others shrink 2% per second from the start, so
		// bai is 80 at 10 seconds and stays at 20 from 40 seconds on. Example: AtkKankaku 3 at bai
		// 80 gives 2.4, then a random value from 1.92 to 2.88.
		float base_atk = AtkKankaku;
		//敵のタイプによって時間計算
		if (TekiType == EN_TEKI_TYPE.BOSS || TekiType == EN_TEKI_TYPE.BIG_BOSS) {
			//ボス系は30秒以上はやく
			if(ShutugenTime >= 30f) {
				float bai = 100f-(ShutugenTime-30f);
				//下限値設定(20%は最低速度を上回る)
				if(bai < 20f) {
					bai = 20f;
				}

				base_atk *= bai/100;
			}
		} else {
			float bai = 100f-(ShutugenTime*2);
			//下限値設定(20%は最低速度を上回る)
			if(bai < 20f) {
				bai = 20f;
			}
			
			base_atk *= bai/100;
		}

		//範囲決めて返還
		float atk = Random.Range(base_atk*0.8f, base_atk*1.2f);
		return atk;
	}

	/// <summary>
	/// Second entry step: the enemy becomes hittable and slides linearly to Base_Pos, after which
	/// BasePosEnd runs.
	/// </summary>
	void StartPosEnd() {
		ColliderOnOff (true);
		Teki_Status = EN_TEKI_STATUS.BASE_MOVE;
		iTween.MoveTo (this.gameObject, iTween.Hash (
						"x", Base_Pos.x,
						"y", Base_Pos.y,
						"z", Base_Pos.z,
						"time", 0.5f,
						"oncomplete", "BasePosEnd", 
						"easeType", iTween.EaseType.linear,
						"islocal", true));
	}

	void BasePosEnd() {
		//停止中はスキップさせるように
		if (Teki_Status >= EN_TEKI_STATUS.DIE) {
			// A tween that finishes after death must not put the enemy back into BATTLE.
			return;
		}
		Teki_Status = EN_TEKI_STATUS.BATTLE;
		// ShutugenTime is still 0 here, so the first attack comes after half of 80% to 120% of
		// AtkKankaku: 1.2 to 1.8 seconds for 3 seconds.
		AtkCt = GetAtkKankaku () / 2f;

		// Only MOVE_Y1 moves during battle; other patterns stay at Base_Pos. The first leg goes to
		// Pos2 with easeInOutBack, then BattlePosMoveEnd alternates between the two points.
		if (TekiMovePatarn == EN_TEKI_MOVE.MOVE_Y1) {
			MoveUpFlg = false;
			iTween.MoveTo (this.gameObject, iTween.Hash (
				"x", Pos2.x,
				"y", Pos2.y,
				"time", MoveSpeed,
				"easeType", iTween.EaseType.easeInOutBack,
				"oncomplete", "BattlePosMoveEnd",
				"islocal", true));
		}
	}

	void BattlePosMoveEnd() {
		//停止中はスキップさせるように
		if (Teki_Status >= EN_TEKI_STATUS.DIE) {
			return;
		}
		if (RunGameManager.Instance.Status != EN_GAME_STATUS.RUN) {
			//再開時にまた動かすので
			return;
		}

		// MoveUpFlg records where the finished tween was heading. False means it just reached
		// Pos2, so the next leg goes to Pos1. Only x and y are tweened, so z stays where the entry
		// tweens left it.
		if (!MoveUpFlg) {
			iTween.MoveTo (this.gameObject, iTween.Hash (
				"x", Pos1.x,
				"y", Pos1.y,
				"time", MoveSpeed,
				"easeType", iTween.EaseType.linear,
				"oncomplete", "BattlePosMoveEnd",
				"islocal", true));
			MoveUpFlg = true;
		} else {
			iTween.MoveTo (this.gameObject, iTween.Hash (
				"x", Pos2.x,
				"y", Pos2.y,
				"time", MoveSpeed,
				"easeType", iTween.EaseType.linear,
				"oncomplete", "BattlePosMoveEnd",
				"islocal", true));
			MoveUpFlg = false;
		}
	}

	//攻撃あたり判定
	public void AtariTama(decimal damage) {
		//停止中はスキップさせるように
		if (Teki_Status >= EN_TEKI_STATUS.DIE) {
			return;
		}

		// Damage is subtracted in decimal and clamped at zero, so an overkill hit still lands
		// exactly on 0 and starts DieFunc once. DieFunc sets DIE before its first yield, so later
		// hits return early.
		Hp -= damage;
		if(Hp <= 0) {
			Hp = 0;
		}

		if (Hp == 0) {
			//ダメージが多すぎて死んだ場合次の処理へ
			StartCoroutine (DieFunc ());
		} else {
			//アニメーションの色を変える
			AnimationOnOff(true, 1f);
			StartCoroutine(DamageEnshutu());
			
			// The bar shows the remaining fraction: MaxHp 100 after 30 damage gives 0.7.
			if(HpBarFlg)
				MonsterUIView.SetHpBar((float)(Hp / MaxHp));
		}

	}

	/// <summary>
	/// Death sequence lasting about 1.7 seconds. At once the enemy stops attacking, loses its
	/// collider, stops its tweens, plays a sound and effect and starts anime_Die. After 0.2 seconds
	/// it becomes DIE_MOVE with MovingObject on, after 1 more second it becomes DESTROY, which
	/// WaveObjScript counts as gone, and after 0.5 more it is deactivated.
	/// </summary>
	IEnumerator DieFunc() {
		AtkFlg = false;

		ColliderOnOff (false);
		Teki_Status = EN_TEKI_STATUS.DIE;

		iTween.Stop (this.gameObject);

		//アニメーションを止める
		AnimationOnOff(true, 100f);

		if (TekiType == EN_TEKI_TYPE.ZAKO || TekiType == EN_TEKI_TYPE.TYUUBOSS) {
			SoundManager.Instance.PlaySE (EN_SE_SYSTEM.SE_DIE);
		} else {
			SoundManager.Instance.PlaySE (EN_SE_SYSTEM.SE_BOM);
		}
		if (HpBarFlg) {
			MonsterUIView.HpBarOnOff(false);
			NGUITools.Destroy(MonsterUIView.gameObject);
		}
	
		//宝箱取得
		RunGameManager.Instance.AddBossScore(TekiType);

		//死演出
		if (TekiType == EN_TEKI_TYPE.BOSS || TekiType == EN_TEKI_TYPE.BIG_BOSS) {
			DieEnshutuObj = Instantiate(RunGameManager.Instance.PreBossEndParticleObj, this.transform.position, Quaternion.identity) as GameObject;
		} else {
			DieEnshutuObj = Instantiate(RunGameManager.Instance.PreTekiEndParticleObj, this.transform.position, Quaternion.identity) as GameObject;
		}
		// As a child, the effect moves with the enemy once MovingObject runs; InitTeki destroys it
		// on the next reset.
		DieEnshutuObj.transform.parent = this.gameObject.transform;

		//死出アニメ
		AnimationPlay ("anime_Die", false);

		yield return new WaitForSeconds(0.2f);

		// 停止中もそのまま動くので、最後だけ有効にする
		Teki_Status = EN_TEKI_STATUS.DIE_MOVE;
		this.GetComponent<MovingObject>().enabled = true;

		yield return new WaitForSeconds(1f);
		Teki_Status = EN_TEKI_STATUS.DESTROY;
		
		
		yield return new WaitForSeconds(0.5f);
		this.gameObject.SetActive (false);
	}


	// アニメーションを赤くする
	IEnumerator DamageEnshutu() {
		// Tints the whole animation with Atari_Color for 0.1 seconds, then restores Moto_Color.
		AnimeColorBelnd.SetOverall(Library_SpriteStudio.KindColorOperation.MIX, ref Atari_Color);	// after set manually... [v1.10.0]

		yield return new WaitForSeconds(0.1f);

		AnimeColorBelnd.SetOverall(Library_SpriteStudio.KindColorOperation.NON, ref Moto_Color);	// after set manually... [v1.10.0]

	}

	void FunctionAtariKaraUketa(Script_SpriteStudio_Root InstanceRoot, decimal damage)
	{
		AtariTama (damage);
	}

	/// <summary>
	/// Idle plays looped, while attack and death play once. FunctionCallBackPlayEnd acts only on
	/// the attack's end because it checks AtkFlg.
	/// </summary>
	void AnimationPlay(string anime_name, bool loop) {
		int No = SSRoot.IndexGetAnimation(anime_name);
		if(loop) {
			SSRoot.AnimationPlay(No, 0, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
		} else {
			SSRoot.AnimationPlay(No, 1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
		}
	}

	/// <summary>
	/// 攻撃パターンのランダム返還
	/// </summary>
	int ReqKougekiNo() {
		// Picks an index into Atk_Patarn. With exactly three patterns and ShuukaiNum 0, only
		// indexes 0 and 1 remain. If the attack point lies outside y -1 to 1, ATK_PLAYER indexes
		// are dropped too. One or fewer patterns, or none left after filtering, give 0.
		if (RenzokuAtkCt != 0) {
			//攻撃の連続実行中はorder noは上書き
			return RenzokuAtkNo;
		}

		int num = Atk_Patarn.Length;
		bool lineframe_flg = false;

		//上下真ん中なら、playerが狙う攻撃もあり
		int[] atk_no = new int[num];
		int cnt = 0;
		//周回では5WAYは消す
		if(RunGameManager.Instance.ShuukaiNum == 0 && num == 3) {
			num = num - 1;
		}


		if(num <= 1) {
			return 0;
		}

		// The aimed attack is allowed only when the attack point's world y lies between -1 and 1.
		if (AtkPointObj.transform.position.y >= -1 && AtkPointObj.transform.position.y <= 1) {
			lineframe_flg = true;
		}

		for(int i=0; i<num; i++) {
			if(!lineframe_flg) {
				if(Atk_Patarn[i] != EN_TEKI_ATK_PATARN.ATK_PLAYER) {
					atk_no[cnt] = i;
					cnt++;
				}
			} else {
				atk_no[cnt] = i;
				cnt++;
			}
		}

		if (cnt > 0) {
			// The filtered list holds indexes of Atk_Patarn, and the draw picks one of them.
			num = atk_no[Random.Range (0, cnt)];
		}
		else {
			return 0;
		}

		return num;
	}


	#region TAMA

	/// <summary>
	/// 玉生成(外部)
	/// </summary>
	void TamaCreate() {
		//攻撃パターンのランダム設定
		int atkno = ReqKougekiNo ();

		// Maps the chosen pattern to a spawn routine; while a player character exists, a pattern
		// matched by no branch spawns nothing.
		if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_YUKA) {
			//即時利用なし、持ってるだけ
			CretateYuka (atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_BLOCK_OTOSI) {
			CreateObject (atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_FOG) {
			CreateObject (atkno, false);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_RIGHT_TO_LEFT_5BALL_VIEWON) {
			CreateRightLeft5Tama (atkno, true);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_RIGHT_TO_LEFT_5BALL) {
			CreateRightLeft5Tama (atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_RANDOM_1TAMA) {
			CreateRandom1Tama (atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_RANDOM_2TAMA) {
			CreateRandom2Tama (atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_GIZAGIZA_1TAMA) {
			CreateGizaGiza1Tama (atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_FIX_1TAMA) {
			CreateFix1Tama (atkno, true);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_CENTER_FIX_1TAMA) {
			CreateFix1Tama (atkno, false);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_LINE_3REN) {
			// The first shot of a burst sets the count to 3 and stores the index. Each shot, the
			// first included, takes one off, so three shots fire in all.
			if (RenzokuAtkCt == 0) {
				RenzokuAtkCt = 3;
				RenzokuAtkNo = atkno;
				CreateLine (atkno);
				RenzokuAtkCt--;
			} else {
				CreateLine (atkno);
				RenzokuAtkCt--;
			}
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_LINE_3WAY) {
			CreateLine3Way(atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_LINE_4WAY) {
			CreateLine4Way(atkno);
		}else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_LINE || RunGameManager.Instance.CurrentPlayableCharacters == null || RunGameManager.Instance.CurrentPlayableCharacters.Count == 0) {
			CreateLine (atkno);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_LINE_VIEWON) {
			CreateLine (atkno, true);
		} else if (Atk_Patarn [atkno] == EN_TEKI_ATK_PATARN.ATK_PLAYER) {
			CretatePlayerTama (atkno);
		}
	}

	//床生成(即時利用なし)
	void CretateYuka(int atkno) {
		GameObject createObj;
		createObj = Instantiate(AtkObj[atkno]);
		createObj.transform.position = AtkPointObj.transform.position;
		createObj.transform.localRotation = Quaternion.identity;
		TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();
		// With the collider flag false, the floor moves left, but OnTriggerEnter2D ignores both
		// the player and the screen-edge tag.
		tamaSc.SetTamaData (Vector3.left, AtkSpeed [atkno], false);
	}

	//ブロック等単純生成
	void CreateObject(int atkno, bool pos_atk_flg = true) {
		GameObject createObj;
		createObj = Instantiate(AtkObj[atkno]);
		// Without pos_atk_flg, the object is placed at the world origin; no TekiTamaScript setup
		// is done here.
		if (pos_atk_flg) {
			createObj.transform.position = AtkPointObj.transform.position;
		} else {
			createObj.transform.position = Vector3.zero;
		}
		createObj.transform.localRotation = Quaternion.identity;
	}

	//5way生成
	void CreateRightLeft5Tama(int atkno, bool view_on=false) {
		//ずらして設置
		Vector3[] pos = new Vector3[]{
			new Vector3(8f, 2f, 0f),
			new Vector3(12f, 1f, 0f),
			new Vector3(16f, 0f, 0f),
			new Vector3(14f, -1f, 0f),
			new Vector3(10f, -2f, 0f),};
		
		// The five balls start at x 8 to 16 and share one speed and direction, so they pass any x
		// in a staggered order: x 8, 10, 12, 14, then 16.
		GameObject createObj;
		TekiTamaScript tamaSc;
		//生成
		for (int i = 0; i < 5; i++)
		{
			createObj = Instantiate(AtkObj[atkno]);
			//非表示の事知らないと思うので普通に表示される
			//混乱してしまうのでタイミング系のみ
			//この玉を画面に表示する設定
			if(view_on) {
				// Parenting first and setting the world position afterwards keeps each ball at its
				// listed point.
				createObj.transform.parent = AnimeViewObj.transform;
			}
			
			createObj.transform.position = pos[i];
			createObj.transform.localRotation = Quaternion.identity;
			tamaSc = createObj.GetComponent<TekiTamaScript>();
			//ゲームスタート後は飛んでもらう
			tamaSc.SetTamaData(Vector3.left, AtkSpeed[atkno], true);
		}
	}

	//ギザギザ飛んでくる玉
	void CreateGizaGiza1Tama(int atkno) {
		GameObject createObj;
		createObj = Instantiate(AtkObj[atkno]);
		createObj.transform.position = AtkPointObj.transform.position;
		createObj.transform.localRotation = Quaternion.identity;
		TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();
		//ギザギザ設定なので、上下はタマ内で行う
		tamaSc.SetTamaData (Vector3.left, 1f, true, true);
	}

	//直線飛んでくる玉
	void CreateLine(int atkno, bool view_on=false) {
		GameObject createObj;
		createObj = Instantiate(AtkObj[atkno]);
		//非表示の事知らないと思うので普通に表示される
		//混乱してしまうのでタイミング系のみ
		//この玉を画面に表示する設定
		if(view_on) {
			createObj.transform.parent = AnimeViewObj.transform;
		}
		createObj.transform.position = AtkPointObj.transform.position;
		createObj.transform.localRotation = Quaternion.identity;
		TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();
		//ゲームスタート後は飛んでもらう
		tamaSc.SetTamaData (Vector3.left, AtkSpeed[atkno], true);
	}

	//完全ランダムに飛ぶ玉
	void CreateRandom1Tama(int atkno) {
		GameObject createObj;
		createObj = Instantiate(AtkObj[atkno]);
		createObj.transform.position = AtkPointObj.transform.position;
		createObj.transform.localRotation = Quaternion.identity;
		TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();

		// X is always leftward and the vector is not normalized, so the speed varies: (-1, 1)
		// moves at about 1.41 × AtkSpeed, (-0.05, 0) at only 0.05 × AtkSpeed.
		float rndVecX = Random.Range (-1f, -0.05f);
		float rndVecY = Random.Range (-1f, 1f);

		tamaSc.SetTamaData (new Vector3(rndVecX, rndVecY, 0f), AtkSpeed[atkno], true);
	}
	//完全ランダムに飛ぶ玉2つ
	void CreateRandom2Tama(int atkno) {
		// Two independent draws, so the balls usually take different paths.
		CreateRandom1Tama (atkno);
		CreateRandom1Tama (atkno);
	}

	//動かない玉(たまねぎとか)
	void CreateFix1Tama(int atkno, bool atkpos_flg) {
		GameObject createObj;
		createObj = Instantiate(AtkObj[atkno]);
		//出現位置指定
		if (atkpos_flg) {
			createObj.transform.position = AtkPointObj.transform.position;
		} else {
			// Keeps the attack point's x and z but uses a random height from -1.5 to 0.5.
			Vector3 pos = AtkPointObj.transform.position;
			//センターから
			//高さはランダムだけど
			pos.y = Random.Range(-1.5f, 0.5f);
			createObj.transform.position = pos;
		}
		createObj.transform.localRotation = Quaternion.identity;
		TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();
		//動かないなら、0yベクトルですべて行う
		tamaSc.SetTamaData (Vector3.zero, 0f, true);
	}

	void CretatePlayerTama(int atkno) {
		GameObject createObj;
		createObj = Instantiate(AtkObj[atkno]);
		createObj.transform.position = AtkPointObj.transform.position;
		createObj.transform.localRotation = Quaternion.identity;
		TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();

		// Aims at the first player character's position raised by 0.4. Normalizing makes the ball
		// fly at AtkSpeed whatever the distance.
		Vector3 playerV3 = RunGameManager.Instance.CurrentPlayableCharacters [0].transform.position;
		//少し玉を上げて判定に当たるように
		playerV3.y = playerV3.y + 0.4f;
		Vector3 direction = (playerV3 - AtkPointObj.transform.position).normalized;
		tamaSc.SetTamaData (direction, AtkSpeed [atkno], true);
		
	}

	//3WAY生成
	void CreateLine3Way(int atkno) {

		// Each direction is a unit vector (-cos θ, sin θ) for 50° or 0°, paired with a z rotation
		// so the sprite faces along its path. The -50° rotation goes with the upward direction.
		GameObject createObj;
		//ずらす
		Vector3[] direction_arr = new Vector3[]{
			new Vector3(-0.64278f, 0.766f, 0f),
			new Vector3(-1f, 0f, 0f),
			new Vector3(-0.64278f, -0.766f, 0f)
		};
		//玉を斜めに飛ばす為に回転系を設定
		float[] angle_array = new float[]{
			-50f,
			0f,
			50f
		};

		//生成
		for (int i = 0; i < 3; i++)
		{
			createObj = Instantiate(AtkObj[atkno]);
			createObj.transform.position = AtkPointObj.transform.position;
			createObj.transform.localRotation = Quaternion.Euler(0f,0f,angle_array[i]);
			TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();
			//ゲームスタート後は飛んでもらう
			tamaSc.SetTamaData (direction_arr[i], AtkSpeed [atkno], true);
		}
	}

	//4WAY生成
	void CreateLine4Way(int atkno) {
		// Same scheme as the 3-way at 80° and 27°: cos 80° ≈ 0.1736, sin 80° ≈ 0.9848, cos 27° ≈
		// 0.891 and sin 27° ≈ 0.454.
		GameObject createObj;
		//ずらす
		Vector3[] direction_arr = new Vector3[]{
			new Vector3(-0.1736f, 0.9848f, 0f),
			new Vector3(-0.891f, 0.454f, 0f),
			new Vector3(-0.891f, -0.454f, 0f),
			new Vector3(-0.1736f, -0.9848f, 0f)
		};
		//玉を斜めに飛ばす為に回転系を設定
		float[] angle_array = new float[]{
			-80f,
			-27f,
			27f,
			80f
		};
		//生成
		for (int i = 0; i < 4; i++)
		{
			createObj = Instantiate(AtkObj[atkno]);
			createObj.transform.position = AtkPointObj.transform.position;
			createObj.transform.localRotation = Quaternion.Euler(0f,0f,angle_array[i]);
			TekiTamaScript tamaSc = createObj.GetComponent<TekiTamaScript> ();
			//ゲームスタート後は飛んでもらう
			tamaSc.SetTamaData (direction_arr[i], AtkSpeed [atkno], true);
		}
	}
	#endregion
}
