// A stand-in for the Unity engine (not Unity): QualitySettings, AudioListener, TextAlignment and TextAnchor.

namespace UnityEngine
{
	public sealed class QualitySettings
	{
		/// <summary>
		/// Stored only; Unity applies vsync.
		/// </summary>
		public static int vSyncCount { get; set; } = 1;
	}

	public sealed class AudioListener
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

	public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
