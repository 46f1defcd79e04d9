// Stand-in for the Unity engine: Random, one shared generator that InitState seeds.
using System;

namespace UnityEngine {
	public static class Random {
		static System.Random s_Generator = new System.Random();

		public static void InitState(int seed) { s_Generator = new System.Random(seed); }

		// 0..1 inclusive
		public static float value { get { return (float)(s_Generator.Next(0, 16777217) / 16777216.0); } }

		// min inclusive, max inclusive
		public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (maxInclusive - minInclusive) * value; }
		// min inclusive, max exclusive (min when the range is empty)
		public static int Range(int minInclusive, int maxExclusive) {
			if (maxExclusive <= minInclusive) return minInclusive;
			return s_Generator.Next(minInclusive, maxExclusive);
		}

		public static Vector2 insideUnitCircle {
			get {
				double angle = s_Generator.NextDouble() * Math.PI * 2.0;
				double r = Math.Sqrt(s_Generator.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r));
			}
		}
	}
}
