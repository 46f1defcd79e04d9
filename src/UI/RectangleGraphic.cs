/*
 * Draws a rectangle with per-corner radii, a stroke and a background color as one quad, leaving
 * the shape to a dedicated material. All lengths are scaled to canvas units and packed into the
 * vertices' texture coordinates: uv0 holds the corner's normalized position and the size, uv1 the
 * radii, uv2 the stroke color, alpha and thickness, and uv3 the background color and alpha. Each
 * property setter marks vertices dirty when Helper.Set returns true.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
	public class RectangleGraphic : ProceduralGraphic
	{
		/// <summary>
		/// One scratch array shared by every instance; PopulateMesh overwrites all four entries
		/// before each AddUIVertexQuad call.
		/// </summary>
		private static readonly UIVertex[] _quad = new UIVertex[4];

		[SerializeField]
		private Color _backgroundColor = Color.white;

		[SerializeField]
		private Vector4 _radius;

		[SerializeField]
		private Color _strokeColor = Color.black;

		[SerializeField]
		private float _strokeThickness;

		public Color BackgroundColor
		{
			get => _backgroundColor;
			set
			{
				if (Helper.Set(ref _backgroundColor, value))
				{
					_backgroundColor = value;
					SetVerticesDirty();
				}
			}
		}

		public Vector4 Radius
		{
			get => _radius;
			set
			{
				if (Helper.Set(ref _radius, value))
				{
					_radius = value;
					SetVerticesDirty();
				}
			}
		}

		public Color StrokeColor
		{
			get => _strokeColor;
			set
			{
				if (Helper.Set(ref _strokeColor, value))
				{
					_strokeColor = value;
					SetVerticesDirty();
				}
			}
		}

		public float StrokeThickness
		{
			get => _strokeThickness;
			set
			{
				if (Helper.Set(ref _strokeThickness, value))
				{
					_strokeThickness = value;
					SetVerticesDirty();
				}
			}
		}

		protected override AdditionalCanvasShaderChannels RequiredCanvasShaderChannels =>
			AdditionalCanvasShaderChannels.TexCoord1 |
			AdditionalCanvasShaderChannels.TexCoord2 |
			AdditionalCanvasShaderChannels.TexCoord3;

		protected override Material GetMaterial() => R.Materials.UI.RectangleGraphicMaterial;

		protected override void PopulateMesh(VertexHelper vh)
		{
			Rect rect = GetPixelAdjustedRect();

			var dpi = canvas?.referencePixelsPerUnit ?? 100f;
			Vector2 size = new Vector2(rect.width, rect.height) / dpi;
			Vector4 radius = _radius / dpi;
			float strokeThickness = _strokeThickness / dpi;

			Vector4 uv2 = new Vector4(((Color32)_strokeColor).ToFloat(),
				_strokeColor.a, strokeThickness);
			Vector4 uv3 = new Vector4(((Color32)_backgroundColor).ToFloat(),
				_backgroundColor.a);

			for (int i = 0; i < 4; i++)
			{
				// Each corner radius is capped at half the shorter side, in canvas units; e.g. a
				// 100x40 rect at 100 pixels per unit gives size (1, 0.4), so a 30 px radius (0.3)
				// becomes 0.2.
				radius[i] = Mathf.Min(radius[i], Mathf.Min(size.x / 2, size.y / 2));
			}

			_quad[0] = new UIVertex
			{
				color = color,
				position = new Vector2(rect.xMin, rect.yMin),
				uv0 = new Vector4(0, 0, size.x, size.y),
				uv1 = radius,
				uv2 = uv2,
				uv3 = uv3,
				tangent = DefaultTangent
			};
			_quad[1] = new UIVertex
			{
				color = color,
				position = new Vector2(rect.xMin, rect.yMax),
				uv0 = new Vector4(0, 1, size.x, size.y),
				uv1 = radius,
				uv2 = uv2,
				uv3 = uv3,
				tangent = DefaultTangent
			};
			_quad[2] = new UIVertex
			{
				color = color,
				position = new Vector2(rect.xMax, rect.yMax),
				uv0 = new Vector4(1, 1, size.x, size.y),
				uv1 = radius,
				uv2 = uv2,
				uv3 = uv3,
				tangent = DefaultTangent
			};
			_quad[3] = new UIVertex
			{
				color = color,
				position = new Vector2(rect.xMax, rect.yMin),
				uv0 = new Vector4(1, 0, size.x, size.y),
				uv1 = radius,
				uv2 = uv2,
				uv3 = uv3,
				tangent = DefaultTangent
			};

			vh.AddUIVertexQuad(_quad);
		}
	}
}
