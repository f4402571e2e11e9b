// The project's lap (周回) table, a ScriptableObject asset.
// Resources.Load<Entity_StageShuukai>("StageShuukai") fills it from Resources/StageShuukai.json.
// One row per lap; each array has one entry per stage of the lap (9).
using UnityEngine;
using System.Collections.Generic;

public class Entity_StageShuukai : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public ulong[] RunScoreBai;		//走行スコアの倍率
		public ulong[] TekiScoreBai;	//ボススコアの倍率
		public float[] TekiHpBai;		//敵HPの倍率
	}
}
