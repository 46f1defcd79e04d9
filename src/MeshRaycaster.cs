/*
 * Casts a world-space ray against a mesh's triangles and reports the nearest hit point and its
 * interpolated texture coordinate. Raycast moves the ray into the mesh's local space and stops
 * early if the ray misses the local bounds. Otherwise it runs IntersectTriangle on every triangle
 * and keeps the closest hit. That hit is transformed back to world space, and its UV is blended
 * from the winning triangle's three vertex UVs using the barycentric weights that
 * IntersectTriangle returned.
 */
using UnityEngine;

namespace QuateRel {
	public static class MeshRaycaster {
		/// <summary>
		/// Returns false with both outputs left at zero when there is no mesh or no hit. hitUV also
		/// stays zero when the mesh has no UV for each vertex.
		/// </summary>
		public static bool Raycast(MeshFilter meshFilter, Ray ray, out Vector3 hitPoint, out Vector2 hitUV, bool includeBackfaces = false) {
			hitPoint = Vector3.zero;
			hitUV = Vector2.zero;

			var mesh = meshFilter.sharedMesh;
			if (mesh == null) {
				return false;
			}

			var transform = meshFilter.transform;

			var localOrigin = transform.InverseTransformPoint(ray.origin);
			// Transforming two points rather than the bare direction carries the object's rotation
			// and scale into the local direction, which is then normalized.
			var localDirection = (transform.InverseTransformPoint(ray.origin + ray.direction) - localOrigin).normalized;
			var localRay = new Ray(localOrigin, localDirection);

			if (!mesh.bounds.IntersectRay(localRay)) {
				return false;
			}

			var vertices = mesh.vertices;
			var triangles = mesh.triangles;
			var uvs = mesh.uv;

			float closestDistanceSqr = float.MaxValue;
			Vector3 closestLocalHitPoint = Vector3.zero;

			float bestU = 0f;
			float bestV = 0f;
			int bestInd = -1;
			bool hit = false;

			for (int index = 0; index < triangles.Length; index += 3) {
				var v0 = vertices[triangles[index]];
				var v1 = vertices[triangles[index + 1]];
				var v2 = vertices[triangles[index + 2]];

				if (IntersectTriangle(localRay, v0, v1, v2, includeBackfaces, out var localHitPoint, out var u, out var v)) {
					// Hits are compared in local space along one line, and the transform keeps
					// their order along it, so the nearest local hit is also the nearest world
					// hit.
					var distanceSqr = (localRay.origin - localHitPoint).sqrMagnitude;
					if (distanceSqr < closestDistanceSqr) {
						closestDistanceSqr = distanceSqr;
						closestLocalHitPoint = localHitPoint;
						bestU = u;
						bestV = v;
						bestInd = index;
						hit = true;
					}
				}
			}

			if (hit) {
				hitPoint = transform.TransformPoint(closestLocalHitPoint);

				// The weights are w for the first vertex, u for the second and v for the third.
				// For u = 0.2 and v = 0.3, w = 0.5 and the UV is 0.5·uv0 + 0.2·uv1 + 0.3·uv2.
				var w = 1f - bestU - bestV;
				if (uvs != null && uvs.Length == vertices.Length) {
					var uv0 = uvs[triangles[bestInd]];
					var uv1 = uvs[triangles[bestInd + 1]];
					var uv2 = uvs[triangles[bestInd + 2]];

					hitUV = (w * uv0) + (bestU * uv1) + (bestV * uv2);
				}
			}

			return hit;
		}

		/// <summary>
		/// Möller–Trumbore ray–triangle test. u and v are the hit's barycentric coordinates toward
		/// v1 and v2, and t is its distance along the ray, since Raycast passes a unit direction.
		/// </summary>
		private static bool IntersectTriangle(Ray ray, Vector3 v0, Vector3 v1, Vector3 v2, bool includeBackfaces, out Vector3 hitPoint, out float u, out float v) {
			hitPoint = Vector3.zero;
			u = v = 0f;

			var e1 = v1 - v0;
			var e2 = v2 - v0;

			var pvec = Vector3.Cross(ray.direction, e2);
			var det = Vector3.Dot(e1, pvec);

			// Check if det is too close to zero.
			if (Mathf.Abs(det) < 1e-6f) {
				return false;
			}

			// Check if hit the back of the triangle.
			if (!includeBackfaces && det < 0) {
				return false;
			}

			var invDet = 1f / det;
			var tvec = ray.origin - v0;
			u = invDet * Vector3.Dot(tvec, pvec);
			if (u < 0 || u > 1) {
				return false;
			}

			var qvec = Vector3.Cross(tvec, e1);
			v = invDet * Vector3.Dot(ray.direction, qvec);
			if (v < 0 || u + v > 1) {
				return false;
			}

			var t = invDet * Vector3.Dot(e2, qvec);
			// Rejects hits behind the ray origin or at it.
			if (t < 1e-6f) {
				return false;
			}

			hitPoint = ray.origin + (ray.direction * t);
			return true;
		}
	}
}
