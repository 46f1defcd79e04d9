// Stand-in for the Unity engine: Mesh as data (vertices, triangles per submesh, normals, colours, uvs, bounds).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum MeshTopology {
		Triangles = 0,
		Quads = 2,
		Lines = 3,
		LineStrip = 4,
		Points = 5
	}

	public sealed class Mesh : Object {
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Color[] m_Colors = new Color[0];
		Vector2[][] m_UVs = { new Vector2[0], new Vector2[0], new Vector2[0], new Vector2[0] };
		List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
		List<MeshTopology> m_Topologies = new List<MeshTopology> { MeshTopology.Triangles };

		public Mesh() { }

		public Bounds bounds { get; set; }

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = Copy(value); } }
		/// <summary>
		/// These array setters take any length, and null becomes an empty array. Unity rejects a
		/// normals, tangents, colours or uv array whose length differs from the vertex count, so
		/// code relying on that error goes unchecked here.
		/// </summary>
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = Copy(value); } }
		public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = Copy(value); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = Copy(value); } }
		public Color32[] colors32 {
			get { var r = new Color32[m_Colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_Colors[i]; return r; }
			set { m_Colors = new Color[value == null ? 0 : value.Length]; for (int i = 0; i < m_Colors.Length; i++) m_Colors[i] = value[i]; }
		}
		public Vector2[] uv { get { return (Vector2[])m_UVs[0].Clone(); } set { m_UVs[0] = Copy(value); } }
		public Vector2[] uv2 { get { return (Vector2[])m_UVs[1].Clone(); } set { m_UVs[1] = Copy(value); } }

		static T[] Copy<T>(T[] value) { return value == null ? new T[0] : (T[])value.Clone(); }
		static T[] Copy<T>(List<T> value) { return value == null ? new T[0] : value.ToArray(); }

		public int subMeshCount {
			get { return m_SubMeshes.Count; }
			set {
				while (m_SubMeshes.Count < value) { m_SubMeshes.Add(new int[0]); m_Topologies.Add(MeshTopology.Triangles); }
				if (m_SubMeshes.Count > value) {
					m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value);
					m_Topologies.RemoveRange(value, m_Topologies.Count - value);
				}
			}
		}

		// The data itself, for the ray queries of MeshCollider (read only there).
		internal Vector3[] VerticesData { get { return m_Vertices; } }
		internal Vector2[] UVData { get { return m_UVs[0]; } }
		internal IEnumerable<int[]> TriangleSubMeshes() {
			for (int i = 0; i < m_SubMeshes.Count; i++)
				if (m_Topologies[i] == MeshTopology.Triangles) yield return m_SubMeshes[i];
		}

		// All submeshes' indices together.
		public int[] triangles {
			get {
				var all = new List<int>();
				foreach (int[] s in m_SubMeshes) all.AddRange(s);
				return all.ToArray();
			}
			set {
				subMeshCount = 1;
				m_SubMeshes[0] = Copy(value);
				m_Topologies[0] = MeshTopology.Triangles;
				RecalculateBounds();
			}
		}

		public void SetTriangles(int[] triangles, int submesh) { SetTriangles(triangles, submesh, true); }
		public void SetTriangles(int[] triangles, int submesh, bool calculateBounds) { SetIndices(triangles, MeshTopology.Triangles, submesh, calculateBounds); }
		public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(Copy(triangles), submesh, true); }
		public void SetTriangles(List<int> triangles, int submesh, bool calculateBounds) { SetTriangles(Copy(triangles), submesh, calculateBounds); }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds) {
			// A submesh index past the end grows subMeshCount to fit. Unity instead reports that
			// the submesh index is out of bounds and leaves the mesh unchanged, so for example
			// submesh 2 on a one-submesh mesh succeeds only in this stub.
			if (submesh >= subMeshCount) subMeshCount = submesh + 1;
			m_SubMeshes[submesh] = Copy(indices);
			m_Topologies[submesh] = topology;
			if (calculateBounds) RecalculateBounds();
		}

		public void SetVertices(List<Vector3> inVertices) { m_Vertices = Copy(inVertices); }
		public void SetVertices(Vector3[] inVertices) { m_Vertices = Copy(inVertices); }
		public void GetVertices(List<Vector3> vertices) { vertices.Clear(); vertices.AddRange(m_Vertices); }
		public void SetNormals(List<Vector3> inNormals) { m_Normals = Copy(inNormals); }
		public void SetNormals(Vector3[] inNormals) { m_Normals = Copy(inNormals); }
		public void SetColors(List<Color> inColors) { m_Colors = Copy(inColors); }
		public void SetColors(Color[] inColors) { m_Colors = Copy(inColors); }
		public void SetColors(List<Color32> inColors) { colors32 = inColors == null ? null : inColors.ToArray(); }
		public void SetUVs(int channel, List<Vector2> uvs) { m_UVs[channel] = Copy(uvs); }
		public void SetUVs(int channel, Vector2[] uvs) { m_UVs[channel] = Copy(uvs); }

		public void Clear() { Clear(true); }
		/// <summary>
		/// keepVertexLayout is ignored, because no vertex layout is modelled. All data is dropped
		/// either way, which matches Unity for the data itself.
		/// </summary>
		public void Clear(bool keepVertexLayout) {
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_Tangents = new Vector4[0];
			m_Colors = new Color[0];
			for (int i = 0; i < m_UVs.Length; i++) m_UVs[i] = new Vector2[0];
			m_SubMeshes = new List<int[]> { new int[0] };
			m_Topologies = new List<MeshTopology> { MeshTopology.Triangles };
			bounds = default(Bounds);
		}

		public void RecalculateBounds() {
			if (m_Vertices.Length == 0) { bounds = default(Bounds); return; }
			Vector3 min = m_Vertices[0], max = m_Vertices[0];
			foreach (Vector3 v in m_Vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			var b = new Bounds();
			b.SetMinMax(min, max);
			bounds = b;
		}

		// Area-weighted face normals summed per vertex.
		public void RecalculateNormals() {
			var normals = new Vector3[m_Vertices.Length];
			for (int s = 0; s < m_SubMeshes.Count; s++) {
				if (m_Topologies[s] != MeshTopology.Triangles) continue;
				int[] tris = m_SubMeshes[s];
				for (int i = 0; i + 2 < tris.Length; i += 3) {
					int a = tris[i], b = tris[i + 1], c = tris[i + 2];
					Vector3 n = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
					normals[a] += n;
					normals[b] += n;
					normals[c] += n;
				}
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
			m_Normals = normals;
		}

		/// <summary>
		/// Only stored: no limit of 65535 vertices applies when this is UInt16, unlike Unity.
		/// </summary>
		public UnityEngine.Rendering.IndexFormat indexFormat { get; set; }

		// Merges the meshes, each moved by its matrix, into this one as a single submesh.
		public void CombineMeshes(CombineInstance[] combine) {
			var verts = new List<Vector3>();
			var norms = new List<Vector3>();
			var cols = new List<Color>();
			var uvs = new List<Vector2>();
			var tris = new List<int>();
			bool hasNormals = true, hasColors = true, hasUVs = true;
			foreach (CombineInstance ci in combine) {
				Mesh m = ci.mesh;
				if (m == null) continue;
				int offset = verts.Count;
				Matrix4x4 matrix = ci.transform;
				foreach (Vector3 v in m.m_Vertices) verts.Add(matrix.MultiplyPoint3x4(v));
				if (m.m_Normals.Length == m.m_Vertices.Length) foreach (Vector3 n in m.m_Normals) norms.Add(matrix.MultiplyVector(n).normalized);
				else hasNormals = false;
				if (m.m_Colors.Length == m.m_Vertices.Length) cols.AddRange(m.m_Colors);
				else hasColors = false;
				if (m.m_UVs[0].Length == m.m_Vertices.Length) uvs.AddRange(m.m_UVs[0]);
				else hasUVs = false;
				foreach (int i in m.m_SubMeshes[Math.Min(ci.subMeshIndex, m.m_SubMeshes.Count - 1)]) tris.Add(i + offset);
			}
			Clear();
			m_Vertices = verts.ToArray();
			if (hasNormals) m_Normals = norms.ToArray();
			if (hasColors) m_Colors = cols.ToArray();
			if (hasUVs) m_UVs[0] = uvs.ToArray();
			m_SubMeshes[0] = tris.ToArray();
			RecalculateBounds();
		}

		/// <summary>
		/// Empty here. In Unity it is only a hint that the mesh will be updated often, so mesh data
		/// is the same either way.
		/// </summary>
		public void MarkDynamic() { }
	}
}
