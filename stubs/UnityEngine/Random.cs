// A stand-in for the Unity engine (not Unity): Random, one seedable System.Random underneath.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static int s_seed = Environment.TickCount;
		static System.Random s_rng = new System.Random(s_seed);

		public static int seed
		{
			get { return s_seed; }
			// A given seed yields System.Random's numbers, not Unity's.
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		public static float value { get { return s_rng.Next(0, 16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (max > min) return min + s_rng.Next(max - min);
			if (max < min) return min - s_rng.Next(min - max);
			return min;
		}
	}
}
