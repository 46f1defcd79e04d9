/*
 * Pops up a list of a vehicle's schedule traverse orders below a target control. Each item shows
 * whether it is the current order. Choosing one applies it through RouteHelper.PropagateAction and
 * then closes the popup.
 */
using System;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabTraverseOrderPicker : ScrollablePopup
    {
        public static VehicleWindowScheduleTabTraverseOrderPicker Pick(RectTransform target,
            Vehicle vehicle)
        {
            // Anchors the popup at the target's bottom-left screen corner, shifted by (-6, 6).
            var offset = new Vector3(-6, 6);
            var position =
                UIManager.Current.RectTransformCornerToScreenPoint(target,
                    RectTransformCorner.BottomLeft) + offset;

            // The frame is filled before it is shown, and the overlay is shown along with it.
            var popup = UIManager.Current.CreateFrame<VehicleWindowScheduleTabTraverseOrderPicker>(position);
            popup.Initialize(vehicle);

            Overlay.ShowFor(popup);
            popup.Show();

            return popup;
        }

        private void Initialize(Vehicle vehicle)
        {
            Background = UIColors.Solid.HeroBackground;

            // One item per order: the selected flag compares against the vehicle's current order,
            // and the callback sets the new order inside WrapCallback.
            InstantiateItem().Initialize(
                FontIcon.FaSolid("\uf160"),
                VehicleScheduleTraverseOrder.Default.GetDisplayName(),
                S.ScheduleTraverseOrderDefaultDescription,
                vehicle.Schedule.TraverseOrder == VehicleScheduleTraverseOrder.Default,
                () => WrapCallback(() => RouteHelper.PropagateAction(vehicle,
                    v => v.Schedule.TraverseOrder = VehicleScheduleTraverseOrder.Default)));

            InstantiateItem().Initialize(
                FontIcon.Ketizoloto("\ue963"),
                VehicleScheduleTraverseOrder.BackAndForth.GetDisplayName(),
                S.ScheduleTraverseOrderBackAndForthDescription,
                vehicle.Schedule.TraverseOrder == VehicleScheduleTraverseOrder.BackAndForth,
                () => WrapCallback(() => RouteHelper.PropagateAction(vehicle,
                    v => v.Schedule.TraverseOrder = VehicleScheduleTraverseOrder.BackAndForth)));
        }

        private VehicleWindowScheduleTabTraverseOrderPickerItem InstantiateItem()
        {
            return Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabTraverseOrderPickerItem,
                ContentContainer);
        }

        /// <summary>
        /// Runs the chosen action first and then closes, so each pick closes the popup.
        /// </summary>
        private void WrapCallback(Action callback)
        {
            callback();
            Close();
        }
    }
}
