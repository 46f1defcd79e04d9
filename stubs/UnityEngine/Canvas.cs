// Stand-in for the Unity engine: Canvas and CanvasRenderer; they hold their settings and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RenderMode {
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	[Flags]
	public enum AdditionalCanvasShaderChannels {
		None = 0,
		TexCoord1 = 1,
		TexCoord2 = 2,
		TexCoord3 = 4,
		Normal = 8,
		Tangent = 16
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour {
		public delegate void WillRenderCanvases();
		public static event WillRenderCanvases willRenderCanvases;
		public static event WillRenderCanvases preWillRenderCanvases;

		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public bool pixelPerfect { get; set; }
		public bool overrideSorting { get; set; }
		public bool overridePixelPerfect { get; set; }
		public int sortingOrder { get; set; }
		public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }

		public Canvas rootCanvas {
			get {
				Canvas root = this;
				for (Transform t = transform.parent; t != null; t = t.parent) {
					Canvas c = t.GetComponent<Canvas>();
					if (c != null) root = c;
				}
				return root;
			}
		}

		public static void ForceUpdateCanvases() { SendWillRenderCanvases(); }

		internal static void SendWillRenderCanvases() {
			preWillRenderCanvases?.Invoke();
			willRenderCanvases?.Invoke();
		}
	}

	public sealed class CanvasRenderer : Component {
		Color m_Color = Color.white;
		float m_Alpha = 1f;
		readonly List<Material> m_Materials = new List<Material>();
		Mesh m_Mesh;
		Texture m_Texture;

		public int materialCount { get { return m_Materials.Count; } set { while (m_Materials.Count < value) m_Materials.Add(null); if (m_Materials.Count > value) m_Materials.RemoveRange(value, m_Materials.Count - value); } }

		public void SetColor(Color color) { m_Color = color; }
		public Color GetColor() { return m_Color; }
		public void SetAlpha(float alpha) { m_Alpha = alpha; }
		public float GetInheritedAlpha() {
			float alpha = m_Alpha;
			for (Transform t = transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null) alpha *= group.alpha;
			}
			return alpha;
		}

		public void SetMesh(Mesh mesh) { m_Mesh = mesh; }
		public void SetMaterial(Material material, int index) {
			if (materialCount <= index) materialCount = index + 1;
			m_Materials[index] = material;
		}
		public void SetMaterial(Material material, Texture texture) {
			SetMaterial(material, 0);
			m_Texture = texture;
		}
		public Material GetMaterial() { return GetMaterial(0); }
		public Material GetMaterial(int index) { return index < m_Materials.Count ? m_Materials[index] : null; }
		public void SetTexture(Texture texture) { m_Texture = texture; }
		public void SetAlphaTexture(Texture texture) { }
		public void EnableRectClipping(Rect rect) { }
		public void DisableRectClipping() { }
		public void Clear() {
			m_Mesh = null;
			m_Texture = null;
			m_Materials.Clear();
		}
	}
}
