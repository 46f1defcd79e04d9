// Stand-in for the Unity engine: Font; there are no glyphs here, so a font is a name and a size and measures every
// character at half its point size.
using System;

namespace UnityEngine {
	public struct CharacterInfo {
		public int index;
		public int size;
		public FontStyle style;
		public int advance { get; set; }
	}

	public sealed class Font : Object {
		public Font() { }
		public Font(string name) { this.name = name; }

		public static event Action<Font> textureRebuilt;

		public Material material { get; set; }
		public int fontSize { get; internal set; } = 16;

		public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname) { fontSize = size }; }

		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style) {
			if (size <= 0) size = fontSize;
			info = new CharacterInfo { index = ch, size = size, style = style, advance = (int)Math.Round(size * 0.5f) };
			return true;
		}
	}
}
