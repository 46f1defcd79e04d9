// Stand-in for the Unity engine: Text, a label kept as data; its layout sizes come from TextGenerator's estimate.
namespace UnityEngine.UI {
	public class Text : MaskableGraphic, ILayoutElement {
		[SerializeField] private Font m_Font;
		[SerializeField] private int m_FontSize = 14;
		[SerializeField] private FontStyle m_FontStyle = FontStyle.Normal;
		[SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] private bool m_AlignByGeometry;
		[SerializeField] private bool m_RichText = true;
		[SerializeField] private float m_LineSpacing = 1f;
		[SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
		[SerializeField] private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
		[SerializeField] protected string m_Text = "";

		public virtual string text {
			get { return m_Text; }
			set {
				string next = value ?? "";
				if (m_Text == next) {
					return;
				}
				m_Text = next;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public Font font {
			get { return m_Font; }
			set {
				m_Font = value;
				SetAllDirty();
			}
		}

		public int fontSize {
			get { return m_FontSize; }
			set {
				m_FontSize = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public FontStyle fontStyle {
			get { return m_FontStyle; }
			set {
				m_FontStyle = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public TextAnchor alignment {
			get { return m_Alignment; }
			set {
				m_Alignment = value;
				SetVerticesDirty();
			}
		}

		public bool alignByGeometry {
			get { return m_AlignByGeometry; }
			set {
				m_AlignByGeometry = value;
				SetVerticesDirty();
			}
		}

		public float lineSpacing {
			get { return m_LineSpacing; }
			set {
				m_LineSpacing = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public VerticalWrapMode verticalOverflow {
			get { return m_VerticalOverflow; }
			set {
				m_VerticalOverflow = value;
				SetVerticesDirty();
			}
		}

		public virtual float minWidth => 0f;

		/// <summary>The width of the longest line, unwrapped.</summary>
		public virtual float preferredWidth => TextGenerator.PreferredWidth(m_Text, m_RichText, m_FontSize);

		public virtual float flexibleWidth => -1f;

		public virtual float minHeight => 0f;

		/// <summary>The height of the text wrapped to the current width (unless it overflows horizontally).</summary>
		public virtual float preferredHeight {
			get {
				float wrapWidth = m_HorizontalOverflow == HorizontalWrapMode.Wrap ? GetPixelAdjustedRect().width : 0f;
				// Only the text, rich-text flag, font size and, for height, line spacing and wrap
				// width reach the estimate. Unity measures with the assigned font and font style
				// as well, so changing those does not change the layout sizes here.
				return TextGenerator.PreferredHeight(m_Text, m_RichText, m_FontSize, m_LineSpacing, wrapWidth);
			}
		}

		public virtual float flexibleHeight => -1f;

		public virtual int layoutPriority => 0;

		public virtual void CalculateLayoutInputHorizontal() {
		}

		public virtual void CalculateLayoutInputVertical() {
		}
	}
}
