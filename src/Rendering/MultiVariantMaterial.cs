/*
 * Builds and caches one material per combination of shader keywords, where the combination is an
 * enum used as bit flags. Each listed variant switches a keyword pair between its _ON and _OFF
 * forms. Textures set through SetTexture are stored, so every material receives them, whether it
 * is already cached or created later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Rendering
{
	public struct MaterialVariant<T> where T : Enum
	{
		public T Index;
		public string Keyword;

		public MaterialVariant(T index, string keyword)
		{
			Index = index;
			Keyword = keyword;
		}
	}

	public class MultiVariantMaterial<T> where T : Enum
	{
		private Shader _shader;
		private MaterialVariant<T>[] _variants;
		private Dictionary<T, Material> _cache = new Dictionary<T, Material>();
		private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

		public MultiVariantMaterial(Shader shader, params MaterialVariant<T>[] variants)
		{
			_shader = shader;
			_variants = variants;
		}

		public Material GetMaterial(T variantKeywords)
		{
			_cache.TryGetValue(variantKeywords, out var material);
			if (material == null)
			{
				material = CreateMaterial(variantKeywords);
				_cache[variantKeywords] = material;
			}

			return material;
		}

		public void SetTexture(string name, Texture texture)
		{
			// Setting the same name again replaces the stored texture. The texture goes to existing
			// materials and is kept for later ones.
			_textures[name] = texture;
			foreach (var material in _cache)
				material.Value.SetTexture(name, texture);
		}

		/// <summary>
		/// Only the materials are forgotten; stored textures stay and are applied to the materials
		/// that GetMaterial creates next.
		/// </summary>
		public void ClearCache()
		{
			_cache.Clear();
		}

		private Material CreateMaterial(T enabledKeywords)
		{
			var enabled = Convert.ToInt32(enabledKeywords);
			var material = new Material(_shader);

			foreach (var variant in _variants)
			{
				var index = Convert.ToInt32(variant.Index);
				// A variant is on when all of its bits are set: with enabled 5, index 4 matches
				// and index 2 does not, and an index of 0 always matches.
				if ((enabled & index) == index)
				{
					material.EnableKeyword($"{variant.Keyword}_ON");
					material.DisableKeyword($"{variant.Keyword}_OFF");
				}
				else
				{
					material.EnableKeyword($"{variant.Keyword}_OFF");
					material.DisableKeyword($"{variant.Keyword}_ON");
				}
			}

			foreach (var pair in _textures)
				material.SetTexture(pair.Key, pair.Value);

			return material;
		}
	}
}
