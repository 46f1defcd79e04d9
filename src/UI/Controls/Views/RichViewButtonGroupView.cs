/*
 * Instantiates one button view per button in the group, in list order, under this transform,
 * rounding only the first button's top corners and the last button's bottom corners.
 */
using UnityEngine;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewButtonGroupView : MonoBehaviour
	{
		public void Initialize(RichView.ButtonGroup buttonGroup)
		{
			for (var i = 0; i < buttonGroup.Buttons.Count; i++)
			{
				var buttonModel = buttonGroup.Buttons[i];
				// A group of one button gets Top | Bottom; buttons in the middle get None.
				var corners = GetCorners(i == 0, i == buttonGroup.Buttons.Count - 1);
				Instantiate(R.UI.RichView.RichViewButtonView, transform).Initialize(buttonModel, corners);
			}
		}

		private static PanelCorners GetCorners(bool isFirst, bool isLast)
		{
			var corners = PanelCorners.None;

			if (isFirst)
			{
				corners |= PanelCorners.Top;
			}
			if (isLast)
			{
				corners |= PanelCorners.Bottom;
			}

			return corners;
		}
	}
}
