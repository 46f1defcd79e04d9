// Stand-in for the Unity engine: colliders, rigidbodies and Physics queries. There is no 3D physics simulation: bodies do
// not move and overlaps hit nothing. A ray hits the active colliders of the loaded scenes by their world bounds; a mesh
// collider by the front faces of its mesh's triangles, telling the texture coordinate there.
// 2D collider distance is plain geometry and really computed.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode {
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public class Collider : Component {
		// every collider made, for the ray queries of Physics; destroyed ones are dropped as a query meets them
		internal static readonly List<Collider> s_All = new List<Collider>();

		public Collider() { s_All.Add(this); }

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// The world bounds of the collider's shape.
		public Bounds bounds { get { return WorldBounds(); } }
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

		// Whether the ray comes within the sphere around the shape's bounds (cheaper than the bounds, so a query skips the
		// far colliders with it).
		internal bool Near(Ray ray, float maxDistance) {
			Bounds local = LocalBounds();
			Vector3 scale = transform.lossyScale;
			float radius = local.extents.magnitude * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z))) + 0.01f;
			Vector3 center = transform.TransformPoint(local.center);
			float along = Mathf.Clamp(Vector3.Dot(center - ray.origin, ray.direction), 0f, maxDistance);
			return (ray.GetPoint(along) - center).sqrMagnitude <= radius * radius;
		}

		// No physics world: a ray against a single collider is tested against its bounds.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Cast(ray, out hitInfo, maxDistance); }

		internal virtual bool Cast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default(RaycastHit);
			float distance;
			// The test is against the world axis-aligned bounds, so a rotated box is hit in its
			// empty corners too, and the normal is always the reverse of the ray; Unity tests the
			// collider's true shape and gives the surface normal.
			if (!enabled || !bounds.IntersectRay(ray, out distance) || distance > maxDistance) return false;
			hitInfo = new RaycastHit(this, ray.GetPoint(distance), -ray.direction, distance);
			return true;
		}

		internal static Bounds TransformBounds(Transform t, Bounds local) {
			Vector3 min = local.min, max = local.max;
			var b = new Bounds(t.TransformPoint(min), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(t.TransformPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
			return b;
		}
	}

	public sealed class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds WorldBounds() { return TransformBounds(transform, LocalBounds()); }
		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public sealed class MeshCollider : Collider {
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
		internal override Bounds WorldBounds() {
			return sharedMesh == null ? base.WorldBounds() : TransformBounds(transform, sharedMesh.bounds);
		}
		internal override Bounds LocalBounds() { return sharedMesh == null ? base.LocalBounds() : sharedMesh.bounds; }

		// The nearest face the ray meets (Moller-Trumbore in the mesh's space), its point, normal and uv there: a front
		// face, or either side of one when convex (the ray meets the hull from outside).
		internal override bool Cast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default(RaycastHit);
			if (!enabled || sharedMesh == null || !bounds.IntersectRay(ray)) return false;
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			Vector3 dir = (transform.InverseTransformPoint(ray.origin + ray.direction) - origin).normalized;
			Vector3[] v = sharedMesh.VerticesData;
			Vector2[] uv = sharedMesh.UVData;
			bool found = false;
			foreach (int[] t in sharedMesh.TriangleSubMeshes())
			for (int i = 0; i + 2 < t.Length; i += 3) {
				Vector3 e1 = v[t[i + 1]] - v[t[i]], e2 = v[t[i + 2]] - v[t[i]];
				Vector3 p = Vector3.Cross(dir, e2);
				float det = Vector3.Dot(e1, p);
				// When convex, the mesh's own triangles are tested from both sides rather than a
				// hull built around them, so a concave mesh marked convex still lets rays into its
				// hollows, where Unity would hit the hull.
				if (convex ? Mathf.Abs(det) < 1e-6f : det < 1e-6f) continue;
				Vector3 s = origin - v[t[i]];
				float a = Vector3.Dot(s, p) / det;
				if (a < 0f || a > 1f) continue;
				Vector3 q = Vector3.Cross(s, e1);
				float b = Vector3.Dot(dir, q) / det;
				if (b < 0f || a + b > 1f) continue;
				float along = Vector3.Dot(e2, q) / det;
				if (along <= 0f) continue;
				Vector3 point = transform.TransformPoint(origin + dir * along);
				float distance = Vector3.Distance(ray.origin, point);
				if (distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
				Vector3 normal = transform.TransformDirection(Vector3.Cross(e1, e2)).normalized;
				Vector2 coord = uv.Length == v.Length ? uv[t[i]] * (1f - a - b) + uv[t[i + 1]] * a + uv[t[i + 2]] * b : Vector2.zero;
				hitInfo = new RaycastHit(this, point, normal, distance, coord);
				found = true;
			}
			return found;
		}
	}

	public sealed class Rigidbody : Component {
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public Vector3 linearVelocity { get; set; }
		public Vector3 angularVelocity { get; set; }

		// Forces change the body's velocity; nothing integrates it into motion here.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) {
			// The position is ignored: no torque comes from an off-centre force and
			// angularVelocity never changes, whereas Unity also turns the body.
			if (isKinematic) return;
			switch (mode) {
				case ForceMode.Impulse: linearVelocity += force / mass; break;
				case ForceMode.VelocityChange: linearVelocity += force; break;
				case ForceMode.Acceleration: linearVelocity += force * Time.fixedDeltaTime; break;
				default: linearVelocity += force / mass * Time.fixedDeltaTime; break;
			}
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			if (isKinematic) return;
			Vector3 dir = transform.position - explosionPosition;
			float dist = dir.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 force = (dist > 0f ? dir / dist : Vector3.up) * explosionForce * falloff;
			AddForceAtPosition(force, transform.position, ForceMode.Force);
		}
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
	}

	public struct ContactPoint {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public struct RaycastHit {
		readonly Collider m_Collider;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance, Vector2 textureCoord = default(Vector2)) {
			m_Collider = collider;
			this.point = point;
			this.normal = normal;
			this.distance = distance;
			this.textureCoord = textureCoord;
		}

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Vector2 textureCoord { get; private set; }
	}

	// Queries: rays against the colliders of the loaded scenes (as Collider.Raycast tests each), overlaps against none.
	public static class Physics {
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (RaycastHit hit in Hits(ray, maxDistance, layerMask))
				if (!found || hit.distance < hitInfo.distance) {
					hitInfo = hit;
					found = true;
				}
			return found;
		}
		public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance) { return RaycastNonAlloc(ray, results, maxDistance, DefaultRaycastLayers); }
		public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask) {
			int count = 0;
			foreach (RaycastHit hit in Hits(ray, maxDistance, layerMask)) {
				if (count == results.Length) break;
				results[count++] = hit;
			}
			return count;
		}

		// the hits of a ray on the enabled colliders of active objects in a scene, in no particular order
		static List<RaycastHit> Hits(Ray ray, float maxDistance, int layerMask) {
			var hits = new List<RaycastHit>();
			Collider.s_All.RemoveAll(c => c.m_Destroyed || c.m_GameObject == null || c.m_GameObject.m_Destroyed);
			foreach (Collider c in Collider.s_All) {
				GameObject go = c.gameObject;
				if (!c.enabled || (layerMask & (1 << go.layer)) == 0 || !c.Near(ray, maxDistance)) continue;
				if (!go.activeInHierarchy || go.transform.root.gameObject.m_Scene == null) continue;
				RaycastHit hit;
				if (c.Cast(ray, out hit, maxDistance)) hits.Add(hit);
			}
			return hits;
		}
		/// <summary>
		/// Overlap queries always find nothing and leave results untouched; Unity fills results
		/// with the colliders that overlap the shape.
		/// </summary>
		public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results) { return 0; }
		public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask) { return 0; }
		public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results) { return 0; }
		public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int mask) { return 0; }

		static readonly HashSet<long> s_Ignored = new HashSet<long>();
		/// <summary>
		/// The pair is only recorded; no query here reads it, and without simulation there are no
		/// contacts for it to suppress.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) {
			long a = collider1.GetInstanceID(), b = collider2.GetInstanceID();
			long key = Math.Min(a, b) << 32 | (uint)Math.Max(a, b);
			if (ignore) s_Ignored.Add(key);
			else s_Ignored.Remove(key);
		}
	}

	public class Collider2D : Behaviour {
		internal Vector2 WorldPoint(Vector2 local) {
			Vector3 p = transform.TransformPoint(new Vector3(local.x, local.y, 0f));
			return new Vector2(p.x, p.y);
		}

		// The distance between two 2D shapes, negative when they overlap.
		public ColliderDistance2D Distance(Collider2D collider) {
			var circle = this as CircleCollider2D;
			var polygon = collider as PolygonCollider2D;
			// Only a circle measured against a polygon is supported and anything else throws;
			// Unity measures any pair of 2D colliders.
			if (circle == null || polygon == null)
				throw new NotSupportedException("Collider2D.Distance: only a circle against a polygon is measured.");
			Vector2 c = circle.WorldPoint(Vector2.zero);
			float r = circle.radius;
			bool inside = false;
			bool anyEdge = false;
			Vector2 closest = c;
			float best = float.PositiveInfinity;
			for (int p = 0; p < polygon.pathCount; p++) {
				Vector2[] path = polygon.GetPath(p);
				for (int i = 0, j = path.Length - 1; i < path.Length; j = i++) {
					Vector2 a = polygon.WorldPoint(path[j]), b = polygon.WorldPoint(path[i]);
					if ((b.y > c.y) != (a.y > c.y) && c.x < (a.x - b.x) * (c.y - b.y) / (a.y - b.y) + b.x) inside = !inside;
					Vector2 ab = b - a;
					float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(c - a, ab) / ab.sqrMagnitude) : 0f;
					Vector2 q = a + ab * t;
					float d = (c - q).magnitude;
					if (d < best) { best = d; closest = q; anyEdge = true; }
				}
			}
			var result = new ColliderDistance2D();
			if (!anyEdge) return result;
			result.pointB = closest;
			Vector2 dir = closest - c;
			result.pointA = dir.sqrMagnitude > 0f ? c + dir.normalized * r * (inside ? -1f : 1f) : c;
			result.distance = inside ? -(best + r) : best - r;
			result.isValid = true;
			return result;
		}
	}

	public struct ColliderDistance2D {
		public Vector2 pointA { get; set; }
		public Vector2 pointB { get; set; }
		public float distance { get; set; }
		public bool isValid { get; set; }
		public bool isOverlapped { get { return distance < 0f; } }
	}

	public sealed class PolygonCollider2D : Collider2D {
		readonly List<Vector2[]> m_Paths = new List<Vector2[]>();

		public int pathCount {
			get { return m_Paths.Count; }
			set {
				while (m_Paths.Count < value) m_Paths.Add(new Vector2[0]);
				if (m_Paths.Count > value) m_Paths.RemoveRange(value, m_Paths.Count - value);
			}
		}
		public Vector2[] GetPath(int index) { return (Vector2[])m_Paths[index].Clone(); }
		public void SetPath(int index, Vector2[] points) { m_Paths[index] = (Vector2[])points.Clone(); }
	}

	public sealed class CircleCollider2D : Collider2D {
		public float radius { get; set; } = 0.5f;
	}
}
