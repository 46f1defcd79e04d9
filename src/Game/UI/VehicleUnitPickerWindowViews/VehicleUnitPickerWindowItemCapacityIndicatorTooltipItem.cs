/*
 * Shows one storage's icon and its item name formatted with the capacity, at full opacity when
 * selected and at 0.3 alpha otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem : MonoBehaviour
    {
        public void Initialize(Storage capacity, bool selected)
        {
            transform.Find<RawImage>("ThumbContainer/Thumb").SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(capacity.Item));
            transform.Find<Text>("Text").text = StringHelper.FormatCountString(capacity.Item.DisplayName, capacity.Capacity);
            // Unmatched storages are dimmed rather than hidden, so the tooltip always lists every
            // storage it is given.
            transform.GetComponent<CanvasGroup>().alpha = selected ? 1 : 0.3f;
        }
    }
}
