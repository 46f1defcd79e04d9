using System;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Rows of the builder window's sorting picker, one per available sort type. Clicking a row
    /// sorts by it ascending; clicking the current row again flips the order. The picker stays
    /// open so the flipped arrow can be seen, and closes through its overlay.
    /// </summary>
    public class BuilderWindowSortingPickerContent : MonoBehaviour
    {
        private static readonly (BuilderWindowSortingType Type, FontIcon Icon)[] SortingTypes =
        {
            (BuilderWindowSortingType.ByName, FontIcon.Fa6Solid("\uF15D")),
            (BuilderWindowSortingType.ByPrice, FontIcon.Fa6Solid("\uF155")),
            (BuilderWindowSortingType.BySize, FontIcon.Fa6Solid("\uF31E"))
        };

        private Action<BuilderWindowSortingType, BuilderWindowSortingOrder> _callback;
        private Func<(BuilderWindowSortingType, BuilderWindowSortingOrder)> _selectedSortingPredicate;

        public event Action<BuilderWindowSortingType, BuilderWindowSortingOrder> SortingChanged;

        public void Initialize(BuilderWindowSortingPicker picker, BuilderWindowSortingType availableBuilderWindowSortingTypes,
            Func<(BuilderWindowSortingType, BuilderWindowSortingOrder)> selectedSortingPredicate,
            Action<BuilderWindowSortingType, BuilderWindowSortingOrder> callback)
        {
            _selectedSortingPredicate = selectedSortingPredicate;
            _callback = callback;

            foreach (var (type, icon) in SortingTypes)
            {
                if ((availableBuilderWindowSortingTypes & type) != type)
                {
                    continue;
                }
                var item = Instantiate(R.Game.UI.BuilderWindow.BuilderWindowSortingPickerItem, transform);
                item.Initialize(this, type, icon, GetName(type), OnItemClicked);
            }

            // The rows show the current sorting as soon as the picker opens.
            var (selectedType, selectedOrder) = _selectedSortingPredicate();
            SortingChanged?.Invoke(selectedType, selectedOrder);
        }

        private static string GetName(BuilderWindowSortingType type)
        {
            switch (type)
            {
                case BuilderWindowSortingType.ByName:
                    return S.SortByName;
                case BuilderWindowSortingType.ByPrice:
                    return S.SortByPrice;
                case BuilderWindowSortingType.BySize:
                    return S.SortBySize;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        private void OnItemClicked(BuilderWindowSortingType type)
        {
            var (selectedType, selectedOrder) = _selectedSortingPredicate();
            var order = type == selectedType && selectedOrder == BuilderWindowSortingOrder.Ascending
                ? BuilderWindowSortingOrder.Descending
                : BuilderWindowSortingOrder.Ascending;
            _callback(type, order);
            SortingChanged?.Invoke(type, order);
        }
    }
}
