// Stand-in for Unity's 2D physics (gravity, circle triggers, overlap queries) and the 3D body
// that moves by force alone.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Step adds gravity and queued force to velocities and moves bodies, then sends
	/// OnTriggerEnter2D when two circles start overlapping; unlike Unity, it never sends stay or
	/// exit messages.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		internal Vector2 force;
		public void AddForce(Vector2 f) => force += f;
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float WorldRadius => radius * System.Math.Max(System.Math.Abs(transform.lossyScale.x), System.Math.Abs(transform.lossyScale.y));
	}

	public struct ContactPoint2D { }
	public class Collision2D { }

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		static bool Overlap(Vector2 c, float r, CircleCollider2D col) => ((Vector2)col.transform.position - c).sqrMagnitude <= (r + col.WorldRadius) * (r + col.WorldRadius);

		/// <summary>
		/// Only circle colliders are tested, unlike Unity, which checks every 2D collider shape.
		/// </summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Engine.Live().OfType<CircleCollider2D>().Where(c => Overlap(point, radius, c)).ToArray();

		internal static void Step(float dt) {
			var live = Engine.Live().ToList();
			foreach (var c in live) {
				if (c is Rigidbody2D rb) {
					rb.velocity += (gravity * rb.gravityScale + rb.force) * dt;
					rb.force = Vector2.zero;
					rb.transform.position += (Vector3)(rb.velocity * dt);
				} else if (c is Rigidbody b) {
					b.velocity += b.force * dt;
					b.force = Vector3.zero;
					b.transform.position += b.velocity * dt;
				}
			}
			var circles = live.OfType<CircleCollider2D>().ToList();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < circles.Count; i++)
				for (int j = i + 1; j < circles.Count; j++) {
					CircleCollider2D a = circles[i], b = circles[j];
					if (a.rigidbody2D == null && b.rigidbody2D == null) continue;
					if (!Overlap(a.transform.position, a.WorldRadius, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
					Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			touching = now;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		internal Vector3 force;
		public void AddForce(Vector3 f) => force += f;
	}

	public class Collider : Component {
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		public override Bounds bounds => new Bounds(transform.position, Vector3.one * 2 * radius * Mathf.Max(transform.lossyScale.x, transform.lossyScale.y, transform.lossyScale.z));
	}
}
