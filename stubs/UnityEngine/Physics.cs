// Stand-in for the Unity engine (the host, not rebuilt): rigidbodies, box and capsule colliders with
// axis-aligned world bounds, contact and trigger messages, raycasts.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }
	public enum RigidbodyInterpolation { None, Extrapolate }
	public enum CollisionDetectionMode { Discrete }
	public enum RigidbodyConstraints { None }

	public class Rigidbody : Component
	{
		internal Vector3 vel;
		internal bool sleeping;
		public bool isKinematic, useGravity = true, detectCollisions = true, useConeFriction;
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public Vector3 angularVelocity;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyConstraints constraints;

		/// Setting it wakes the body.
		public Vector3 velocity { get { return vel; } set { vel = value; sleeping = false; } }

		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }

		/// Ignored by a kinematic body, as in Unity.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);
		}

		/// The force along the line from the explosion (lowered by upwardsModifier) to the body, falling
		/// off linearly to nothing at radius (full force everywhere for radius 0).
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 p = transform.position;
			float d = Vector3.Distance(p, position);
			if (radius > 0 && d > radius)
				return;
			Vector3 dir = (p - (position - Vector3.up * upwardsModifier)).normalized;
			AddForce(dir * force * (radius > 0 ? 1 - d / radius : 1), mode);
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;

		/// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 LocalSize { get; }

		/// World bounds from the position and the scale through the parents (rotation ignored).
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(LocalCenter, s);
			Vector3 e = Vector3.Scale(LocalSize, s) * 0.5f;
			e = new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z));
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	/// A capsule along y.
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height = 2, radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(2 * radius, Mathf.Max(height, 2 * radius), 2 * radius); } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	/// What a body touched: the other collider, its object, and the contacts (normal toward the receiver).
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Skin = 0.001f, StepUp = 0.05f;
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		/// The nearest enabled collider whose world bounds the ray enters (slab test).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in PlayerLoop.Live<Collider>()) {
				if (!c.enabled)
					continue;
				c.WorldBox(out Vector3 min, out Vector3 max);
				float near = 0, far = float.PositiveInfinity;
				for (int i = 0; i < 3 && near <= far; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						if (o < min[i] || o > max[i])
							near = float.PositiveInfinity;
						continue;
					}
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near < best) {
					best = near;
					hitInfo.collider = c;
					hitInfo.distance = near;
					hitInfo.point = ray.GetPoint(near);
				}
			}
			return hitInfo.collider != null;
		}

		/// One fixed step: moves the bodies, then resolves and reports the overlapping collider pairs.
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in new List<Rigidbody>(PlayerLoop.Live<Rigidbody>())) {
				if (r.isKinematic || r.sleeping)
					continue;
				if (r.useGravity)
					r.velocity += gravity * dt;
				r.transform.position += r.velocity * dt;
			}

			ignored.RemoveWhere(p => p.Item1 == null || p.Item2 == null);
			var cols = new List<Collider>();
			var bodies = new List<Rigidbody>();
			foreach (Collider c in PlayerLoop.Live<Collider>())
				if (c.enabled) {
					cols.Add(c);
					bodies.Add(c.attachedRigidbody);
				}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (a == null || b == null || !a.enabled || !b.enabled || ra == rb
						|| (ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions) || ignored.Contains((a, b)))
						continue;
					a.WorldBox(out Vector3 amin, out Vector3 amax);
					b.WorldBox(out Vector3 bmin, out Vector3 bmax);
					// Boxes within a small skin touch; a shallow vertical overlap counts as standing on top
					// (so a body running over the seam of two boxes is not stopped by the next one's face).
					int axis = -1;
					float depth = float.PositiveInfinity;
					Vector3 o = Vector3.zero, point = Vector3.zero;
					for (int k = 0; k < 3; k++) {
						float lo = Mathf.Max(amin[k], bmin[k]), hi = Mathf.Min(amax[k], bmax[k]);
						o[k] = hi - lo;
						point[k] = (lo + hi) * 0.5f;
						if (o[k] < depth) {
							depth = o[k];
							axis = k;
						}
					}
					if (depth < -Skin)
						continue;
					if (o.y < StepUp)
						axis = 1;
					depth = Mathf.Max(o[axis], 0);
					bool moveA = ra != null && !ra.isKinematic, moveB = rb != null && !rb.isKinematic;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !moveA && !moveB)
						continue;
					bool first = !touching.Contains((a, b)) && !touching.Contains((b, a));
					now.Add((a, b));
					if (trigger) {
						string name = first ? "OnTriggerEnter" : "OnTriggerStay";
						Send(a, ra, name, b);
						Send(b, rb, name, a);
						continue;
					}

					// The normal for a points from b toward a along the shallowest axis.
					Vector3 n = Vector3.zero;
					n[axis] = amin[axis] + amax[axis] >= bmin[axis] + bmax[axis] ? 1 : -1;
					float share = moveA && moveB ? 0.5f : 1;
					if (moveA)
						Push(ra, n, depth * share);
					if (moveB)
						Push(rb, -n, depth * share);
					Collision ca = Hit(b, n, point), cb = Hit(a, -n, point);
					if (first) {
						Send(a, ra, "OnCollisionEnter", ca);
						Send(b, rb, "OnCollisionEnter", cb);
					}
					Send(a, ra, "OnCollisionStay", ca);
					Send(b, rb, "OnCollisionStay", cb);
				}
			touching = now;
		}

		/// Moves the body out by depth along n and stops its motion against n.
		static void Push(Rigidbody r, Vector3 n, float depth)
		{
			r.transform.position += n * depth;
			float into = Vector3.Dot(r.vel, n);
			if (into < 0)
				r.vel -= n * into;
		}

		static Collision Hit(Collider other, Vector3 normal, Vector3 point)
		{
			return new Collision { collider = other, gameObject = other.gameObject,
				contacts = new[] { new ContactPoint { point = point, normal = normal } } };
		}

		/// Sends to the collider's object and, when it is another one, to its body's object.
		static void Send(Collider c, Rigidbody r, string message, object arg)
		{
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (r != null && r.gameObject != c.gameObject)
				r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
