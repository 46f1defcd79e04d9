// Stand-in for the Unity engine: Texture and Texture2D as pixel data (GetPixel(s), SetPixel(s), LoadImage of PNG files).
using System;

namespace UnityEngine {
	public enum TextureFormat {
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		R16 = 9,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14,
		RHalf = 15,
		RGHalf = 16,
		RGBAHalf = 17,
		RFloat = 18,
		RGFloat = 19,
		RGBAFloat = 20,
		R8 = 63,
		RG16 = 62
	}

	public enum FilterMode {
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode {
		Repeat = 0,
		Clamp = 1,
		Mirror = 2,
		MirrorOnce = 3
	}

	public class Texture : Object {
		protected int m_Width;
		protected int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public float mipMapBias { get; set; }
		public int mipmapCount { get; protected set; } = 1;
	}

	public sealed class Texture2D : Texture {
		Color32[] m_Pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) {
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			mipmapCount = mipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
			m_Pixels = new Color32[Math.Max(0, width * height)];
		}

		static Texture2D s_White;
		static Texture2D Filled(Color32 c) {
			var t = new Texture2D(4, 4);
			for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = c;
			return t;
		}
		public static Texture2D whiteTexture { get { return s_White ?? (s_White = Filled(new Color32(255, 255, 255, 255))); } }

		int Index(int x, int y) {
			x = wrapMode == TextureWrapMode.Repeat ? ((x % m_Width) + m_Width) % m_Width : Mathf.Clamp(x, 0, m_Width - 1);
			y = wrapMode == TextureWrapMode.Repeat ? ((y % m_Height) + m_Height) % m_Height : Mathf.Clamp(y, 0, m_Height - 1);
			return y * m_Width + x;
		}

		public Color GetPixel(int x, int y) {
			if (m_Width == 0 || m_Height == 0) return Color.clear;
			return m_Pixels[Index(x, y)];
		}
		public void SetPixel(int x, int y, Color color) {
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}

		public Color[] GetPixels() {
			var result = new Color[m_Pixels.Length];
			for (int i = 0; i < result.Length; i++) result[i] = m_Pixels[i];
			return result;
		}

		public void SetPixels(Color[] colors) {
			int n = Math.Min(colors.Length, m_Pixels.Length);
			for (int i = 0; i < n; i++) m_Pixels[i] = colors[i];
		}
		public void SetPixels32(Color32[] colors) {
			int n = Math.Min(colors.Length, m_Pixels.Length);
			Array.Copy(colors, m_Pixels, n);
		}

		// Copies from the active render target, which nothing draws into here: the region reads as transparent black.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.clear);
		}

		// Uploading to the graphics card: nothing to do here.
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		/// <summary>
		/// Nothing is uploaded, and makeNoLongerReadable is ignored, so pixels stay readable; in
		/// Unity, reading them afterwards throws.
		/// </summary>
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		// Reads a PNG file's size and pixels; other image data leaves the texture as it is and returns false.
		public bool LoadImage(byte[] data) { return LoadImage(data, false); }
		/// <summary>
		/// Only PNG is decoded and markNonReadable is ignored; Unity's LoadImage also accepts JPG
		/// data.
		/// </summary>
		public bool LoadImage(byte[] data, bool markNonReadable) {
			int w, h;
			Color32[] pixels;
			if (!PngDecoder.TryDecode(data, out w, out h, out pixels)) return false;
			m_Width = w;
			m_Height = h;
			m_Pixels = pixels;
			return true;
		}

		public byte[] EncodeToPNG() { return PngDecoder.Encode(m_Width, m_Height, m_Pixels); }
	}
}
