/*
 * Shows a deposit's item icon with a tooltip of its name and floored, simplified amount; when
 * interactive, a click moves the camera to the deposit's position.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Deposits;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class RegionDetailsWindowResourceItem : MonoBehaviour
	{
		public RawImage Thumb;
		public Button Button;

		public void Initalize(Deposit deposit, bool interactible)
		{
			Thumb.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(deposit.Item));

			// The amount is floored before simplifying, so 12.9 is passed on as 12.
			Tooltip.For(this, StringHelper.FormatCountString(deposit.Item.DisplayName, StringHelper.Simplify(Mathf.FloorToInt(deposit.Count))));

			Button.interactable = interactible;
			if (interactible)
			{
				Button.onClick.AddListener(delegate { GameCameraViewHelper.TryGoTo(deposit.Position, 70f); });
			}
		}
	}
}
