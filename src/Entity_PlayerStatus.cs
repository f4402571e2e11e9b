// The project's player status table, a ScriptableObject asset.
// Resources.Load<Entity_PlayerStatus>("PlayerStatus") fills it from Resources/PlayerStatus.json.
// One row per level: param[lv] holds each stat's value at level lv and the cost of buying the next
// level; a cost of -1 means lv is that stat's last level.
using UnityEngine;
using System.Collections.Generic;

public class Entity_PlayerStatus : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public ulong GunDamage;			//銃のダメージ
		public ulong GunDamageKeisuu;	//ダメージに掛ける係数
		public long GunDamagePoint;		//次のレベルのポイント (-1:最大)
		public float GunKankaku;		//連射間隔 (秒)
		public long GunKankakuPoint;
		public float GunTime;			//銃の効果時間 (秒)
		public long GunTimePoint;
		public int JumpNum;				//ジャンプ回数
		public long JumpNumPoint;
		public int HpNum;				//HP
		public long HpNumPoint;
		public long LuckPoint;			//運 (レベルはセーブデータが持つ)
	}
}
