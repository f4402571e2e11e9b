// Stand-in for Unity's 2D physics: layers (from the project's tag manager table), box and circle
// colliders in world space, trigger contacts, ray and line casts, and bodies that fall under gravity
// and come to rest on solid colliders. Rotation is not taken into account.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		static string[] layers;

		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

		/// <summary>The layer's index: its line in ProjectSettings/TagManager.txt beside the program; -1 when absent.</summary>
		public static int NameToLayer(string layerName)
		{
			if (layers == null) layers = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.txt"));
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public abstract Bounds bounds { get; }
		internal Vector2 Center { get { return transform.TransformPoint(offset); } }
		/// <summary>Distance from a point to the shape, 0 inside.</summary>
		internal abstract float DistanceTo(Vector2 p);
		/// <summary>Where along a ray (unit direction) it first meets the shape, 0 when it starts inside; -1 for no hit.</summary>
		internal abstract float Cast(Vector2 o, Vector2 d);
		internal bool Live { get { return !destroyed && enabled && gameObject.IsLive && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(Center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}

		internal override float DistanceTo(Vector2 p)
		{
			Bounds b = bounds;
			float dx = Math.Max(0, Math.Max(b.min.x - p.x, p.x - b.max.x));
			float dy = Math.Max(0, Math.Max(b.min.y - p.y, p.y - b.max.y));
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		internal override float Cast(Vector2 o, Vector2 d)
		{
			Bounds b = bounds;
			float t0 = 0, t1 = float.PositiveInfinity;
			if (!Slab(o.x, d.x, b.min.x, b.max.x, ref t0, ref t1) || !Slab(o.y, d.y, b.min.y, b.max.y, ref t0, ref t1)) return -1;
			return t0;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(Center, new Vector3(2 * r, 2 * r, 0)); } }

		internal override float DistanceTo(Vector2 p) { return Math.Max(0, (p - Center).magnitude - WorldRadius); }

		internal override float Cast(Vector2 o, Vector2 d)
		{
			Vector2 m = o - Center;
			float r = WorldRadius, c = Vector2.Dot(m, m) - r * r;
			if (c <= 0) return 0;
			float b = Vector2.Dot(m, d), disc = b * b - c;
			if (b > 0 || disc < 0) return -1;
			return -b - (float)Math.Sqrt(disc);
		}
	}

	/// <summary>A body under gravity (-9.81 × gravityScale) that stops on top of a solid collider under it.</summary>
	public sealed class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public Vector2 velocity;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		const float Gravity = -9.81f;
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders()
		{
			var list = new List<Collider2D>();
			foreach (Behaviour b in Engine.behaviours) if (b is Collider2D c && c.Live) list.Add(c);
			return list;
		}

		/// <summary>One step: bodies fall and land, then OnTriggerEnter2D for each pair that starts to overlap.</summary>
		internal static void Step(float dt)
		{
			List<Collider2D> all = Colliders();
			foreach (GameObject go in Engine.LiveObjects())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && go.activeInHierarchy) Fall(body, all, dt);
			}

			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					// Unity raises trigger events for a pair only when at least one of the two has
					// a Rigidbody2D. This stub checks for no body, so two colliders without
					// bodies, one of them a trigger, still make a contact.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
				}
			foreach (var pair in now)
			{
				if (contacts.Contains(pair) || !pair.Item1.Live || !pair.Item2.Live) continue;
				// Only the enter message is sent. Unity also sends OnTriggerStay2D while the pair
				// overlaps and OnTriggerExit2D when it parts, which this stub never does.
				Engine.SendMessage(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
				Engine.SendMessage(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
			}
			contacts.Clear();
			contacts.UnionWith(now);
		}

		/// <summary>
		/// Unlike Unity's solver, a body here is stopped only when it falls onto the top face of a
		/// solid collider. Sideways and upward moves pass through colliders, and nothing bounces or
		/// slides.
		/// </summary>
		static void Fall(Rigidbody2D body, List<Collider2D> all, float dt)
		{
			body.velocity.y += Gravity * body.gravityScale * dt;
			Vector2 move = body.velocity * dt;
			Collider2D own = all.Find(c => c.gameObject == body.gameObject && !c.isTrigger);
			if (move.y < 0 && own != null)
			{
				Bounds ob = own.bounds;
				float bottom = ob.min.y;
				foreach (Collider2D c in all)
				{
					if (c.isTrigger || c.transform.IsChildOf(body.transform)) continue;
					Bounds cb = c.bounds;
					if (ob.min.x >= cb.max.x || ob.max.x <= cb.min.x || bottom < cb.max.y - 0.01f || bottom + move.y > cb.max.y) continue;
					move.y = cb.max.y - bottom;
					body.velocity.y = 0;
				}
			}
			body.transform.position += (Vector3)move;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca) return b.DistanceTo(ca.Center) < ca.WorldRadius;
			if (b is CircleCollider2D cb) return a.DistanceTo(cb.Center) < cb.WorldRadius;
			Bounds x = a.bounds, y = b.bounds;
			return x.min.x < y.max.x && y.min.x < x.max.x && x.min.y < y.max.y && y.min.y < x.max.y;
		}

		/// <summary>The nearest collider on the mask's layers that the ray meets within distance.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			var hit = new RaycastHit2D { distance = float.PositiveInfinity };
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Cast(origin, d);
				if (t < 0 || t > distance || t >= hit.distance) continue;
				hit = new RaycastHit2D { collider = c, distance = t, point = origin + d * t };
			}
			return hit.collider != null ? hit : default(RaycastHit2D);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}
	}
}
