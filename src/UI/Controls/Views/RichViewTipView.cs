/*
 * Styles a tip view by its type. Warning tips get one set of background, foreground and icon, and
 * every other type gets the second set. The foreground color goes to both the text and the icon
 * label. The background is a translucent tint on the "Container" graphic.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tools;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewTipView : MonoBehaviour
	{
		public void Initialize(RichView.Tip tip)
		{
			var colorForeground = GetForegroundColor(tip.Type);
			var colorBackground = GetBackgroundColor(tip.Type);
			var icon = GetIcon(tip.Type);

			var backgroundMask = transform.Find<Graphic>("Container");
			var text = transform.Find<Text>("Container/Text");
			var iconText = transform.Find<Text>("Container/Icon");

			backgroundMask.color = colorBackground;
			text.color = colorForeground;
			iconText.color = colorForeground;
			text.text = tip.Text;
			iconText.SetFontIcon(icon);
		}

		private Color GetBackgroundColor(RichView.TipType type)
		{
			// Only Warning is tested, so any other tip type falls through to the second color.
			// Alpha is 0.2 for Warning and 0.15 otherwise.
			var resultColor = type == RichView.TipType.Warning
				? ((Color)ColorHelper.FromHexString("ffb200")).WithAlpha(0.2f)
				: ((Color)ColorHelper.FromHexString("2fcad4")).WithAlpha(0.15f);

			return resultColor;
		}

		private Color GetForegroundColor(RichView.TipType type)
		{
			var resultColor = type == RichView.TipType.Warning
				? ColorHelper.FromHexString("984700")
				: ColorHelper.FromHexString("37707b");

			return resultColor;
		}

		private FontIcon GetIcon(RichView.TipType type)
		{
			var icon = type == RichView.TipType.Warning
				? FontIcon.FaSolid("\uF071")
				: FontIcon.FaRegular("\uF0EB");

			return icon;
		}
	}
}
