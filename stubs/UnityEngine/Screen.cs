// A stand-in for the Unity engine (not Unity): Screen and Resolution (a 1280x720 window by default).
using System.Globalization;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0} x {1} @ {2}Hz", width, height, refreshRate); }
	}

	public sealed class Screen
	{
		static int s_width = 1280, s_height = 720, s_refresh = 60;

		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		public static bool fullScreen { get; set; }
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;

		public static Resolution[] resolutions
		{
			// A fixed list; Unity lists the display's supported modes.
			get { return new[] { Res(800, 600), Res(1024, 768), Res(1280, 720), Res(1366, 768), Res(1600, 900), Res(1920, 1080) }; }
		}

		internal static void Reset()
		{
			s_width = 1280; s_height = 720; s_refresh = 60;
			fullScreen = false; lockCursor = false; showCursor = true;
			QualitySettings.vSyncCount = 1;
			AudioListener.volume = 1f; AudioListener.pause = false;
		}

		static Resolution Res(int w, int h) { return new Resolution { width = w, height = h, refreshRate = s_refresh }; }

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, s_refresh); }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			// Applies at once; Unity applies the change at the end of the frame.
			s_width = width; s_height = height; fullScreen = fullscreen;
			if (preferredRefreshRate > 0) s_refresh = preferredRefreshRate;
		}
	}
}
