/*
 * One grid cell in the pick-replacee step: it shows icons for one consist's units, scaled and
 * wrapped to the page's cell width, and the number of vehicles that share the consist. Clicking
 * the cell passes the consist to the window as the vehicle to replace.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleReplacement
{
	public class CreateVehicleReplacementRecipeWindowPickReplaceeStepItem : MonoBehaviour
	{
		private VehicleConsist _consist;

		private CreateVehicleReplacementRecipeWindowPickReplaceeStep _page;

		private RectTransform _thumbsContainer;

		public void Initialize(CreateVehicleReplacementRecipeWindowPickReplaceeStep page, VehicleConsist consist, int count)
		{
			_page = page;
			_consist = consist;
			_thumbsContainer = base.transform.Find<RectTransform>("Body/Thumbs");
			VehicleReplacementWindowStoragesView vehicleReplacementWindowStoragesView = base.transform.Find<VehicleReplacementWindowStoragesView>("Body/Storages");
			// The storages view is shown and filled only when GroupByStorages is on, which matches
			// the page using full hashes as group keys in that mode.
			if (vehicleReplacementWindowStoragesView.SetActive(LazyManager<VehicleReplacementManager>.Current.Defaults.GroupByStorages))
			{
				vehicleReplacementWindowStoragesView.Initialize(consist, 8f);
			}
			base.transform.Find<Text>("Footer/Count/Value").text = count.Nicify();
			GetComponent<Button>().onClick.AddListener(OnClick);
			MakeThumbs();
		}

		private void MakeThumbs()
		{
			_thumbsContainer.Clear();
			// Icons are arranged to fit within the cell width, and the container is then resized
			// to the height they need.
			VehicleIconHelper.ArrangeResult arrangeResult = VehicleIconHelper.Arrange(_consist.Units, _thumbsContainer, _page.ThumbScale, _page.CellSize.x);
			_thumbsContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, arrangeResult.Height);
			// The mask is enabled only when the arrangement reports that the icons overflowed, so
			// icons that fit are never cut off.
			_thumbsContainer.GetComponent<RectMask2D>().enabled = arrangeResult.Clipped;
		}

		private void OnClick()
		{
			_page.Window.OnReplaceePicked(_consist);
		}
	}
}
