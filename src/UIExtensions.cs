/*
 * Small extensions for UI graphics, hotkeys, rect corners and panels. The color cross-fade runs a
 * lerp through CoroutineRunner, started on the graphic itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel
{
	public static class UIExtensions
	{
		public static void CrossFadeGraphicAlpha(this Graphic graphic, float targetAlpha, float duration)
		{
			Color targetColor = graphic.color.WithAlpha(targetAlpha);
			graphic.CrossFadeGraphicColor(targetColor, duration);
		}

		public static void CrossFadeGraphicColor(this Graphic graphic, Color targetColor, float duration)
		{
			// The start color is captured once, so each step lerps from the color at the call
			// rather than the current one.
			Color from = graphic.color;
			if (!(targetColor == from))
			{
				// Coroutines cannot start on an inactive object, so in that case, or for a zero
				// duration, the color is set directly.
				if (duration == 0f || !graphic.gameObject.activeInHierarchy)
				{
					graphic.color = targetColor;
					return;
				}
				Action<float> update = delegate(float t)
				{
					graphic.color = Color.Lerp(from, targetColor, t);
				};
				graphic.StartCoroutine(CoroutineRunner.StartRepeat(duration, update, null));
			}
		}

		public static Hotkey WithModifier(this KeyCode key, KeyModifier modifier)
		{
			return new Hotkey(key, modifier);
		}

		public static Vector3[] GetWorldCorners(this RectTransform rectTransform)
		{
			// Unity fills the corners as bottom-left, top-left, top-right, bottom-right.
			Vector3[] array = new Vector3[4];
			rectTransform.GetWorldCorners(array);
			return array;
		}

		public static void SetColorAndBlurAmount(this Panel panel, PanelColor panelColor)
		{
			panelColor.Apply(panel);
		}
	}
}
