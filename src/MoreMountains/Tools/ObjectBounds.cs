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
			if (GetComponent<Renderer>() != null)
			{
				return GetComponent<Renderer>().bounds;
			}
			if (GetComponent<Collider2D>() != null)
			{
				return GetComponent<Collider2D>().bounds;
			}
			return new Bounds(Vector3.zero, Vector3.zero);
		}
	}
}
