// Stand-in for the Unity engine: Graphic and MaskableGraphic, the drawable UI components, kept as data (nothing is drawn).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour {
		private static Material s_DefaultUI;

		[SerializeField]
		private Color m_Color = Color.white;

		[SerializeField]
		private bool m_RaycastTarget = true;

		// The colour a cross-fade or state transition last asked the renderer for.
		[NonSerialized] private Color m_CrossFadeColor = Color.white;

		/// <summary>A white texture, used when a graphic has no texture of its own.</summary>
		protected static Texture2D s_WhiteTexture => Texture2D.whiteTexture;

		public virtual Color color {
			get { return m_Color; }
			set {
				if (m_Color == value) {
					return;
				}
				m_Color = value;
				SetVerticesDirty();
			}
		}

		public virtual bool raycastTarget {
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public virtual Material defaultMaterial {
			get {
				if (s_DefaultUI == null) {
					s_DefaultUI = new Material(Shader.Find("UI/Default"));
				}
				return s_DefaultUI;
			}
		}

		public virtual Texture mainTexture => s_WhiteTexture;

		/// <summary>The nearest enabled Canvas at or above this object.</summary>
		public Canvas canvas {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Canvas c = t.GetComponent<Canvas>();
					if (c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

		public RectTransform rectTransform => transform as RectTransform;

		public virtual void SetAllDirty() {
			SetLayoutDirty();
			SetVerticesDirty();
			SetMaterialDirty();
		}

		/// <summary>Marks the layout this graphic belongs to for a rebuild at the next canvas update.</summary>
		public virtual void SetLayoutDirty() {
			if (IsActive()) {
				LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			}
		}

		/// <summary>Nothing is drawn here, so there is no mesh to rebuild.</summary>
		public virtual void SetVerticesDirty() {
		}

		/// <summary>Nothing is drawn here, so there is no material to rebuild.</summary>
		public virtual void SetMaterialDirty() {
		}

		/// <summary>The base graphic has no natural size; Image overrides this to its sprite's size.</summary>
		public virtual void SetNativeSize() {
		}

		/// <summary>Which mesh path the graphic asks for; nothing is drawn here, so it is kept as data.</summary>
		protected bool useLegacyMeshGeneration { get; set; } = true;

		/// <summary>Fills the mesh with one quad covering the rect, in the graphic's colour.</summary>
		protected virtual void OnPopulateMesh(VertexHelper vh) {
			Rect r = GetPixelAdjustedRect();
			Color32 color32 = color;
			vh.Clear();
			vh.AddVert(new Vector3(r.xMin, r.yMin), color32, new Vector2(0f, 0f));
			vh.AddVert(new Vector3(r.xMin, r.yMax), color32, new Vector2(0f, 1f));
			vh.AddVert(new Vector3(r.xMax, r.yMax), color32, new Vector2(1f, 1f));
			vh.AddVert(new Vector3(r.xMax, r.yMin), color32, new Vector2(1f, 0f));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		/// <summary>Hands the material and texture to the canvas renderer.</summary>
		protected virtual void UpdateMaterial() {
			CanvasRenderer renderer = canvasRenderer;
			if (renderer != null) {
				renderer.SetMaterial(defaultMaterial, mainTexture);
			}
		}

		public Rect GetPixelAdjustedRect() {
			RectTransform rt = rectTransform;
			return rt != null ? rt.rect : Rect.zero;
		}

		/// <summary>Snaps a point to whole pixels when the canvas is pixel perfect.</summary>
		public Vector2 PixelAdjustPoint(Vector2 point) {
			Canvas c = canvas;
			if (c == null || !c.pixelPerfect) {
				return point;
			}
			float scale = c.scaleFactor;
			if (scale <= 0f) {
				return point;
			}
			return new Vector2(Mathf.Round(point.x * scale) / scale, Mathf.Round(point.y * scale) / scale);
		}

		/// <summary>Sets the renderer's tint to the target at once (a fade has no frames to run over here).</summary>
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			Color next = targetColor;
			if (!useAlpha) {
				next.a = m_CrossFadeColor.a;
			}
			m_CrossFadeColor = next;
			CanvasRenderer renderer = canvasRenderer;
			if (renderer != null) {
				renderer.SetColor(next);
			}
		}

		/// <summary>Sets the renderer's alpha to the target at once.</summary>
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			m_CrossFadeColor.a = alpha;
			CanvasRenderer renderer = canvasRenderer;
			if (renderer != null) {
				renderer.SetAlpha(alpha);
			}
		}

		protected override void OnEnable() {
			base.OnEnable();
			SetAllDirty();
		}

		protected override void OnDisable() {
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			base.OnDisable();
		}
	}

	public abstract class MaskableGraphic : Graphic {
	}
}
