/*
 * Popup listing the stop behaviors a station task can have, with the current one marked. Pick
 * opens it next to a target rect over a clear overlay. Each item applies its behavior through
 * RouteHelper.PropagateRootTaskAction and then closes the popup. Default and non-stop are always
 * listed, and turn-around only for trains, where its label reads as switching direction when the
 * vehicle has both a front and a rear cab.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabStationBehaviorPropertyPicker : ScrollablePopup
    {
        private VehicleStationTask _task;

        public static VehicleWindowScheduleTabStationBehaviorPropertyPicker Pick(RectTransform target, VehicleStationTask task)
        {
            // Places the popup 6 units left of and 6 above the target's bottom-left corner.
            var offset = new Vector3(-6.0f, 6.0f);
            var position = UIManager.Current.RectTransformCornerToScreenPoint(target, RectTransformCorner.BottomLeft) + offset;
            var popup = UIManager.Current.CreateFrame<VehicleWindowScheduleTabStationBehaviorPropertyPicker>(position);
            popup.Initialize(task);
            Overlay.ShowFor(popup, Color.clear, true);
            popup.Show();
            return popup;
        }

        private bool BothCabs()
        {
            return _task.Vehicle.FrontCab && _task.Vehicle.RearCab;
        }

        private void Initialize(VehicleStationTask task)
        {
            _task = task;
            Background = UIColors.Solid.HeroBackground;

            InstantiateItem()
                .Initialize(
                    FontIcon.FaSolid("\uf160"),
                    S.VehicleWindowScheduleBehaviorDefault,
                    S.VehicleWindowScheduleBehaviorDefaultDescription,
                    task.Behavior == VehicleStationTaskBehavior.Default,
                    () => WrapCallback(x => x.Behavior = VehicleStationTaskBehavior.Default));

            InstantiateItem()
                .Initialize(
                    FontIcon.Ketizoloto("\ue962"),
                    S.VehicleWindowScheduleBehaviorNonStop,
                    S.VehicleWindowScheduleBehaviorNonStopDescription,
                    task.Behavior == VehicleStationTaskBehavior.NonStop,
                    () => WrapCallback(x => x.Behavior = VehicleStationTaskBehavior.NonStop));

            if (task.Vehicle is Train)
            {
                // The cab check picks the label once, when the popup is built.
                var bothCabs = BothCabs();
                InstantiateItem()
                    .Initialize(
                        FontIcon.FaSolid("\uf2f9"),
                        bothCabs ? S.VehicleWindowScheduleTabBehaviorSwitchDirection : S.TurnAround,
                        bothCabs ? S.VehicleWindowScheduleTabBehaviorExecuteOrdersSwitchDirection : S.VehicleWindowScheduleTabBehaviorExecuteOrdersTurnAround,
                        task.Behavior == VehicleStationTaskBehavior.TurnAround,
                        () => WrapCallback(x => x.Behavior = VehicleStationTaskBehavior.TurnAround));
            }
        }

        private VehicleWindowScheduleTabStationBehaviorPropertyPickerItem InstantiateItem()
        {
            return Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.StationBehaviorProperty.PickerItem, ContentContainer);
        }

        /// <summary>
        /// Every item's action goes through here, so the change and the close always happen
        /// together.
        /// </summary>
        private void WrapCallback(System.Action<VehicleStationTask> callback)
        {
            RouteHelper.PropagateRootTaskAction(_task, callback);
            Close();
        }
    }
}
