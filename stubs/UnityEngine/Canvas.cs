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
		static readonly List<WeakReference<Canvas>> s_All = new List<WeakReference<Canvas>>();

		Canvas() { s_All.Add(new WeakReference<Canvas>(this)); }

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

		// A root canvas in screen space covers the screen: its rectangle is the screen's size over the scale factor.
		// Its world units are screen pixels, so a screen-space camera canvas's camera is put where it sees the canvas
		// fill its view (Unity moves the canvas in front of the camera instead; the camera maps the same either way).
		static void FitRootCanvasesToScreen() {
			s_All.RemoveAll(w => !w.TryGetTarget(out Canvas c) || c.m_Destroyed);
			foreach (WeakReference<Canvas> w in s_All.ToArray()) {
				Canvas c;
				if (!w.TryGetTarget(out c) || !c.isActiveAndEnabled || c.renderMode == RenderMode.WorldSpace || c.rootCanvas != c) continue;
				var rt = c.transform as RectTransform;
				if (rt == null) continue;
				float scale = c.scaleFactor > 0f ? c.scaleFactor : 1f;
				var size = new Vector2(Screen.width / scale, Screen.height / scale);
				if (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera != null) {
					Camera camera = c.worldCamera;
					float distance = camera.orthographic ? 100f : Screen.height * 0.5f / (float)Math.Tan(camera.fieldOfView * Mathf.Deg2Rad * 0.5f);
					if (camera.orthographic) {
						camera.orthographicSize = Screen.height * 0.5f;
					}
					camera.transform.rotation = Quaternion.identity;
					camera.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, -distance);
				}
				if (rt.sizeDelta == size && rt.localScale == new Vector3(scale, scale, scale)) continue;
				rt.anchorMin = Vector2.zero;
				rt.anchorMax = Vector2.zero;
				rt.pivot = new Vector2(0.5f, 0.5f);
				rt.sizeDelta = size;
				rt.localScale = new Vector3(scale, scale, scale);
				rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			}
		}

		internal static void SendWillRenderCanvases() {
			FitRootCanvasesToScreen();
			Raise(preWillRenderCanvases);
			Raise(willRenderCanvases);
		}

		// An exception in one handler is logged and the others still run, as in the engine.
		static void Raise(WillRenderCanvases handlers) {
			if (handlers == null) return;
			foreach (WillRenderCanvases handler in handlers.GetInvocationList()) {
				try {
					handler();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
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
		/// <summary>
		/// This body and the two clipping methods below are empty, so the alpha texture and clip
		/// rectangle are dropped, unlike Unity, which uses them when drawing the element.
		/// </summary>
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
