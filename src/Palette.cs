/*
 * Holds a square grid of palette materials and uploads their colours and surface values into
 * render textures, one texel per entry. Entries are stored row by row, so an index, an (x, y) pair
 * and a texture UV all name the same cell. The write methods fill a colour array kept per instance
 * and pass it to WriteTexture. WriteTexture uses a compute buffer and shader material when compute
 * shaders are supported, and a temporary Texture2D otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QuateRel
{
	public class Palette
	{
		private static readonly int _paletteColorsPropertyID = Shader.PropertyToID("_PaletteColors");
		private static readonly int _resolutionPropertyID = Shader.PropertyToID("_Resolution");
		private static Material _writeMaterial;

		private Color[] _writeArray;

		public Palette([NotNull] IEnumerable<PaletteMaterial> materials)
		{
			if (materials == null)
			{
				throw new ArgumentNullException(nameof(materials));
			}

			var materialArray = materials.ToArray();
			var materialCount = materialArray.Length;
			// The count must be a perfect square. 16 gives resolution 4 and passes. 10 gives
			// ceil(3.16) = 4 and throws, because 16 is not 10. An empty sequence gives 0 and is
			// accepted.
			var resolution = GetNearestSquareResolution(materialCount);

			if (resolution * resolution != materialCount)
			{
				throw new ArgumentException("Palette must be square.");
			}

			Resolution = resolution;
			Materials = materialArray;
		}

		public Palette(int resolution)
		{
			Resolution = resolution;
			Materials = new PaletteMaterial[resolution * resolution];
		}

		public int Count => Materials.Length;
		public PaletteMaterial[] Materials { get; }
		public int Resolution { get; }

		public PaletteMaterial this[int index]
		{
			get => Materials[index];
			set => Materials[index] = value;
		}

		public PaletteMaterial this[int x, int y]
		{
			get => Materials[GetIndex(x, y)];
			set => Materials[GetIndex(x, y)] = value;
		}

		public static Palette Generate(int resolution)
		{
			var hues = Enumerable
				.Range(0, 8)
				.Select(x => x / 8f % 1)
				.ToArray();

			var count = resolution * resolution;

			// Lazy sequence that the constructor consumes with ToArray; it yields exactly
			// resolution squared entries, so the square check always passes.
			IEnumerable<PaletteMaterial> Iterator()
			{
				for (var i = 0; i < count; i++)
				{
					// Row parity picks the first four hues on even rows and the last four on odd
					// rows, and an even index mirrors the hue to 1 - h. With resolution 4, i = 0
					// gives 1 - 0 = 1, and i = 5 (row 1, odd index) gives hue slot 5, which is
					// 0.625.
					var even = i / resolution % 2 == 0;
					var odd = i % 2 == 0;

					var h = hues.CycleGet(even ? i % 4 : 4 + i % 4);

					if (odd)
					{
						h = 1 - h;
					}

					yield return new PaletteMaterial
					{
						Color = new HSV(h, 0.7f, 0.65f).ToColor()
					};
				}
			}

			return new Palette(Iterator());
		}

		public static int GetNearestSquareResolution(int materialCount)
		{
			return Mathf.CeilToInt(Mathf.Sqrt(materialCount));
		}

		public int GetIndex(int x, int y)
		{
			return x + y * Resolution;
		}

		public Vector2 IndexToUV(int index)
		{
			// Returns the texel centre. With resolution 4, index 6 is column 2, row 1, which gives
			// (0.625, 0.375). UVToIndex maps that back to 6 and clamps coordinates at or past 1 to
			// the last cell.
			var x = (index % Resolution + 0.5f) / Resolution;
			var y = (index / Resolution + 0.5f) / Resolution;

			return new Vector2(x, y);
		}

		public int UVToIndex(Vector2 uv)
		{
			var x = Mathf.Clamp((int) (uv.x * Resolution), 0, Resolution - 1);
			var z = Mathf.Clamp((int) (uv.y * Resolution), 0, Resolution - 1);

			return z * Resolution + x;
		}

		public void WriteMainTexture(RenderTexture texture, [CanBeNull] Func<Color, int, Color> preProcess = null)
		{
			var length = Materials.Length;
			var colors = GetWriteArray(length);

			for (var i = 0; i < length; i++)
			{
				var material = Materials[i];
				var color = material.Color.WithAlpha(material.CompanyTint);

				if (preProcess != null)
				{
					color = preProcess(color, i);
				}

				// Channels are divided by 255, so the colour and CompanyTint are read on a 0 to
				// 255 scale; preProcess sees them before this scaling.
				colors[i] = new Vector4(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
			}

			WriteTexture(texture, colors);
		}

		public void WriteSecondaryTexture(RenderTexture texture)
		{
			var length = Materials.Length;
			var colors = GetWriteArray(length);

			for (var i = 0; i < length; i++)
			{
				var material = Materials[i];

				// The Color32 to Color conversion scales each byte into the 0 to 1 range.
				colors[i] = new Color32(material.Glassiness, material.Specular, material.Smoothness, material.Emission);
			}

			WriteTexture(texture, colors);
		}

		public void WriteTextures(RenderTexture mainTexture, RenderTexture secondaryTexture)
		{
			WriteMainTexture(mainTexture);
			WriteSecondaryTexture(secondaryTexture);
		}

		private void BlitFromColorBuffer(RenderTexture target, Color[] colors)
		{
			if (!_writeMaterial)
			{
				_writeMaterial = new Material(R.Shaders.PaletteWriteShader);
			}

			// Stride 16 is four floats per Color; the using declaration releases the buffer when
			// the method returns, which is after the blit.
			using var buffer = new ComputeBuffer(colors.Length, 16);

			buffer.SetData(colors);
			_writeMaterial.SetBuffer(_paletteColorsPropertyID, buffer);
			_writeMaterial.SetFloat(_resolutionPropertyID, Resolution);

			// Blit changes the active render texture, so the previous one is restored afterwards.
			var active = RenderTexture.active;

			Graphics.Blit(null, target, _writeMaterial);
			RenderTexture.active = active;
		}

		private void BlitFromTexture2D(RenderTexture target, Color[] colors)
		{
			// Point filtering keeps each palette entry a separate, unblended texel.
			var temporary = new Texture2D(Resolution, Resolution, TextureFormat.RGBA32, false)
			{
				filterMode = FilterMode.Point
			};

			temporary.SetPixels(colors);
			temporary.Apply();

			var active = RenderTexture.active;

			Graphics.Blit(temporary, target);
			RenderTexture.active = active;

			Object.Destroy(temporary);
		}

		private Color[] GetWriteArray(int length)
		{
			// The array is created once, at the length of the first write. Materials is a fixed
			// array whose length never changes, so that length stays correct.
			return _writeArray ?? (_writeArray = new Color[length]);
		}

		private void WriteTexture(RenderTexture target, Color[] colors)
		{
			if (SystemInfo.supportsComputeShaders)
			{
				BlitFromColorBuffer(target, colors);
				return;
			}

			BlitFromTexture2D(target, colors);
		}
	}
}
