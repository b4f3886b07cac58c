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

		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = s_rng.NextDouble() * 2.0 * Math.PI, r = Math.Sqrt(value);
				return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = s_rng.NextDouble() * 2.0 - 1.0, a = s_rng.NextDouble() * 2.0 * Math.PI, r = Math.Sqrt(1.0 - z * z);
				return new Vector3((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r), (float)z);
			}
		}

		public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }
	}
}
