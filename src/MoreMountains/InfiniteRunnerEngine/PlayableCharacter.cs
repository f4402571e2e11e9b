using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// The player character: runs in place, jumps, picks things up and shoots.
	/// </summary>
	public class PlayableCharacter : MonoBehaviour
	{
		[HideInInspector]
		public bool Muteki_Flg;
		[HideInInspector]
		public float MutekiTime;

		public void SetInitialPosition(Vector3 pos) { throw new System.NotImplementedException("The run: MainScene"); }
		public void SetPlayerData(int jump_ct, decimal gun_damage, float gun_kankaku, float gun_time, bool first_flg) { throw new System.NotImplementedException("The run: MainScene"); }
		public void MainActionStart() { throw new System.NotImplementedException("The run: MainScene"); }
		public void MainActionEnd() { throw new System.NotImplementedException("The run: MainScene"); }
		public void Die() { throw new System.NotImplementedException("The run: MainScene"); }
		public void ResetJumpNum() { throw new System.NotImplementedException("The run: MainScene"); }
		public void SetMutekiFlg(bool tb) { throw new System.NotImplementedException("The run: MainScene"); }
		public bool GetMutekiFlg() { throw new System.NotImplementedException("The run: MainScene"); }
		public void SetDieFlg(bool tb) { throw new System.NotImplementedException("The run: MainScene"); }
		public void SetGunFlg(bool tb) { throw new System.NotImplementedException("The run: MainScene"); }
		public bool CheckHitTeki(ref GameObject go, ref Vector2 point) { throw new System.NotImplementedException("The run: MainScene"); }
		public void CreatePlayerTama(GameObject go, Vector2 point) { throw new System.NotImplementedException("The run: MainScene"); }
	}
}
