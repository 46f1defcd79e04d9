// Stand-in for the Unity engine: VertexHelper, the mesh a Graphic fills in OnPopulateMesh, kept as lists.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class VertexHelper {
		private readonly List<UIVertex> m_Vertices = new List<UIVertex>();
		private readonly List<int> m_Indices = new List<int>();

		public void Clear() {
			m_Vertices.Clear();
			m_Indices.Clear();
		}

		internal void AddVert(Vector3 position, Color32 color, Vector4 uv0) {
			AddVert(position, color, uv0, Vector4.zero, Vector4.zero, Vector4.zero, Vector3.back, new Vector4(1f, 0f, 0f, -1f));
		}

		public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector3 normal, Vector4 tangent) {
			AddVert(position, color, uv0, uv1, Vector4.zero, Vector4.zero, normal, tangent);
		}

		public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector4 uv2, Vector4 uv3, Vector3 normal, Vector4 tangent) {
			m_Vertices.Add(new UIVertex {
				position = position,
				color = color,
				uv0 = uv0,
				uv1 = uv1,
				uv2 = uv2,
				uv3 = uv3,
				normal = normal,
				tangent = tangent
			});
		}

		public void AddTriangle(int idx0, int idx1, int idx2) {
			m_Indices.Add(idx0);
			m_Indices.Add(idx1);
			m_Indices.Add(idx2);
		}

		/// <summary>Adds four vertices and the two triangles (0,1,2) and (2,3,0) over them.</summary>
		public void AddUIVertexQuad(UIVertex[] verts) {
			int start = m_Vertices.Count;
			for (int i = 0; i < 4; i++) {
				m_Vertices.Add(verts[i]);
			}
			AddTriangle(start, start + 1, start + 2);
			AddTriangle(start + 2, start + 3, start);
		}

		/// <summary>Adds vertices with indices relative to them.</summary>
		public void AddUIVertexStream(List<UIVertex> verts, List<int> indices) {
			// Unity skips a null list and appends the indices unchanged; this stub throws on null
			// and offsets each index by the number of vertices already present.
			int start = m_Vertices.Count;
			m_Vertices.AddRange(verts);
			foreach (int index in indices) {
				m_Indices.Add(start + index);
			}
		}
	}
}

namespace UnityEngine {
	public struct UIVertex {
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector4 uv0;
		public Vector4 uv1;
		public Vector4 uv2;
		public Vector4 uv3;
	}
}
