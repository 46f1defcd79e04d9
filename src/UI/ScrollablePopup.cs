/*
 * Interactable popup that instantiates the scrollable-content prefab inside the base layout group.
 * Its children are laid out by the vertical layout group on that prefab's content transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class ScrollablePopup : Popup
	{
		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			Interactable = true;
		}

		protected override HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform transform)
		{
			Transform main = Instantiate(
				R.UI.ScrollablePopupContent, base.SetupContentLayoutGroup(transform).transform).content;
			return main.GetComponent<VerticalLayoutGroup>();
		}
	}
}
