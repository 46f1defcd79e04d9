/*
 * Draws a noise preview every frame. It rebuilds a mesh of quads around the point where the main
 * camera's centre ray meets the y = 0 plane, takes the heights from Settings, and submits the mesh
 * with Graphics.DrawMesh at the origin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel
{
	public class PerlinVisualizer : MonoBehaviour
	{
		public Material Material;

		public PerlinNoise Settings;

		private Mesh _mesh;
		private List<Vector3> _vertices;
		private List<int> _triangles;

		public void Start()
		{
			_mesh = new Mesh();
		}

		public void Update()
		{
			var xyz = Xyz.Ceil(ViewportPointToPlanePoint(new Vector3(0.5f, 0.5f)));
			_vertices = new List<Vector3>();
			_triangles = new List<int>();

			// Range 40 covers 81 cells per axis, and each quad has its own four vertices. That
			// makes 81 * 81 * 4 = 26244 vertices, within the 65535 limit of 16-bit mesh indices.
			var range = 40;
			for (var x = xyz.X - range; x <= xyz.X + range; x++)
			{
				for (var z = xyz.Z - range; z <= xyz.Z + range; z++)
				{
					var i = _vertices.Count;

					_vertices.Add(Sample(x, z, Settings));
					_vertices.Add(Sample(x, z + 1, Settings));
					_vertices.Add(Sample(x + 1, z + 1, Settings));
					_vertices.Add(Sample(x + 1, z, Settings));

					_triangles.Add(i);
					_triangles.Add(i + 1);
					_triangles.Add(i + 2);
					_triangles.Add(i);
					_triangles.Add(i + 2);
					_triangles.Add(i + 3);
				}
			}

			_mesh.vertices = _vertices.ToArray();
			_mesh.triangles = _triangles.ToArray();

			_mesh.RecalculateNormals();
			_mesh.RecalculateBounds();
			Graphics.DrawMesh(_mesh, default, Quaternion.identity, Material, 0);
		}

		private Vector3 Sample(int x, int z, PerlinNoise settings)
		{
			var y = settings.GetFloat(x, z);
			return new Vector3(x, y, z);
		}

		public static Vector3 ViewportPointToPlanePoint(Vector3 viewportPoint)
		{
			var plane = new Plane(Vector3.up, default(Vector3));
			var ray = Camera.main.ViewportPointToRay(viewportPoint);
			// Returns the origin when the ray is parallel to the plane or points away from it.
			return plane.Raycast(ray, out var rayDistance) ? ray.GetPoint(rayDistance) : default;
		}
	}
}
