using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// The bounds of the object: its renderer's, else its collider's.
	/// </summary>
	public class ObjectBounds : MonoBehaviour
	{
		public virtual Bounds GetBounds()
		{
			throw new System.NotImplementedException("2D physics stand-in and the runner engine's helpers");
		}
	}
}
