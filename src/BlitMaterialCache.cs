/*
 * Holds two materials on the shared blit shader: a plain one, and one with the USE_LUT keyword and
 * a 3D lookup texture. OnInitialize creates both, Get picks one, and OnDeinitialize destroys both.
 */
using UnityEngine;
using static UnityEngine.Object;
using QuateRel.Game;

namespace QuateRel
{
	public class BlitMaterialCache : LazyManager<BlitMaterialCache>
	{
		private Material _material;

		private Material _materialLut;

		public Material Get(bool applyColorCorrection)
		{
			if (!applyColorCorrection)
				return _material;

			return _materialLut;
		}

		protected override void OnDeinitialize()
		{
			Destroy(_material);
			Destroy(_materialLut);
		}

		protected override void OnInitialize()
		{
			_material = new Material(R.Shaders.BlitShader);
			_materialLut = new Material(R.Shaders.BlitShader);
			_materialLut.EnableKeyword("USE_LUT");
			var lutTexture = R.Textures.Lut3d;
			var lutTextureSize = lutTexture.width;
			_materialLut.SetTexture(Shader.PropertyToID("_LutTex"), lutTexture);
			// For a LUT N texels wide, a scale of (N-1)/N and an offset of 1/(2N) map inputs 0..1
			// onto texel centres. For N=32 that gives 0.96875 and 0.015625.
			_materialLut.SetFloat(Shader.PropertyToID("_LutTex_Scale"), (lutTextureSize - 1) / (1f * lutTextureSize));
			_materialLut.SetFloat(Shader.PropertyToID("_LutTex_Offset"), 1 / (2f * lutTextureSize));
		}
	}
}
