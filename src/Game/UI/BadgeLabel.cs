/*
 * Shows a row of icon-and-text badges on a Panel and passes background color and blur through to
 * that Panel. Each AddBadge call creates an icon Text and a text Text from templates under this
 * transform. Changing the background color also recolors every child Text against the new color.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	[RequireComponent(typeof(Panel))]
	public class BadgeLabel : MonoBehaviour
	{
		private Panel _panel;

		public Color BackgroundColor
		{
			get
			{
				return Panel.color;
			}
			set
			{
				// The equality check skips the scan of child Texts when the color is unchanged.
				if (Panel.color != value)
				{
					Panel.color = value;
					Text[] componentsInChildren = GetComponentsInChildren<Text>();
					for (int i = 0; i < componentsInChildren.Length; i++)
					{
						// Each Text gets the result of GetContrastForegroundColor for the new
						// background, with 0.3 as the second argument.
						componentsInChildren[i].color = ColorHelper.GetContrastForegroundColor(value, 30E-02f);
					}
				}
			}
		}

		public float BackgroundBlurAmount
		{
			get
			{
				return Panel.BlurAmount;
			}
			set
			{
				Panel.BlurAmount = value;
			}
		}

		/// <summary>
		/// Looks up the Panel guaranteed by RequireComponent on first access and caches it, so the
		/// properties work no matter which Unity callbacks have run.
		/// </summary>
		private Panel Panel => _panel ?? (_panel = GetComponent<Panel>());

		/// <summary>
		/// Either argument may be null. Each call appends two new children, icon first and then
		/// text, after any existing ones.
		/// </summary>
		public BadgeElements AddBadge(string icon = null, string text = null)
		{
			Text text2 = UnityEngine.Object.Instantiate(R.Game.UI.BadgeLabelIconTemplate, base.transform);
			Text text3 = UnityEngine.Object.Instantiate(R.Game.UI.BadgeLabelTextTemplate, base.transform);
			text2.text = icon;
			text3.text = text;
			return new BadgeElements
			{
				Icon = text2,
				Text = text3
			};
		}
	}
}
