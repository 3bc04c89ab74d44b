// Stand-in for Unity's 2D physics: not Unity, only what the game's scripts call. Colliders are
// axis-aligned shapes scaled by their object's scale; bodies move each fixed step with no gravity,
// bounce off non-trigger colliders and send the enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal bool live => enabled && gameObject.activeInHierarchy;
		internal Vector2 scale => new Vector2 (Math.Abs (transform.localScale.x), Math.Abs (transform.localScale.y));

		/// <summary>The nearest point of the shape to p (p itself when inside).</summary>
		internal abstract Vector2 Closest (Vector2 p);
		internal bool Contains (Vector2 p) => Dist (Closest (p), p) < 1e-6f;
		internal virtual float Radius => 0;
		internal virtual Vector2 Center => transform.position;

		internal static float Dist (Vector2 a, Vector2 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

		internal bool Overlaps (Collider2D other)
		{
			if (Radius > 0) return other.TouchesCircle (Center, Radius);
			if (other.Radius > 0) return TouchesCircle (other.Center, other.Radius);
			Vector2 a = other.Closest (Center), b = Closest (a);
			return Dist (a, b) < 1e-6f;
		}

		internal bool TouchesCircle (Vector2 center, float radius) => Dist (Closest (center), center) < radius - 1e-5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2 (1, 1);

		internal override Vector2 Center => new Vector2 (transform.position.x + offset.x * scale.x, transform.position.y + offset.y * scale.y);

		internal override Vector2 Closest (Vector2 p)
		{
			Vector2 c = Center;
			float hx = size.x * scale.x / 2, hy = size.y * scale.y / 2;
			return new Vector2 (Mathf.Clamp (p.x, c.x - hx, c.x + hx), Mathf.Clamp (p.y, c.y - hy, c.y + hy));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float Radius => radius * Math.Max (scale.x, scale.y);

		internal override Vector2 Closest (Vector2 p)
		{
			Vector2 c = Center;
			float d = Dist (p, c);
			return d <= Radius ? p : new Vector2 (c.x + (p.x - c.x) * Radius / d, c.y + (p.y - c.y) * Radius / d);
		}
	}

	/// <summary>Points in local units; the shape is met by its bounding box.</summary>
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		Vector2 World (Vector2 p) => new Vector2 (transform.position.x + p.x * scale.x, transform.position.y + p.y * scale.y);

		internal override Vector2 Closest (Vector2 p)
		{
			Vector2[] w = points.Select (World).ToArray ();
			if (w.Length == 0) return Center;
			return new Vector2 (Mathf.Clamp (p.x, w.Min (v => v.x), w.Max (v => v.x)), Mathf.Clamp (p.y, w.Min (v => v.y), w.Max (v => v.y)));
		}
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Velocity is an internal field here, so scripts cannot read or set it; in Unity,
		/// Rigidbody2D.velocity is a public property.
		/// </summary>
		internal Vector2 velocity;

		/// <summary>A force over one fixed step, on a mass of 1.</summary>
		public void AddForce (Vector2 force)
		{
			velocity = new Vector2 (velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform => collider ? collider.transform : null;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider;
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> Colliders () => EngineHost.objects.ToList ().SelectMany (o => o.components.OfType<Collider2D> ()).Where (c => !c.destroyed && c.live);

		/// <summary>The point query that the scripts make: the collider that holds the origin, nearest the camera first.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			// The direction and distance arguments are ignored, so this returns only a collider
			// that contains the origin point. Unity's Raycast casts along the direction, up to the
			// distance.
			return new RaycastHit2D { collider = Colliders ().Where (c => c.Contains (origin)).OrderBy (c => c.transform.position.z).FirstOrDefault () };
		}

		public static Collider2D[] OverlapCircleAll (Vector2 point, float radius, int layerMask = -1)
		{
			return Colliders ().Where (c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.TouchesCircle (point, radius)).ToArray ();
		}

		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		internal static void Reset () { touching.Clear (); }

		/// <summary>One fixed step: bodies move and bounce, then every pair that starts to touch gets its message.</summary>
		internal static void Step (float dt)
		{
			List<Collider2D> all = Colliders ().ToList ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			foreach (Rigidbody2D body in EngineHost.objects.ToList ().Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Rigidbody2D> ()).Where (b => b && !b.destroyed)) {
				body.transform.position += new Vector3 (body.velocity.x * dt, body.velocity.y * dt, 0);
				Collider2D mine = all.FirstOrDefault (c => c.gameObject == body.gameObject);
				if (mine == null) continue;
				// Only the enter messages are ever sent. Unity also sends Stay and Exit messages
				// for collisions and triggers.
				foreach (Collider2D other in all.Where (c => c.gameObject != body.gameObject && !c.isTrigger && !mine.isTrigger && mine.Overlaps (c)).ToList ()) {
					now.Add ((mine, other));
					if (touching.Contains ((mine, other))) continue;
					Bounce (body, mine, other);
					body.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
					other.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
				}
			}
			foreach (Collider2D trigger in all.Where (c => c.isTrigger))
				foreach (Collider2D other in all.Where (c => c.gameObject != trigger.gameObject && trigger.Overlaps (c)).ToList ()) {
					now.Add ((trigger, other));
					if (touching.Contains ((trigger, other))) continue;
					other.gameObject.SendMessage ("OnTriggerEnter2D", trigger);
					trigger.gameObject.SendMessage ("OnTriggerEnter2D", other);
				}
			touching.Clear ();
			touching.UnionWith (now);
		}

		/// <summary>Reflects the body's velocity off the other shape and sets it just touching.</summary>
		static void Bounce (Rigidbody2D body, Collider2D mine, Collider2D other)
		{
			Vector2 center = mine.Center, contact = other.Closest (center);
			float d = Collider2D.Dist (center, contact);
			Vector2 n = d > 1e-6f ? new Vector2 ((center.x - contact.x) / d, (center.y - contact.y) / d) : new Vector2 (-body.velocity.x, -body.velocity.y);
			float length = (float)Math.Sqrt (n.x * n.x + n.y * n.y);
			if (length < 1e-6f) return;
			n = new Vector2 (n.x / length, n.y / length);
			float dot = body.velocity.x * n.x + body.velocity.y * n.y;
			if (dot < 0) body.velocity = new Vector2 (body.velocity.x - 2 * dot * n.x, body.velocity.y - 2 * dot * n.y);
			float push = Math.Max (mine.Radius, 0) - d;
			if (push > 0) body.transform.position += new Vector3 (n.x * push, n.y * push, 0);
		}
	}
}
