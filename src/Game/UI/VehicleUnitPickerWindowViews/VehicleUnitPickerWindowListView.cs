/*
 * Creates and sizes the row views for the vehicle unit picker list. Vehicle unit items get 150×220
 * cards. Separators get 32-high rows that span the available width. Each view is instantiated from
 * its prefab and initialized before it is returned.
 */
using System;
using UnityEngine;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowListView : ListView<VehicleUnitPickerWindowItemBase, VehicleUnitPickerWindowItemViewBase>
    {
        public static readonly int ItemWidth = 150;

        protected override VehicleUnitPickerWindowItemViewBase CreateItemView(Type concreteItemType)
        {
            if (concreteItemType == typeof(VehicleUnitPickerWindowItem))
            {
                var prefab = R.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowItem;
                var itemView = UnityEngine.Object.Instantiate(prefab);
                itemView.Initialize();
                return itemView;
            }

            if (concreteItemType == typeof(VehicleUnitPickerWindowSeparator))
            {
                var prefab = R.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowSeparator;
                var itemView = UnityEngine.Object.Instantiate(prefab);
                itemView.Initialize();
                return itemView;
            }

            // Any item type other than these two throws, so each new row type needs its own branch
            // here.
            throw new ArgumentOutOfRangeException(nameof(concreteItemType), concreteItemType, null);
        }

        protected override int GetItemViewHeight(VehicleUnitPickerWindowItemBase item)
        {
            if (item is VehicleUnitPickerWindowItem)
                return 220;

            return 32;
        }

        protected override int GetItemViewWidth(VehicleUnitPickerWindowItemBase item)
        {
            // Separators stretch across the whole list, while unit cards keep the shared fixed
            // width.
            return item is VehicleUnitPickerWindowItem
                ? ItemWidth
                : GetAvailableWidth();
        }
    }
}
