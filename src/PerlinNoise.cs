/*
 * Serializable settings that sample Unity's Perlin noise at a seeded, scaled point. The result is
 * then reshaped through a cutout, an optional ridge, an easing curve and a final output range.
 */
using System;
using UnityEngine;

namespace QuateRel
{
	[Serializable]
	public class PerlinNoise
	{
		public float Scale = 1f;
		public Vector2 OutputRange = new Vector2(0, 1);

		public int Power = 1;
		public int SeedX;
		public int SeedZ;

		public NoiseOutputMode OutputMode;
		public bool Absolute;
		public float Cutout;
		public bool Inverted;

		public float GetFloat(float x, float z)
		{
			x += SeedX;
			z += SeedZ;

			var perlin = Mathf.PerlinNoise(x / Scale, z / Scale);

			// Values at or below Cutout become 0 and the rest stretch to fill 0 to 1: with Cutout
			// 0.5, an input of 0.75 becomes 0.5.
			perlin = Mathf.Lerp(0, 1, Mathf.InverseLerp(Cutout, 1, perlin));

			if (Absolute)
			{
				// Ridge: 0.5 maps to 1 and both ends map to 0 before Power is applied; OutputMode
				// can apply Power a second time.
				perlin = Mathf.Pow(1 - Mathf.Clamp01(Mathf.Abs(perlin - 0.5f) * 2), Power);
			}

			switch (OutputMode)
			{
				case NoiseOutputMode.PowerIn:
					perlin = Mathf.Pow(perlin, Power);
					break;
				case NoiseOutputMode.PowerOut:
					perlin = 1 - Mathf.Pow(1 - perlin, Power);
					break;
				case NoiseOutputMode.PowerInOut:
					// Eases each half separately. With Power 2, 0.25 doubles to 0.5, squares to
					// 0.25 and halves to 0.125.
					perlin *= 2;
					if (perlin < 1)
					{
						perlin = Mathf.Pow(perlin, Power);
					}
					else
					{
						perlin = 2 - Mathf.Pow(2 - perlin, Power);
					}

					perlin /= 2;
					break;
				case NoiseOutputMode.PowerOutIn:
					perlin *= 2;
					if (perlin < 1)
					{
						perlin = 1f - Mathf.Pow(1 - perlin, Power);
					}
					else
					{
						perlin = 1 + Mathf.Pow(perlin - 1, Power);
					}

					perlin /= 2;
					break;
			}

			perlin = Mathf.Lerp(OutputRange.x, OutputRange.y, perlin);
			return perlin;
		}
	}
}
