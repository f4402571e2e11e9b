// The game's enums and the run's player data.

//ゲームの状態
public enum EN_GAME_STATUS {
	INIT,
	BEFORE_RUN,
	GROUND_OK,
	RUN,
	PAUSE,
	STAGE_CHANGE_INIT,
	STAGE_CHANGE,
	GAMEOVER,
}

//画面
public enum EN_GAMEN {
	TITLE_GAMEN,
}

//BGM (SoundManager.BGMの並び)
public enum EN_BGM_KIND {
	BGM_OPENING,
	BGM_MAIN,
}

//効果音 (SoundManager.SE_Systemの並び)
public enum EN_SE_SYSTEM {
	SE_PIKO_OK,
	SE_COIN,
	SE_POWERUP,
	SE_GUN,
	SE_DIE,
	SE_BOM,
	SE_WARRNING,
}

//ストアの行 (固定の並び)
public enum EN_POWERUP_KIND {
	/// <summary>
	/// The store reads its rows by these fixed values, so the numbers must not move.
	/// </summary>
	GUN_DAMAGE = 0,
	GUN_INTERVAL = 1,
	GUN_TIME = 2,
	JUMP = 3,
	HP = 4,
	LUCK = 5,
}

//リーダーボード (iPhoneLeaderboardIDsの並び)
public enum EN_LEADERBOARD_TYPE {
	DEFAULT,
	RETRY_CT,
}

//アチーブメント (iPhoneAchieveIDsの並び)
public enum EN_ACHIEVE_TYPE {
}

//リザルトの感情アイコン (KanjyouIconNameの並び)
public enum EN_KANJYOU_ICON {
	HISCORE,
	BADSCORE,
	KYOUKA,
	PRESENT,
}

//リザルトチュートリアルのタップ種別
public enum EN_RESULT_TUTORIAL_KIND {
	TAP_NEXT,
	TAP_KYOUKA,
	TAP_100P,
	TAP_GUNDAMAGE_UP,
	TAP_KYOUKA_MODORU,
}

//地面の種類 0:ground,1:ground2
public enum EN_GROUND_KIND {
	/// <summary>
	/// MainScene uses the "ground" sprite for GROUND and "ground2" for any other kind.
	/// </summary>
	GROUND,
	GROUND2,
}

//アイテムの種類
public enum EN_ITEM_KIND {
	GUN,
	COIN_BRONZE,
	COIN_SILVER,
	COIN_GOLD,
	HEART,
}

//コインの種類
public enum EN_COIN_KIND {
	/// <summary>
	/// Lowercased, these names give the coin prefabs' names.
	/// </summary>
	BRONZE,
	SILVER,
	GOLD,
}

//敵の種類
public enum EN_TEKI_KIND {
	NORMAL,
	SINIGAMI,
}

//敵の動き
public enum EN_TEKI_MOVE {
	MOVE_NONE,
	MOVE_Y1,
}

//敵のタイプ
public enum EN_TEKI_TYPE {
	/// <summary>
	/// MainScene counts BOSS and every kind after it as a big enemy, so the order matters.
	/// </summary>
	ZAKO,
	TYUUBOSS,
	BOSS,
	BIG_BOSS,
}

//敵のステータス (順番で比較する)
public enum EN_TEKI_STATUS {
	INIT,
	BASE_MOVE,
	BATTLE,
	DIE,
	DIE_MOVE,
	DESTROY,
}

//敵の攻撃パターン
public enum EN_TEKI_ATK_PATARN {
	/// <summary>
	/// AtkPrefabs gives any pattern without its own prefab the plain shot.
	/// </summary>
	ATK_LINE,
	ATK_LINE_VIEWON,
	ATK_LINE_3REN,
	ATK_LINE_3WAY,
	ATK_LINE_4WAY,
	ATK_PLAYER,
	ATK_RANDOM_1TAMA,
	ATK_RANDOM_2TAMA,
	ATK_GIZAGIZA_1TAMA,
	ATK_FIX_1TAMA,
	ATK_CENTER_FIX_1TAMA,
	ATK_RIGHT_TO_LEFT_5BALL,
	ATK_RIGHT_TO_LEFT_5BALL_VIEWON,
	ATK_YUKA,
	ATK_BLOCK_OTOSI,
	ATK_FOG,
}

/// <summary>
/// 今回のプレイのプレイヤーデータ
/// </summary>
[System.Serializable]
public struct ST_PlayerData {
	public int HpCt;			//HP
	public int JumpCt;			//ジャンプ回数
	public decimal GunDamage;	//銃のダメージ
	public float GunKankaku;	//銃の連射間隔
	public float GunTime;		//銃の効果時間
	public int LuckLv;			//運
	public bool GunFlg;			//銃を持っているか
	public float GunNextCt;		//次の発射までの時間
	public float UseGunTime;	//銃の残り時間
}
