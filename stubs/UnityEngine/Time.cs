// A stand-in for the Unity engine (not Unity): Time (game time advanced by Engine.Step).
namespace UnityEngine
{
	public static class Time
	{
		internal static double frameTime, fixedTime, realTime, levelTime;
		internal static bool inFixed;
		static float delta, unscaledDelta;
		static int frames;

		public static float time { get { return (float)(inFixed ? fixedTime : frameTime); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Real time here is the unscaled sum of the step lengths passed to Advance, not the wall
		/// clock that Unity reads.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)realTime; } }
		public static float timeSinceLevelLoad { get { return (float)levelTime; } }
		public static int frameCount { get { return frames; } }

		internal static void Advance(float dt)
		{
			frames++;
			unscaledDelta = dt;
			delta = dt * timeScale;
			frameTime += delta;
			levelTime += delta;
			realTime += dt;
		}

		internal static void Reset()
		{
			frameTime = fixedTime = realTime = levelTime = 0;
			delta = unscaledDelta = 0f;
			frames = 0;
			inFixed = false;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
