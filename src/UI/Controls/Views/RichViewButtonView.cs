/*
 * Fills a button prefab from a button model: it wires the click to the model's action, shows or
 * hides the icon, upper-cases the caption and sets which panel corners are rounded.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewButtonView : MonoBehaviour
	{
		public void Initialize(RichView.Button button, PanelCorners corners = PanelCorners.All)
		{
			// The lambda reads button.Action at click time, not when the listener is added.
			transform.GetComponent<Button>().onClick.AddListener(() => button.Action());

			var iconText = transform.Find<Text>("Icon");
			if (button.Icon.HasValue)
			{
				iconText.SetFontIcon(button.Icon.Value);
				if (button.IconColor.HasValue)
				{
					iconText.color = button.IconColor.Value;
				}
			}
			else
			{
				iconText.SetActive(false);
			}

			transform.Find<Text>("Text").text = button.Text.ToUpper();

			var background = transform.GetComponent<Panel>();
			background.EnabledCorners = corners;
		}
	}
}
