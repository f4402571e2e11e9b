using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Keeps copies of the ground pattern prefabs and lays them ahead of the scrolling ground.
	/// </summary>
	public class MultipleObjectPooler : MonoBehaviour
	{
		[HideInInspector]
		public bool GroundDataOKFlg;

		public void SetAllPoolObjectActive(bool tb) { throw new System.NotImplementedException("The run: MainScene"); }
		public void AllPoolObject_NotActive() { throw new System.NotImplementedException("The run: MainScene"); }
		public void AllPoolObject_MoveStop() { throw new System.NotImplementedException("The run: MainScene"); }
	}
}
