// Stand-in for the Unity engine's physics (UnityEngine.Collider, SphereCollider, BoxCollider, CapsuleCollider,
// Rigidbody, Physics, RaycastHit), top-down: the world is the XZ plane. Colliders are footprints in XZ; rays
// go straight down; triggers fire when footprints start to overlap. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// the footprint: a point, segment or quad in XZ, grown by a radius
		internal virtual Vector2[] Outline(out float radius) { radius = 0; return new[] { Flat(transform.position) }; }
		internal virtual float Top { get { return transform.position.y; } }
		internal Vector2 Flat(Vector3 v) { return new Vector2(v.x, v.z); }
		internal Vector2 WorldPoint(Vector3 local)
		{
			return Flat(transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, local));
		}
		internal bool Live { get { return !destroyed && enabled && gameObject.inScene && gameObject.activeInHierarchy; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		float Scaled { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override Vector2[] Outline(out float r) { r = Scaled; return new[] { Flat(transform.position) }; }
		internal override float Top { get { return transform.position.y + Scaled; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector2[] Outline(out float r)
		{
			r = 0;
			float x = size.x / 2, z = size.z / 2;
			return new[] { WorldPoint(new Vector3(-x, 0, -z)), WorldPoint(new Vector3(x, 0, -z)),
				WorldPoint(new Vector3(x, 0, z)), WorldPoint(new Vector3(-x, 0, z)) };
		}
		internal override float Top { get { return transform.position.y + size.y / 2 * Math.Abs(transform.lossyScale.y); } }
	}

	// along one local axis: 0 X, 1 Y (Unity's default, seen from above a circle), 2 Z
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		internal override Vector2[] Outline(out float r)
		{
			Vector3 s = transform.lossyScale;
			float[] scale = { Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z) };
			r = radius * Math.Max(scale[(direction + 1) % 3], scale[(direction + 2) % 3]);
			if (direction == 1) return new[] { Flat(transform.position) };
			float half = Math.Max(0, height * scale[direction] / 2 - r) / Math.Max(scale[direction], 1e-6f);
			Vector3 axis = direction == 0 ? Vector3.right : Vector3.forward;
			return new[] { WorldPoint(axis * -half), WorldPoint(axis * half) };
		}
		internal override float Top
		{
			get { return transform.position.y + (direction == 1 ? height / 2 : radius) * Math.Abs(transform.lossyScale.y); }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool isKinematic;

		/// <summary>
		/// No gravity is applied here, unlike Unity, which adds it each step to a rigidbody whose
		/// useGravity is on, as it is by default; velocity changes only through drag.
		/// </summary>
		internal void Integrate(float dt)
		{
			transform.position += velocity * dt;
			velocity = velocity * Math.Max(0, 1 - drag * dt);
		}
	}

	public struct RaycastHit
	{
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			return Player.SceneObjects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();
		}

		// only straight down: hits each collider in the mask whose footprint holds the point
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			Vector2 p = new Vector2(origin.x, origin.z);
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float r;
				Vector2[] shape = c.Outline(out r);
				if (Distance(new[] { p }, shape) > r) continue;
				// The distance runs from the origin down to the collider's Top and is the same for
				// every point of the footprint, whereas Unity reports the distance to where the
				// ray meets the surface.
				float d = origin.y - c.Top;
				if (d >= 0 && d <= distance) hits.Add(new RaycastHit { distance = d, collider = c });
			}
			return hits.ToArray();
		}

		// one fixed step: rigidbodies move, then every new overlap of a trigger pair with a rigidbody on one side
		// sends OnTriggerEnter to both objects
		internal static void Step(float dt)
		{
			// Colliders are never pushed apart, and no OnCollisionEnter, OnTriggerStay or
			// OnTriggerExit is sent, unlike Unity; OnTriggerEnter is the only physics message this
			// stub sends.
			foreach (Rigidbody body in Player.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				if (!body.isKinematic) body.Integrate(dt);

			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || (Body(a) == null && Body(b) == null) || Body(a) == Body(b) && Body(a) != null) continue;
					if (!Overlap(a, b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var pair in entered)
			{
				Notify(pair.Item1, pair.Item2);
				Notify(pair.Item2, pair.Item1);
			}
		}
		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
				if (r != null) return r;
			}
			return null;
		}
		static void Notify(Collider to, Collider other)
		{
			if (!to.Live || !other.Live) return;
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) Player.Send(b, "OnTriggerEnter", other);
		}

		static bool Overlap(Collider a, Collider b)
		{
			float ra, rb;
			Vector2[] sa = a.Outline(out ra), sb = b.Outline(out rb);
			return Distance(sa, sb) < ra + rb;
		}

		// distance between two convex outlines (point, segment or polygon); 0 when they intersect
		static float Distance(Vector2[] a, Vector2[] b)
		{
			if (Inside(a[0], b) || Inside(b[0], a)) return 0;
			float best = float.MaxValue;
			for (int i = 0; i < a.Length; i++)
				for (int j = 0; j < b.Length; j++)
				{
					Vector2 a1 = a[i], a2 = a[(i + 1) % a.Length], b1 = b[j], b2 = b[(j + 1) % b.Length];
					if (Cross(a1, a2, b1) * Cross(a1, a2, b2) < 0 && Cross(b1, b2, a1) * Cross(b1, b2, a2) < 0) return 0;
					best = Math.Min(best, Math.Min(Math.Min(ToSegment(a1, b1, b2), ToSegment(a2, b1, b2)), Math.Min(ToSegment(b1, a1, a2), ToSegment(b2, a1, a2))));
				}
			return best;
		}
		static float Cross(Vector2 o, Vector2 a, Vector2 b) { return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x); }
		static bool Inside(Vector2 p, Vector2[] poly)
		{
			if (poly.Length < 3) return false;
			bool pos = false, neg = false;
			for (int i = 0; i < poly.Length; i++)
			{
				float c = Cross(poly[i], poly[(i + 1) % poly.Length], p);
				pos |= c > 0; neg |= c < 0;
			}
			return !(pos && neg);
		}
		static float ToSegment(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 ab = b - a;
			float len = ab.x * ab.x + ab.y * ab.y;
			float t = len == 0 ? 0 : Mathf.Clamp01(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / len);
			return Vector2.Distance(p, a + ab * t);
		}
	}
}
