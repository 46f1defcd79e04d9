// Stand-in for the Unity engine: TextGenerator and TextGenerationSettings. There are no glyph metrics here, so text
// is laid out with an estimated advance of half the font size per character and a line height of the font size.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine {
	public struct TextGenerationSettings {
		public Font font;
		public int fontSize;
		public float lineSpacing;
		public bool richText;
		public float scaleFactor;
		public TextAnchor textAnchor;
		public bool alignByGeometry;
		public bool resizeTextForBestFit;
		public int resizeTextMinSize;
		public int resizeTextMaxSize;
		public bool updateBounds;
		public VerticalWrapMode verticalOverflow;
		public HorizontalWrapMode horizontalOverflow;
		public Vector2 generationExtents;
		public Vector2 pivot;
	}

	/// <summary>Lays a string out in lines and makes one quad of four vertices per visible character.</summary>
	public sealed class TextGenerator {
		private static readonly Regex s_RichTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

		private readonly List<UIVertex> m_Verts;
		private Rect m_RectExtents;

		public TextGenerator(int initialCapacity) {
			m_Verts = new List<UIVertex>(initialCapacity * 4);
		}

		/// <summary>The vertices of the last Populate, in pixels, four per visible character.</summary>
		public IList<UIVertex> verts => m_Verts;

		/// <summary>The area the last Populate's text covers, in pixels.</summary>
		public Rect rectExtents => m_RectExtents;

		public void Invalidate() {
			m_Verts.Clear();
			m_RectExtents = Rect.zero;
		}

		public bool Populate(string str, TextGenerationSettings settings) {
			Invalidate();
			float scale = settings.scaleFactor > 0f ? settings.scaleFactor : 1f;
			float fontSize = settings.fontSize * scale;
			float lineSpacing = settings.lineSpacing > 0f ? settings.lineSpacing : 1f;
			float lineHeight = fontSize * lineSpacing;
			Vector2 extents = settings.generationExtents * scale;
			float wrapWidth = settings.horizontalOverflow == HorizontalWrapMode.Wrap ? extents.x : 0f;
			List<string> lines = BreakLines(str, settings.richText, fontSize, wrapWidth);

			float blockWidth = 0f;
			foreach (string line in lines) {
				blockWidth = Mathf.Max(blockWidth, LineWidth(line, fontSize));
			}
			float blockHeight = lines.Count * lineHeight;
			float alignX = ((int)settings.textAnchor % 3) * 0.5f;
			float alignY = ((int)settings.textAnchor / 3) * 0.5f;
			float left = -settings.pivot.x * extents.x + (extents.x - blockWidth) * alignX;
			float top = (1f - settings.pivot.y) * extents.y - (extents.y - blockHeight) * alignY;
			m_RectExtents = new Rect(left, top - blockHeight, blockWidth, blockHeight);

			float advance = fontSize * 0.5f;
			for (int l = 0; l < lines.Count; l++) {
				string line = lines[l];
				float x = left + (blockWidth - LineWidth(line, fontSize)) * alignX;
				float y = top - l * lineHeight;
				foreach (char c in line) {
					if (!char.IsWhiteSpace(c)) {
						AddQuad(x, y - fontSize, advance, fontSize);
					}
					x += advance;
				}
			}
			return true;
		}

		public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context) {
			return Populate(str, settings);
		}

		/// <summary>The width of the text's longest line, in the same units as fontSize.</summary>
		internal static float PreferredWidth(string str, bool richText, float fontSize) {
			float width = 0f;
			foreach (string line in BreakLines(str, richText, fontSize, 0f)) {
				width = Mathf.Max(width, LineWidth(line, fontSize));
			}
			return width;
		}

		/// <summary>The height of the text wrapped at wrapWidth (no wrapping when 0 or less).</summary>
		internal static float PreferredHeight(string str, bool richText, float fontSize, float lineSpacing, float wrapWidth) {
			return BreakLines(str, richText, fontSize, wrapWidth).Count * fontSize * lineSpacing;
		}

		private static float LineWidth(string line, float fontSize) {
			return line.Length * fontSize * 0.5f;
		}

		/// <summary>Splits at newlines and, when wrapWidth is positive, wraps at spaces (or inside a word too long for a line).</summary>
		private static List<string> BreakLines(string str, bool richText, float fontSize, float wrapWidth) {
			List<string> lines = new List<string>();
			string text = str ?? "";
			if (richText) {
				text = s_RichTextTag.Replace(text, "");
			}
			int maxChars = wrapWidth > 0f && fontSize > 0f ? Mathf.Max(1, Mathf.FloorToInt(wrapWidth / (fontSize * 0.5f))) : int.MaxValue;
			foreach (string paragraph in text.Replace("\r", "").Split('\n')) {
				StringBuilder line = new StringBuilder();
				foreach (string word in paragraph.Split(' ')) {
					string rest = word;
					if (line.Length > 0 && line.Length + 1 + rest.Length > maxChars) {
						lines.Add(line.ToString());
						line.Clear();
					}
					if (line.Length > 0) {
						line.Append(' ');
					}
					while (line.Length + rest.Length > maxChars) {
						int take = maxChars - line.Length;
						line.Append(rest, 0, take);
						lines.Add(line.ToString());
						line.Clear();
						rest = rest.Substring(take);
					}
					line.Append(rest);
				}
				lines.Add(line.ToString());
			}
			return lines;
		}

		private void AddQuad(float x, float y, float width, float height) {
			Color32 white = new Color32(255, 255, 255, 255);
			m_Verts.Add(new UIVertex { position = new Vector3(x, y + height), color = white, uv0 = new Vector2(0f, 1f) });
			m_Verts.Add(new UIVertex { position = new Vector3(x + width, y + height), color = white, uv0 = new Vector2(1f, 1f) });
			m_Verts.Add(new UIVertex { position = new Vector3(x + width, y), color = white, uv0 = new Vector2(1f, 0f) });
			m_Verts.Add(new UIVertex { position = new Vector3(x, y), color = white, uv0 = new Vector2(0f, 0f) });
		}
	}
}
