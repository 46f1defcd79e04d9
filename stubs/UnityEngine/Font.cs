// Stand-in for the Unity engine: Font; there is no glyph rendering, so a font is a name, a size and a material.
namespace UnityEngine {
	public sealed class Font : Object {
		public Font() { }
		public Font(string name) { this.name = name; }

		public Material material { get; set; }
		public string[] fontNames { get; set; }
		public bool dynamic { get { return true; } }
		public int fontSize { get; internal set; } = 16;
		public int lineHeight { get { return fontSize; } }
		public int ascent { get { return fontSize * 4 / 5; } }

		public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname) { fontSize = size }; }
		public static string[] GetOSInstalledFontNames() { return new string[0]; }

		public bool HasCharacter(char c) { return true; }
		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
	}
}
