// Stand-in for the Unity engine: Image and RawImage, graphics showing a sprite or a texture, kept as data.
namespace UnityEngine.UI {
	public class Image : MaskableGraphic, ILayoutElement {
		public enum Type {
			Simple,
			Sliced
		}

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Type m_Type = Type.Simple;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite {
			get { return m_Sprite; }
			set {
				if (m_Sprite == value) {
					return;
				}
				m_Sprite = value;
				SetAllDirty();
			}
		}

		public Type type {
			get { return m_Type; }
			set {
				m_Type = value;
				SetVerticesDirty();
			}
		}

		/// <summary>How much of a filled image shows, from 0 to 1.</summary>
		public float fillAmount {
			get { return m_FillAmount; }
			set {
				m_FillAmount = Mathf.Clamp01(value);
				SetVerticesDirty();
			}
		}

		/// <summary>Clicks on pixels with less alpha than this pass through (kept as data; nothing is hit-tested here).</summary>
		public float alphaHitTestMinimumThreshold { get; set; }

		public override Texture mainTexture {
			get {
				if (m_Sprite != null && m_Sprite.texture != null) {
					return m_Sprite.texture;
				}
				return s_WhiteTexture;
			}
		}

		/// <summary>Sprite pixels per canvas unit: the sprite's pixels per unit over the canvas reference.</summary>
		private float pixelsPerUnit {
			get {
				float spritePixelsPerUnit = m_Sprite != null ? m_Sprite.pixelsPerUnit : 100f;
				Canvas c = canvas;
				float referencePixelsPerUnit = c != null ? c.referencePixelsPerUnit : 100f;
				return spritePixelsPerUnit / referencePixelsPerUnit;
			}
		}

		/// <summary>Sizes the RectTransform to the sprite's size in canvas units.</summary>
		public override void SetNativeSize() {
			RectTransform rt = rectTransform;
			if (m_Sprite == null || rt == null) {
				return;
			}
			Vector2 size = m_Sprite.rect.size / pixelsPerUnit;
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = size;
			SetAllDirty();
		}

		public virtual float minWidth => m_Type == Type.Sliced && m_Sprite != null ? (m_Sprite.border.x + m_Sprite.border.z) / pixelsPerUnit : 0f;

		public virtual float preferredWidth => m_Sprite == null ? 0f : m_Type == Type.Sliced ? minWidth : m_Sprite.rect.size.x / pixelsPerUnit;

		public virtual float flexibleWidth => -1f;

		public virtual float minHeight => m_Type == Type.Sliced && m_Sprite != null ? (m_Sprite.border.y + m_Sprite.border.w) / pixelsPerUnit : 0f;

		public virtual float preferredHeight => m_Sprite == null ? 0f : m_Type == Type.Sliced ? minHeight : m_Sprite.rect.size.y / pixelsPerUnit;

		public virtual float flexibleHeight => -1f;

		public virtual int layoutPriority => 0;

		public virtual void CalculateLayoutInputHorizontal() {
		}

		public virtual void CalculateLayoutInputVertical() {
		}
	}

	public class RawImage : MaskableGraphic {
		[SerializeField] private Texture m_Texture;
		[SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture {
			get { return m_Texture; }
			set {
				if (m_Texture == value) {
					return;
				}
				m_Texture = value;
				SetVerticesDirty();
				SetMaterialDirty();
			}
		}

		/// <summary>The part of the texture shown, in normalized texture coordinates.</summary>
		public Rect uvRect {
			get { return m_UVRect; }
			set {
				m_UVRect = value;
				SetVerticesDirty();
			}
		}

		public override Texture mainTexture => m_Texture != null ? m_Texture : s_WhiteTexture;
	}
}
