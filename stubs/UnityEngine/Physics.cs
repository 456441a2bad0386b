// Stand-in for Unity's physics: colliders are boxes (their bounds); ray, sphere and overlap queries are answered from
// those bounds, and triggers fire when a moving collider's bounds (one with a Rigidbody or CharacterController above it)
// start or stop overlapping another's, where one of the two is a trigger.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public abstract partial class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		protected abstract Vector3 LocalCenter { get; }
		protected abstract Vector3 LocalSize { get; }
		/// <summary>
		/// The box is the local center and size scaled but not rotated, so it fits the collider
		/// only when unrotated; Unity's bounds enclose the rotated shape.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(LocalCenter), Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), LocalSize));
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Physics.Hit(this, ray, 0, distance, out hit); }
		public Vector3 ClosestPointOnBounds(Vector3 p) { return bounds.ClosestPoint(p); }
	}
	public partial class PhysicMaterial : Object { }
	public partial class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return size; } }
	}
	public partial class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
	}
	public partial class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2); } }
	}
	public partial class MeshCollider : Collider
	{
		/// <summary>
		/// A fixed unit box whatever the mesh, where Unity uses the mesh's shape.
		/// </summary>
		protected override Vector3 LocalCenter { get { return Vector3.zero; } }
		protected override Vector3 LocalSize { get { return Vector3.one; } }
	}
	/// <summary>Moves its object as asked (no walls); a collider of radius and height.</summary>
	public partial class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2, slopeLimit = 45, stepOffset = 0.3f;
		/// <summary>
		/// Always true here; Unity reports whether the last Move touched something below.
		/// </summary>
		public bool isGrounded { get { return true; } }
		public Vector3 velocity;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2); } }
		/// <summary>
		/// Passes through everything and always reports None, where Unity stops at colliders and
		/// sets the sides that touched.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) { transform.position += motion; velocity = motion / Engine.FrameTime; return CollisionFlags.None; }
		/// <summary>
		/// Keeps the y of speed and adds no gravity, where Unity drops y and applies gravity.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { return Move(speed * Time.deltaTime) == CollisionFlags.None; }
	}
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	/// <summary>Holds its values; moves its object by its velocity each frame unless kinematic.</summary>
	public partial class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true, freezeRotation;
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		/// <summary>
		/// Acceleration is divided by mass here, as Force is; Unity leaves mass out of
		/// Acceleration.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode m = ForceMode.Force) { velocity += m == ForceMode.Impulse || m == ForceMode.VelocityChange ? f / (m == ForceMode.Impulse ? mass : 1) : f * Time.deltaTime / mass; }
		public void MovePosition(Vector3 p) { transform.position = p; }
	}

	public partial struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider?.transform; } }
		public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
	}

	public static partial class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = -1;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Reset() { touching.Clear(); }

		static IEnumerable<Collider> All(int mask)
		{
			return Engine.Live().Where(g => g.activeInHierarchy && ((1 << g.layer) & mask) != 0).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
		}
		internal static bool Hit(Collider c, Ray ray, float radius, float distance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Bounds b = c.bounds; b.extents += Vector3.one * radius;
			// A sphere cast that starts inside the inflated box hits at distance 0, while Unity's
			// SphereCast skips colliders the sphere already overlaps; every normal here is the
			// reversed ray, not the surface normal.
			if (b.Contains(ray.origin) && radius > 0) { hit = new RaycastHit { collider = c, point = ray.origin, distance = 0, normal = -ray.direction }; return true; }
			if (!b.IntersectRay(ray, out float d) || d > distance) return false;
			hit = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d, normal = -ray.direction };
			return true;
		}
		static RaycastHit[] Cast(Ray ray, float radius, float distance, int mask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in All(mask)) if (Hit(c, ray, radius, distance, out RaycastHit h)) hits.Add(h);
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers)
		{
			RaycastHit[] all = Cast(ray, 0, distance, mask);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Raycast(ray, out RaycastHit h, distance, mask); }
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Raycast(new Ray(origin, dir), out hit, distance, mask); }
		public static bool Raycast(Vector3 origin, Vector3 dir, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Raycast(new Ray(origin, dir), out RaycastHit h, distance, mask); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Cast(ray, 0, distance, mask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 dir, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Cast(new Ray(origin, dir), 0, distance, mask); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 dir, out RaycastHit hit, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers)
		{
			RaycastHit[] all = Cast(new Ray(origin, dir), radius, distance, mask);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return SphereCast(ray.origin, radius, ray.direction, out hit, distance, mask); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 dir, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Cast(new Ray(origin, dir), radius, distance, mask); }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Cast(ray, radius, distance, mask); }
		public static Collider[] OverlapSphere(Vector3 p, float radius, int mask = AllLayers) { return All(mask).Where(c => c.bounds.SqrDistance(p) <= radius * radius).ToArray(); }
		public static bool CheckSphere(Vector3 p, float radius, int mask = DefaultRaycastLayers) { return OverlapSphere(p, radius, mask).Length > 0; }
		public static bool Linecast(Vector3 a, Vector3 b, int mask = DefaultRaycastLayers) { return Linecast(a, b, out RaycastHit h, mask); }
		public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit, int mask = DefaultRaycastLayers) { return Raycast(new Ray(a, b - a), out hit, Vector3.Distance(a, b), mask); }
		/// <summary>
		/// Does nothing, unlike Unity, where the two layers stop colliding.
		/// </summary>
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }

		static bool Moves(Collider c) { return c.GetComponentInParent<Rigidbody>() != null || c is CharacterController; }
		/// <summary>Sends OnTriggerEnter/OnTriggerExit to both sides when bounds start or stop overlapping.</summary>
		internal static void Triggers()
		{
			List<Collider> all = All(AllLayers).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.Where(Moves))
				foreach (Collider b in all)
				{
					if (a == b || a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (Moves(b) && b.GetInstanceID() < a.GetInstanceID()) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
				}
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Tell(p, "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Tell(p, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}
		static void Tell((Collider a, Collider b) p, string message)
		{
			if (p.a != null && p.b != null) Messages.Send(p.a.gameObject, message, p.b);
			if (p.a != null && p.b != null) Messages.Send(p.b.gameObject, message, p.a);
		}
	}
}
