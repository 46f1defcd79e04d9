/*
 * Fills one tooltip line for a storage: the stored item's icon, plus its name formatted together
 * with the nicified count and capacity joined as count/capacity.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
	public class DepotWindowVehicleListItemStoragesViewTooltipItem : MonoBehaviour
	{
		public void Initialize(Storage storage)
		{		
			this.transform.Find<RawImage>("ThumbContainer/Thumb").SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(storage.Item));
			this.transform
				.Find<Text>("Text")
				.text = StringHelper.FormatCountString(storage.Item.DisplayName, StringHelper.Nicify(storage.Count) + "/" + StringHelper.Nicify(storage.Capacity));
		}
	}
}
