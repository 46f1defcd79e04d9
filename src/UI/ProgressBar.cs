/*
 * Draws a progress bar as one quad and leaves the fill drawing to a dedicated material, passing
 * every bar setting through extra vertex channels. The background is the Graphic's own color. Each
 * setter clamps its value where needed. It marks vertices dirty only on a real change, so the mesh
 * is rebuilt on the next canvas update.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
	[RequireComponent(typeof(CanvasRenderer))]
	public class ProgressBar : ProceduralGraphic
	{
		[SerializeField]
		private bool _inverseFillDirection;

		[SerializeField]
		private Color _fillColor = Color.green;

		[SerializeField]
		[Range(0f, 1f)]
		private float _progress;

		[SerializeField]
		private bool _roundFill;

		[SerializeField]
		private float _radius = 5f;

		public Color BackgroundColor
		{
			get => color;
			set => color = value;
		}

		public Color FillColor
		{
			get => _fillColor;
			set
			{
				if (_fillColor != value)
				{
					_fillColor = value;
					SetVerticesDirty();
				}
			}
		}

		public bool InverseFillDirection
		{
			get => _inverseFillDirection;
			set
			{
				if (_inverseFillDirection != value)
				{
					_inverseFillDirection = value;
					SetVerticesDirty();
				}
			}
		}

		public float Progress
		{
			get => _progress;
			set
			{
				value = Mathf.Clamp01(value);

				if (_progress != value)
				{
					_progress = value;
					SetVerticesDirty();
				}
			}
		}

		public float Radius
		{
			get => _radius;
			set
			{
				value = Mathf.Max(0, value);

				if (_radius != value)
				{
					_radius = value;
					SetVerticesDirty();
				}
			}
		}

		public bool RoundFill
		{
			get => _roundFill;
			set
			{
				if (_roundFill != value)
				{
					_roundFill = value;
					SetVerticesDirty();
				}
			}
		}

		protected override AdditionalCanvasShaderChannels RequiredCanvasShaderChannels =>
			AdditionalCanvasShaderChannels.TexCoord1 |
			AdditionalCanvasShaderChannels.TexCoord2 |
			AdditionalCanvasShaderChannels.TexCoord3;

		protected override Material GetMaterial() => R.Materials.UI.ProgressBarMaterial;

		protected override void PopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Rect rect = GetPixelAdjustedRect();
			// Sizes and radius are divided by the canvas's reference pixels per unit, or by 100
			// when there is no canvas; e.g. a 200x20 rect gives size (2, 0.2).
			var dpi = canvas?.referencePixelsPerUnit ?? 100f;

			Vector2 colors = new Vector2(
				((Color32)color).ToFloat(), ((Color32)_fillColor).ToFloat());
			Vector2 alphas = new Vector2(color.a, _fillColor.a);
			Vector2 size = new Vector2(rect.width, rect.height) / dpi;

			// Two flags travel as signs: a negative progress means inverse fill, and a negative
			// radius means round fill.
			float progress = _progress;
			if (_inverseFillDirection)
			{
				progress = -progress;
			}

			// The radius is capped at half the shorter side first; e.g. radius 5 on a 200x8 rect
			// becomes 4, or -4 with round fill.
			float radius = Mathf.Min(_radius, Mathf.Min(rect.width, rect.height) * 0.5f);
			if (_roundFill)
			{
				radius = -radius;
			}
			Vector2 pr = new Vector2(radius / dpi, progress);

			// The vertex colors are not tints: red and green mark each corner's x and y as 0 or
			// 255. The real colors are packed into the texture coordinates.
			vh.AddVert(rect.position, new Color32(0, 0, 0, 255),
				colors, alphas, size, pr, Vector3.zero, Vector4.zero);
			vh.AddVert(rect.position + new Vector2(0, rect.height), new Color32(0, 255, 0, 255),
				colors, alphas, size, pr, Vector3.zero, Vector4.zero);
			vh.AddVert(rect.position + rect.size, new Color32(255, 255, 0, 255),
				colors, alphas, size, pr, Vector3.zero, Vector4.zero);
			vh.AddVert(rect.position + new Vector2(rect.width, 0), new Color32(255, 0, 0, 255),
				colors, alphas, size, pr, Vector3.zero, Vector4.zero);

			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}
	}
}
