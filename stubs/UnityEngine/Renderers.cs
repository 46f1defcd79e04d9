// Stand-in for the Unity engine: the renderer components (mesh, line, particles), lights and reflection probes;
// they keep their settings and draw nothing.
using System;
using UnityEngine.Rendering;

namespace UnityEngine {
	public class Renderer : Component {
		Material[] m_Materials = new Material[0];
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// Always false in this stub, since nothing is drawn; in Unity it is true while any camera
		/// renders this renderer.
		/// </summary>
		public bool isVisible { get { return false; } }
		public bool receiveShadows { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
		public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
		public bool allowOcclusionWhenDynamic { get; set; } = true;
		public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }

		// The world bounds of what the renderer draws: its mesh's bounds moved into world space.
		public Bounds bounds {
			get {
				Mesh mesh = RenderedMesh();
				Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
				var corners = new Vector3[8];
				Vector3 min = local.min, max = local.max;
				for (int i = 0; i < 8; i++)
					corners[i] = transform.TransformPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z));
				var b = new Bounds(corners[0], Vector3.zero);
				for (int i = 1; i < 8; i++) b.Encapsulate(corners[i]);
				return b;
			}
		}

		internal virtual Mesh RenderedMesh() {
			MeshFilter filter = GetComponent<MeshFilter>();
			return filter != null ? filter.sharedMesh : null;
		}

		public Material sharedMaterial {
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set {
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		// Reading material gives this renderer its own copy of the shared material, as in the engine.
		public Material material {
			get {
				Material shared = sharedMaterial;
				if (shared == null) return null;
				if (!m_OwnsMaterial) {
					sharedMaterial = new Material(shared);
					m_OwnsMaterial = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				m_OwnsMaterial = false;
			}
		}
		bool m_OwnsMaterial;
	}

	public sealed class MeshRenderer : Renderer {
	}

	public sealed class MeshFilter : Component {
		Mesh m_Mesh;
		bool m_OwnsMesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_OwnsMesh = false; } }
		// Reading mesh gives this filter its own copy of the shared mesh, as in the engine.
		public Mesh mesh {
			get {
				if (m_Mesh == null) { m_Mesh = new Mesh(); m_OwnsMesh = true; }
				else if (!m_OwnsMesh) { m_Mesh = Instantiate(m_Mesh); m_OwnsMesh = true; }
				return m_Mesh;
			}
			set { m_Mesh = value; m_OwnsMesh = true; }
		}
	}

	public sealed class LineRenderer : Renderer {
		Vector3[] m_Positions = new Vector3[0];

		public bool useWorldSpace { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public int numCapVertices { get; set; }

		public int positionCount {
			get { return m_Positions.Length; }
			set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
		}
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public void SetPositions(Vector3[] positions) {
			int n = Math.Min(positions.Length, m_Positions.Length);
			Array.Copy(positions, m_Positions, n);
		}
	}

	public sealed class Light : Behaviour {
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightShadows shadows { get; set; }
		public float shadowStrength { get; set; } = 1f;
	}

	public enum LightType {
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}

	public enum LightShadows {
		None = 0,
		Hard = 1,
		Soft = 2
	}

	public sealed class ReflectionProbe : Behaviour {
		public Texture texture { get; private set; }
		// Nothing is rendered: the probe's render id counts its requests.
		public int RenderProbe() { return ++m_RenderCount; }
		public int RenderProbe(RenderTexture targetTexture) { texture = targetTexture; return ++m_RenderCount; }
		int m_RenderCount;
	}

	// A wind source for particles and trees; nothing is simulated.
	public sealed class WindZone : Component {
	}

	public struct CombineInstance {
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public enum PrimitiveType {
		Sphere = 0,
		Capsule = 1,
		Cylinder = 2,
		Cube = 3,
		Plane = 4,
		Quad = 5
	}
}
