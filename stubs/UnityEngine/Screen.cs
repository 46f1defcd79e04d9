// Stand-in for the Unity engine: Screen, Cursor, QualitySettings, SystemInfo and RenderSettings for a headless display.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public enum FullScreenMode {
		ExclusiveFullScreen = 0,
		FullScreenWindow = 1,
		MaximizedWindow = 2,
		Windowed = 3
	}

	public struct RefreshRate {
		public uint numerator;
		public uint denominator;
		public double value { get { return denominator == 0 ? 0.0 : (double)numerator / denominator; } }
	}

	public struct Resolution {
		public int width { get; set; }
		public int height { get; set; }
		public RefreshRate refreshRateRatio { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRateRatio.value + "Hz"; }
	}

	public static class Screen {
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		/// <summary>
		/// The DPI is fixed at 96 and the refresh rate in currentResolution at 60 Hz, whatever the
		/// display is.
		/// </summary>
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; }
		public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.Windowed;

		public static Resolution currentResolution {
			get { return new Resolution { width = width, height = height, refreshRateRatio = new RefreshRate { numerator = 60, denominator = 1 } }; }
		}

		/// <summary>
		/// The new size applies at once and preferredRefreshRate is ignored; Unity switches
		/// resolution only when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, RefreshRate preferredRefreshRate) {
			Screen.width = width;
			Screen.height = height;
			fullScreenMode = fullscreenMode;
			fullScreen = fullscreenMode != FullScreenMode.Windowed;
		}
	}

	public enum CursorLockMode {
		None = 0,
		Locked = 1,
		Confined = 2
	}

	public enum CursorMode {
		Auto = 0,
		ForceSoftware = 1
	}

	public static class Cursor {
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	public static class QualitySettings {
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
	}

	public static class SystemInfo {
		public static bool supportsComputeShaders { get { return false; } }

		// A stable id for this machine and user.
		public static string deviceUniqueIdentifier {
			get {
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class RenderSettings {
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox { get; set; }
	}
}
