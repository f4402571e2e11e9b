// Stand-in for Unity's 2D physics.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { throw new NotImplementedException("2D physics stand-in and the runner engine's helpers"); }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		internal static void Step(float dt) { }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { throw new NotImplementedException("2D physics stand-in and the runner engine's helpers"); }
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) { throw new NotImplementedException("2D physics stand-in and the runner engine's helpers"); }
	}
}
