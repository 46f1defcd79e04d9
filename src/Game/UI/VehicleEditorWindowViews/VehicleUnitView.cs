/*
 * Sets up one vehicle unit's view: the storage picker button appears only when requested and the
 * unit has storages, and the wear indicator only when the unit's shared data has a reliability
 * value and its wear is above zero.
 */
using UnityEngine;
using QuateRel.Game.UI.VehicleWear;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class VehicleUnitView : MonoBehaviour
    {
        public CapacityPickerButton CapacityPickerButton;
        public VehicleUnitCheckbox Checkbox;

        public VehicleUnitCheckboxGroup CheckboxGroup { get; set; }

        public VehicleUnit VehicleUnit { get; private set; }

        public void Initialize(VehicleUnit unit, bool showStoragePicker)
        {
            VehicleUnit = unit;
            if (showStoragePicker && unit.HasStorages())
            {
                CapacityPickerButton.Initialize(VehicleUnit);
            }
            else
            {
                CapacityPickerButton.SetActive(false);
            }

            var vehicleWearIndicator = transform.Find<VehicleWearIndicator>("Top/Wear");
            // The result of SetActive decides whether the indicator is initialized and filled from
            // the unit.
            if (vehicleWearIndicator.SetActive(VehicleUnit.SharedData.Reliability.HasValue && VehicleUnit.Wear > 0f))
            {
                vehicleWearIndicator.Initialize();
                vehicleWearIndicator.Set(VehicleUnit);
            }
        }
    }
}
