/*
 * Blends a gradient skybox material between two others by interpolating a fixed set of sky, sun,
 * main color and anti-halo shader properties one at a time and writing each result into the target
 * material.
 */
using UnityEngine;

namespace QuateRel.Rendering
{
	public static class GradientSkyboxHelper
	{
		/// <summary>
		/// Both Lerp variants clamp t to 0..1, so with t = 0.25 a float going from 0 to 4 becomes
		/// 1, and any t above 1 gives the to value.
		/// </summary>
		public static void LerpSkybox(Material target, Material from, Material to, float t)
		{
			LerpColor(target, "_SkyColor1", from, to, t);
			LerpFloat(target, "_SkyExponent1", from, to, t);
			LerpColor(target, "_SkyColor2", from, to, t);
			LerpColor(target, "_SkyColor3", from, to, t);
			LerpFloat(target, "_SkyExponent2", from, to, t);
			LerpFloat(target, "_SkyIntensity", from, to, t);

			LerpFloat(target, "_SunIntensity", from, to, t);
			LerpFloat(target, "_SunAlpha", from, to, t);
			LerpFloat(target, "_SunBeta", from, to, t);

			LerpColor(target, "_Color1", from, to, t);
			LerpFloat(target, "_Intensity", from, to, t);
			LerpFloat(target, "_Exponent", from, to, t);

			LerpColor(target, "_AntiHaloColor", from, to, t);
			LerpFloat(target, "_AntiHaloIntensity", from, to, t);
			LerpFloat(target, "_AntiHaloExponent", from, to, t);
		}

		public static void LerpColor(Material target, string propertyName, Material from, Material to, float t)
		{
			target.SetColor(propertyName, Color.Lerp(from.GetColor(propertyName), to.GetColor(propertyName), t));
		}

		public static void LerpFloat(Material target, string propertyName, Material from, Material to, float t)
		{
			target.SetFloat(propertyName, Mathf.Lerp(from.GetFloat(propertyName), to.GetFloat(propertyName), t));
		}
	}
}
