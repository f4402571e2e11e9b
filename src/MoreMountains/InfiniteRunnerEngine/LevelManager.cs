using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// The level's speed, read by the moving objects and backgrounds.
	/// </summary>
	public class LevelManager : MonoBehaviour
	{
		public static LevelManager Instance { get; protected set; }
		public float Speed;

		/// The level's manager is the one in the scene
		protected virtual void Awake()
		{
			Instance = this;
		}
	}
}
