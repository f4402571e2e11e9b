using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Debug helpers.
	/// </summary>
	public static class MMDebug
	{
		/// Casts a ray; the draw arguments draw nothing, there is no renderer
		public static RaycastHit2D RayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
		{
			return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
		}
	}
}
