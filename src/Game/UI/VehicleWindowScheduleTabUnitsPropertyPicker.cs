/*
 * Pops up one row per unit of a units task's vehicle, anchored below a target control in the same
 * way as the other schedule pickers. Every row receives the same available-units list and the same
 * initial target-index list. The popup closes as soon as the vehicle is gone or any key is
 * pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabUnitsPropertyPicker : ScrollablePopup
    {
        private UnitsTask _task;
        private ImmutableList<VehicleUnit> _units;
        private List<int> _unitIndexes;

        public static VehicleWindowScheduleTabUnitsPropertyPicker Pick(RectTransform target,
            UnitsTask task)
        {
            var offset = new Vector3(-6, 6);
            var position =
                UIManager.Current.RectTransformCornerToScreenPoint(target,
                    RectTransformCorner.BottomLeft) + offset;

            var popup = UIManager.Current.CreateFrame<VehicleWindowScheduleTabUnitsPropertyPicker>(position);
            popup.Initialize(task);

            Overlay.ShowFor(popup);
            popup.Show();

            return popup;
        }

        private void Initialize(UnitsTask task)
        {
            _task = task;
            _units = task.GetAvailableUnits();
            _unitIndexes = task.GetTargetUnitIndexesCopy();
            // Iterates all vehicle units, not only the available ones; rows for unavailable units
            // are shown dimmed and cannot be toggled.
            for (var i = 0; i < task.Vehicle.Units.Count; i++)
            {
                var unit = task.Vehicle.Units[i];
                AddItem(i, unit);
            }
        }

        private void AddItem(int index, VehicleUnit unit)
        {
            var item = Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.
                VehicleWindowScheduleTabUnitsPropertyPickerItem, ContentContainer);
            item.Initialize(index, unit, _task, _units, _unitIndexes);
        }

        public void Update()
        {
            // Closing on any key lets the keyboard dismiss the popup.
            if (_task.Vehicle == null || InputHelper.AnyKey) Close();
        }
    }
}
