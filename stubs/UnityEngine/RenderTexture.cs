// Stand-in for the Unity engine: RenderTexture and its descriptor; it has a size and format and receives no drawing.
using System.Collections.Generic;
using UnityEngine.Experimental.Rendering;

namespace UnityEngine {
	public enum RenderTextureFormat {
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Default = 7,
		DefaultHDR = 9,
		ARGBFloat = 11,
		RFloat = 14,
		RHalf = 15,
		R8 = 16
	}

	public enum RenderTextureReadWrite {
		Default = 0,
		Linear = 1,
		sRGB = 2
	}

	public struct RenderTextureDescriptor {
		public RenderTextureDescriptor(int width, int height, RenderTextureFormat colorFormat) : this(width, height, colorFormat, 0) { }
		public RenderTextureDescriptor(int width, int height, RenderTextureFormat colorFormat, int depthBufferBits) : this() {
			this.width = width;
			this.height = height;
			this.colorFormat = colorFormat;
			this.depthBufferBits = depthBufferBits;
			msaaSamples = 1;
			useMipMap = false;
			autoGenerateMips = true;
		}

		public int width { get; set; }
		public int height { get; set; }
		public RenderTextureFormat colorFormat { get; set; }
		public int depthBufferBits { get; set; }
		public int msaaSamples { get; set; }
		public bool useMipMap { get; set; }
		public bool autoGenerateMips { get; set; }
	}

	public class RenderTexture : Texture {
		static readonly List<RenderTexture> s_TemporaryPool = new List<RenderTexture>();

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) {
			m_Width = width;
			m_Height = height;
			this.depth = depth;
			this.format = format;
			antiAliasing = 1;
		}
		public RenderTexture(RenderTextureDescriptor desc) : this(desc.width, desc.height, desc.depthBufferBits, desc.colorFormat) {
			antiAliasing = desc.msaaSamples;
			useMipMap = desc.useMipMap;
			autoGenerateMips = desc.autoGenerateMips;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int antiAliasing { get; set; }
		public bool useMipMap { get; set; }
		public bool autoGenerateMips { get; set; } = true;
		public GraphicsFormat depthStencilFormat { get; set; }

		/// <summary>
		/// These always report success and do nothing, whereas in Unity IsCreated is false until
		/// Create runs or the texture is first used.
		/// </summary>
		public bool IsCreated() { return true; }
		public bool Create() { return true; }
		public void Release() { }

		public static RenderTexture active { get; set; }

		// Temporary textures are pooled by size and format, as in the engine.
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing) {
			RenderTexture rt = s_TemporaryPool.Find(t => t.width == width && t.height == height && t.depth == depthBuffer && t.format == format && t.antiAliasing == antiAliasing);
			if (rt != null) {
				s_TemporaryPool.Remove(rt);
				return rt;
			}
			return new RenderTexture(width, height, depthBuffer, format) { antiAliasing = antiAliasing };
		}

		public static void ReleaseTemporary(RenderTexture temp) {
			if (temp != null && !s_TemporaryPool.Contains(temp)) s_TemporaryPool.Add(temp);
		}
	}
}

namespace UnityEngine.Experimental.Rendering {
	public enum GraphicsFormat {
		None = 0,
		D16_UNorm = 90,
		D24_UNorm_S8_UInt = 92,
		D32_SFloat = 93
	}
}
