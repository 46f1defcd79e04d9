// Stand-in for the Unity engine: RenderTexture; it has a size and format and receives no drawing.
namespace UnityEngine {
	public enum RenderTextureFormat {
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Default = 7,
		ARGBFloat = 11,
		RFloat = 14,
		RHalf = 15,
		R8 = 16,
		DefaultHDR = 9
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) {
			m_Width = width;
			m_Height = height;
			this.depth = depth;
			this.format = format;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public bool IsCreated() { return true; }
		public bool Create() { return true; }
		public void Release() { }

		public static RenderTexture active { get; set; }
	}
}
