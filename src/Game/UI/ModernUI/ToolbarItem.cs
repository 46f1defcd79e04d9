/*
 * Toolbar button visuals. A locked button drops its icon to 0.2 alpha right away. An active one
 * fades to full alpha and keeps its pressed color as its normal color. An inactive one fades to
 * 0.8 with a transparent background.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.ModernUI
{
	public class ToolbarItem : ToolbarItemBase
	{
		public Text Icon;
		public Button Button;
		public QuateRel.UI.Panel Panel;

		protected override void InvalidateAppearance()
		{
			if (Locked)
			{
				Icon.CrossFadeAlpha(0.2f, 0, true);
			}
			else
			{
				var colors = Button.colors;
				if (Action.IsActive)
				{
					Icon.CrossFadeAlpha(1f, 0.1f, true);
					// Making the pressed color the normal color keeps an active button looking
					// held down.
					colors.normalColor = colors.pressedColor;
					Button.colors = colors;
				}
				else
				{
					Icon.CrossFadeAlpha(0.8f, 0.1f, true);
					colors.normalColor = Color.white.WithAlpha(0);
					Button.colors = colors;
				}
			}
		}
	}
}
