/*
 * UI graphic drawn with one shared FrostedGlass shader material, filled with the graphic color or
 * a gradient from it to Color2. Without a mask sprite it emits one quad over the rect; with one it
 * emits a quad over the sprite's padded area, or nine quads when the sprite has borders. Vertex
 * colors carry only RGB with alpha forced to 1, and the real alpha travels in uv1.x. Vertices and
 * indices go into static scratch lists that each OnPopulateMesh clears and hands to the
 * VertexHelper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

namespace QuateRel.UI
{
	[AddComponentMenu("UI/Frosted Glass")]
	public class FrostedGlass : MaskableGraphic
	{
		public enum Gradient
		{
			None,
			Horizontal,
			Vertical,
			Diagonal1,
			Diagonal2
		}

		private static readonly List<int> _indices = new List<int>();
		private static readonly List<UIVertex> _vertices = new List<UIVertex>();

		private static readonly Vector2[] _vertScratch = new Vector2[4];
		private static readonly Vector2[] _uvScratch = new Vector2[4];
		private static Material _material;

		[SerializeField]
		private Color _color2;

		[SerializeField]
		private Gradient _gradient;

		[SerializeField]
		[Range(0f, 1f)]
		private float _gradientBalance = 0.5f;

		[SerializeField]
		private Sprite _mask;

		public Color Color
		{
			get => color;
			set => color = value;
		}

		public Color Color2
		{
			get => _color2;
			set
			{
				if (_color2 != value)
				{
					_color2 = value;
					SetVerticesDirty();
				}
			}
		}

		/// <summary>
		/// Created lazily once and shared by every FrostedGlass instance.
		/// </summary>
		public override Material defaultMaterial
		{
			get
			{
				if (_material == null)
				{
					_material = new Material(R.Shaders.FrostedGlass);
				}

				return _material;
			}
		}

		public float GradientBalance
		{
			get => _gradientBalance;
			set
			{
				_gradientBalance = Mathf.Clamp01(value);
				SetVerticesDirty();
			}
		}

		public Gradient GradientType
		{
			get => _gradient;
			set => _gradient = value;
		}

		public override Texture mainTexture => Mask != null ? Mask.texture : null;

		public Sprite Mask
		{
			get => _mask;
			set
			{
				if (_mask != value)
				{
					_mask = value;
					SetAllDirty();
				}
			}
		}

		/// <summary>
		/// Anchors collapse to a point so sizeDelta becomes the actual size. A 200x100 mask with a
		/// pixels-per-unit ratio of 1 gives 200x100; with a ratio of 2 it gives 100x50.
		/// </summary>
		public override void SetNativeSize()
		{
			if (Mask != null)
			{
				var pixelsPerUnit = CalcPixelsPerUnit();
				var width = Mask.rect.width / pixelsPerUnit;
				var height = Mask.rect.height / pixelsPerUnit;
				rectTransform.anchorMax = rectTransform.anchorMin;
				rectTransform.sizeDelta = new Vector2(width, height);
				SetAllDirty();
			}
		}

		/// <summary>
		/// Ratio of the mask's pixels per unit to the canvas reference, each defaulting to 100. A
		/// 200 ppu sprite on a 100 reference canvas gives 2, halving its drawn size.
		/// </summary>
		protected float CalcPixelsPerUnit()
		{
			var num1 = 100f;
			if (Mask)
			{
				num1 = Mask.pixelsPerUnit;
			}
			var num2 = 100f;
			if (canvas)
			{
				num2 = canvas.referencePixelsPerUnit;
			}
			return num1 / num2;
		}

		protected override void OnCanvasHierarchyChanged()
		{
			base.OnCanvasHierarchyChanged();
			if (canvas != null)
			{
				// Enables the second UV channel that carries per-vertex alpha; without it that
				// data does not reach the shader.
				canvas.additionalShaderChannels |= AdditionalCanvasShaderChannels.TexCoord1;
			}
		}

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			_vertices.Clear();
			_indices.Clear();

			if (Mask == null)
			{
				PopulateWithColor();
			}
			else
			{
				PopulateWithSprite();
			}

			vh.AddUIVertexStream(_vertices, _indices);
		}

		/// <summary>
		/// Shrinks opposite borders proportionally when they do not fit: index 0 pairs left and
		/// right against width, index 1 bottom and top against height. Width 30 with borders 20 and
		/// 20 scales both by 0.75 to 15 each.
		/// </summary>
		private Vector4 GetAdjustedBorders(Vector4 border, Rect rect)
		{
			for (var index = 0; index <= 1; ++index)
			{
				var num = border[index] + border[index + 2];
				if (rect.size[index] < num && num != 0.0)
				{
					var num2 = rect.size[index] / num;
					border[index] *= num2;
					border[index + 2] *= num2;
				}
			}

			return border;
		}

		/// <summary>
		/// Maps the sprite's padding, as fractions of its pixel size, into the pixel-adjusted rect
		/// as xMin, yMin, xMax, yMax. A 100 px sprite with padding 10 left and 20 right spans 0.1
		/// to 0.8, so in a rect at x 0 with width 50 it runs from 5 to 40.
		/// </summary>
		private Vector4 GetDrawingDimensions()
		{
			var vector4 = Mask == null ? Vector4.zero : DataUtility.GetPadding(Mask);
			var size = Mask != null ? new Vector2(Mask.rect.width, Mask.rect.height) : Vector2.zero;
			var pixelAdjustedRect = GetPixelAdjustedRect();
			var num1 = Mathf.RoundToInt(size.x);
			var num2 = Mathf.RoundToInt(size.y);
			var vector4_1 = new Vector4(vector4.x / num1, vector4.y / num2, (num1 - vector4.z) / num1,
				(num2 - vector4.w) / num2);
			vector4_1 = new Vector4(pixelAdjustedRect.x + (pixelAdjustedRect.width * vector4_1.x),
				pixelAdjustedRect.y + (pixelAdjustedRect.height * vector4_1.y),
				pixelAdjustedRect.x + (pixelAdjustedRect.width * vector4_1.z),
				pixelAdjustedRect.y + (pixelAdjustedRect.height * vector4_1.w));
			return vector4_1;
		}

		/// <summary>
		/// Adds one quad; v and uv are (xMin, yMin, xMax, yMax), and vertices go bottom-left,
		/// top-left, top-right, bottom-right as indices 0 to 3.
		/// </summary>
		private void PopulateQuad(Vector4 v, Vector4 uv)
		{
			var baseColor = color;
			Color c1, c2, c3;
			var c0 = c3 = c2 = c1 = baseColor;
			switch (_gradient)
			{
				// Horizontal and vertical weights come from the quad's own uv values, so in the
				// unmasked 0..1 quad the left edge is color and the right Color2, and vertically
				// the top is color and the bottom Color2. GradientBalance is not used here.
				case Gradient.Horizontal:
					c1 = c0 = Color.Lerp(color, _color2, uv.x);
					c3 = c2 = Color.Lerp(color, _color2, uv.z);
					break;
				case Gradient.Vertical:
					c0 = c3 = Color.Lerp(color, _color2, 1f - uv.y);
					c1 = c2 = Color.Lerp(color, _color2, 1f - uv.w);
					break;
				// Diagonal gradients put color and Color2 on opposite corners and give the other
				// two corners the same blend at GradientBalance; with balance 0.5 that is the
				// midpoint.
				case Gradient.Diagonal1:
					c1 = color;
					c3 = _color2;
					c0 = Color.Lerp(c0, c3, _gradientBalance);
					c2 = Color.Lerp(c1, c3, _gradientBalance);
					break;
				case Gradient.Diagonal2:
					c0 = color;
					c2 = _color2;
					c1 = Color.Lerp(c1, c2, _gradientBalance);
					c3 = Color.Lerp(c0, c2, _gradientBalance);
					break;
			}

			var startIndex = _vertices.Count;
			_vertices.Add(new UIVertex
			{
				position = new Vector3(v.x, v.y),
				color = c0.WithAlpha(1f),
				uv0 = new Vector2(uv.x, uv.y),
				uv1 = new Vector2(c0.a, 0f),
			});
			_vertices.Add(new UIVertex
			{
				position = new Vector3(v.x, v.w),
				color = c1.WithAlpha(1f),
				uv0 = new Vector2(uv.x, uv.w),
				uv1 = new Vector2(c1.a, 0f),
			});
			_vertices.Add(new UIVertex
			{
				position = new Vector3(v.z, v.w),
				color = c2.WithAlpha(1f),
				uv0 = new Vector2(uv.z, uv.w),
				uv1 = new Vector2(c2.a, 0f),
			});
			_vertices.Add(new UIVertex
			{
				position = new Vector3(v.z, v.y),
				color = c3.WithAlpha(1f),
				uv0 = new Vector2(uv.z, uv.y),
				uv1 = new Vector2(c3.a, 0f),
			});

			// The edge shared by the two triangles joins the two blended corners: 1 to 3 for
			// Diagonal2, and 0 to 2 otherwise, which for Diagonal1 is its blended pair.
			if (_gradient == Gradient.Diagonal2)
			{
				_indices.Add(startIndex + 0);
				_indices.Add(startIndex + 1);
				_indices.Add(startIndex + 3);

				_indices.Add(startIndex + 1);
				_indices.Add(startIndex + 2);
				_indices.Add(startIndex + 3);
			}
			else
			{
				_indices.Add(startIndex + 0);
				_indices.Add(startIndex + 1);
				_indices.Add(startIndex + 2);

				_indices.Add(startIndex + 2);
				_indices.Add(startIndex + 3);
				_indices.Add(startIndex + 0);
			}
		}

		private void PopulateQuad(Vector2 posMin, Vector2 posMax, Vector2 uvMin, Vector2 uvMax) =>
			PopulateQuad(
				new Vector4(posMin.x, posMin.y, posMax.x, posMax.y),
				new Vector4(uvMin.x, uvMin.y, uvMax.x, uvMax.y));

		/// <summary>
		/// Builds four x and four y cut lines, from the padded outer edge through both borders to
		/// the far padded edge, converted from sprite pixels by the ppu ratio and offset by the
		/// rect origin. It then emits the 3x3 grid of quads, each with the matching outer and inner
		/// sprite UVs.
		/// </summary>
		private void PopulateWith9PatchSprite()
		{
			var outerUv = DataUtility.GetOuterUV(Mask);
			var innerUv = DataUtility.GetInnerUV(Mask);
			var padding = DataUtility.GetPadding(Mask);
			var border = Mask.border;
			var pixelAdjustedRect = GetPixelAdjustedRect();
			var pixelsPerUnit = CalcPixelsPerUnit();
			border = GetAdjustedBorders(border / pixelsPerUnit, pixelAdjustedRect);
			padding = padding / pixelsPerUnit;
			_vertScratch[0] = new Vector2(padding.x, padding.y);
			_vertScratch[3] = new Vector2(pixelAdjustedRect.width - padding.z, pixelAdjustedRect.height - padding.w);
			_vertScratch[1].x = border.x;
			_vertScratch[1].y = border.y;
			_vertScratch[2].x = pixelAdjustedRect.width - border.z;
			_vertScratch[2].y = pixelAdjustedRect.height - border.w;
			for (var index = 0; index < 4; ++index)
			{
				_vertScratch[index].x += pixelAdjustedRect.x;
				_vertScratch[index].y += pixelAdjustedRect.y;
			}

			_uvScratch[0] = new Vector2(outerUv.x, outerUv.y);
			_uvScratch[1] = new Vector2(innerUv.x, innerUv.y);
			_uvScratch[2] = new Vector2(innerUv.z, innerUv.w);
			_uvScratch[3] = new Vector2(outerUv.z, outerUv.w);
			for (var index1 = 0; index1 < 3; ++index1)
			{
				var index2 = index1 + 1;
				for (var index3 = 0; index3 < 3; ++index3)
				{
					var index4 = index3 + 1;
					PopulateQuad(
						new Vector2(_vertScratch[index1].x, _vertScratch[index3].y),
						new Vector2(_vertScratch[index2].x, _vertScratch[index4].y),
						new Vector2(_uvScratch[index1].x, _uvScratch[index3].y),
						new Vector2(_uvScratch[index2].x, _uvScratch[index4].y));
				}
			}
		}

		private void PopulateWithColor()
		{
			var pixelAdjustedRect = GetPixelAdjustedRect();
			var vector4 = new Vector4(pixelAdjustedRect.x, pixelAdjustedRect.y,
				pixelAdjustedRect.x + pixelAdjustedRect.width, pixelAdjustedRect.y + pixelAdjustedRect.height);
			PopulateQuad(vector4, new Vector4(0f, 0f, 1f, 1f));
		}

		private void PopulateWithSimpleSprite()
		{
			var drawingDimensions = GetDrawingDimensions();
			var outerUv = DataUtility.GetOuterUV(Mask);
			PopulateQuad(drawingDimensions, outerUv);
		}

		private void PopulateWithSprite()
		{
			// Any non-zero border selects nine-slice drawing.
			if (Mask.border.sqrMagnitude > 0.0)
			{
				PopulateWith9PatchSprite();
				return;
			}

			PopulateWithSimpleSprite();
		}
	}
}
