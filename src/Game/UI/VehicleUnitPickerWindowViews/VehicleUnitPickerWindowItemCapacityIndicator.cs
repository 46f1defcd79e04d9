/*
 * Lays out one capacity badge per storage that passes the cargo filter, from left to right. It
 * reuses existing child badges, hides the unused ones, and then attaches a tooltip listing all
 * storages. Layout stops once the running x position reaches the indicator's width.
 */
using System.Collections.Generic;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowItemCapacityIndicator : MonoBehaviour
    {
        [SerializeField] private Transform _itemsContainer;

        public void Set(List<Storage> storages, Item filter)
        {
            var rectWidth = ((RectTransform) transform).rect.width;
            var x = 0f;

            var childCount = 0;

            // The check runs before each badge is placed, so the last badge may extend past the
            // edge. Storages after that point get no badge but still appear in the tooltip.
            for (int i = 0; i < storages.Count && x < rectWidth; i++)
            {
                var storage = storages[i];
                const int itemWidthMargin = 4;

                if (filter == null || storage.Item == filter)
                {
                    VehicleUnitPickerWindowItemCapacityIndicatorItem child;
                    // Reuses the child at index childCount when there is one; otherwise it
                    // instantiates a new badge.
                    if (_itemsContainer.childCount <= childCount)
                    {
                        child = Instantiate(R.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowItemCapacityIndicatorItem, _itemsContainer);
                    }
                    else
                    {
                        child = _itemsContainer.GetChild(childCount).GetComponent<VehicleUnitPickerWindowItemCapacityIndicatorItem>();
                        child.SetActiveFast(true);
                    }

                    child.Set(storage.Item, storage.Capacity, out var width);

                    var rectTransform = (RectTransform) child.transform;

                    LayoutHelper.Anchor(rectTransform, Anchoring.TopLeft);
                    rectTransform.anchoredPosition = new Vector2(x, 0);

                    var sizeDelta = rectTransform.sizeDelta;
                    sizeDelta.x = width;
                    rectTransform.sizeDelta = sizeDelta;

                    // Badges of width 30 and 40 are placed at x 0 and 34, which leaves x at 78.
                    x += width + itemWidthMargin;

                    childCount++;
                }
            }

            // Unused children stay in the hierarchy but are deactivated so later calls can reuse
            // them.
            for (int i = childCount; i < _itemsContainer.childCount; i++)
            {
                _itemsContainer.GetChild(i).SetActiveFast(false);
            }
            
            // The tooltip receives the full unfiltered list along with the filter, so it can dim
            // the storages that do not match.
            VehicleUnitPickerWindowItemCapacityIndicatorTooltip.For(this, storages, filter);
        }
    }
}
