/*
 * Attaches a hover popup to a capacity indicator that lists every storage with its icon and count,
 * dimming those that do not match the filter. For only stores a factory on the PopupTarget. The
 * tooltip is created at the mouse position when that factory runs.
 */
using System.Collections.Generic;
using QuateRel.UI;
using UnityEngine;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowItemCapacityIndicatorTooltip : Popup
    {
        public static PopupTarget For(VehicleUnitPickerWindowItemCapacityIndicator target, IList<Storage> capacities, Item filterItem)
        {
            // The target is reused, so each call replaces the factory with one that captures the
            // latest storages and filter.
            var popupTarget = target.gameObject.GetOrAddComponent<PopupTarget>();
            popupTarget.PopupFactory = () =>
            {
                var popup = UIManager.Current.CreateFrame<VehicleUnitPickerWindowItemCapacityIndicatorTooltip>(Input.mousePosition);
                popup.Initialize(capacities, filterItem);
                return popup;
            };
            popupTarget.Delay = 0.7f;

            return popupTarget;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Background = Color.white;
            Padding = new RectOffset(4, 4, 4, 4);
        }

        private void Initialize(IList<Storage> capacities, Item filterItem)
        {
            for (int i = 0; i < capacities.Count; i++)
            {
                var storage = capacities[i];

                var item = Instantiate(R.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem, ContentContainer);
                // Storages that match the filter are marked selected; with no filter, every
                // storage is selected.
                item.Initialize(storage, filterItem == null || storage.Item == filterItem);
            }
        }
    }
}
