// Stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin); styles hold their settings
// and nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle {
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			name = other.name;
			alignment = other.alignment;
			fontStyle = other.fontStyle;
			fontSize = other.fontSize;
			font = other.font;
		}

		public string name { get; set; } = "";
		public TextAnchor alignment { get; set; }
		public FontStyle fontStyle { get; set; }
		public int fontSize { get; set; }
		public Font font { get; set; }
	}

	public sealed class GUISkin : ScriptableObject {
		readonly Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		public GUIStyle textArea { get { return GetStyle("textarea"); } }

		public GUIStyle GetStyle(string styleName) {
			string key = styleName.ToLowerInvariant();
			GUIStyle style;
			if (!m_Styles.TryGetValue(key, out style)) {
				style = new GUIStyle { name = styleName };
				m_Styles[key] = style;
			}
			return style;
		}
	}

	public static class GUI {
		static GUISkin s_Skin;

		public static GUISkin skin { get { return s_Skin ?? (s_Skin = ScriptableObject.CreateInstance<GUISkin>()); } }
		public static Color color { get; set; } = Color.white;

		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		/// <summary>
		/// No field is shown or edited, so the text always comes back unchanged, where Unity
		/// returns what the user typed.
		/// </summary>
		public static string TextArea(Rect position, string text) { return text; }
		public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
	}

	public static class GUILayout {
		public static void Space(float pixels) { }
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
	}

	public sealed class GUILayoutOption {
	}
}
