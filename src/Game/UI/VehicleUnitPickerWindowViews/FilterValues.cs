/*
 * Holds the picker's current filter choices (cargo, fuel type, reliability, recipe type and a pair
 * of couplings) and calls the constructor's callback after every change. The toggle methods switch
 * a criterion between one value and unset. The Is...Set checks treat an unset criterion as
 * matching anything, so a caller can test a candidate against every criterion without special
 * cases. ClearButCoupling resets all criteria except the couplings and fires the callback once.
 */
using System;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class FilterValues
    {
        /// <summary>
        /// Called after every setter, toggle and clear without a null check, so a null callback
        /// makes the first change throw.
        /// </summary>
        private readonly Action _onChangedCallback;
        private Item _cargo;
        private VehicleUnitType? _fuelType;
        private ReliabilityGrade? _reliability;
        private VehicleRecipeType? _vehicleRecipeType;

        public FilterValues(Action onChangedCallback)
        {
            _onChangedCallback = onChangedCallback;
        }

        public Item Cargo
        {
            get => _cargo;
            set => SetValue(ref _cargo, value);
        }

        public VehicleCoupling Coupling1 { get; private set; }
        public VehicleCoupling Coupling2 { get; private set; }

        public void ClearButCoupling()
        {
            _cargo = null;
            _vehicleRecipeType = null;
            _fuelType = null;
            _reliability = null;

            _onChangedCallback();
        }

        public bool IsFuelTypeSet(VehicleUnitType fuelType)
        {
            // An unset fuel type returns true, so with no selection every candidate passes.
            return _fuelType == null || _fuelType == fuelType;
        }

        /// <summary>
        /// The argument is nullable, so a candidate with no grade matches only when the filter is
        /// unset.
        /// </summary>
        public bool IsReliabilitySet(ReliabilityGrade? reliability)
        {
            return _reliability == null || _reliability == reliability;
        }

        public bool IsVehicleRecipeTypeSet(VehicleRecipeType vehicleRecipeType)
        {
            return _vehicleRecipeType == null || _vehicleRecipeType == vehicleRecipeType;
        }

        public void SetCouplings(VehicleCoupling coupling1, VehicleCoupling coupling2)
        {
            Coupling1 = coupling1;
            Coupling2 = coupling2;

            _onChangedCallback();
        }

        public void ToggleFuelType(VehicleUnitType fuelType)
        {
            // Toggling the value that is already selected clears it: a second toggle with the same
            // fuel type sets the filter back to null.
            SetValue(ref _fuelType, _fuelType == fuelType ? null : fuelType);
        }

        public void ToggleReliability(ReliabilityGrade reliability)
        {
            SetValue(ref _reliability, _reliability == reliability ? null : reliability);
        }

        public void ToggleVehicleRecipeType(VehicleRecipeType vehicleRecipeType)
        {
            SetValue(ref _vehicleRecipeType, _vehicleRecipeType == vehicleRecipeType ? null : vehicleRecipeType);
        }

        private void SetValue<T>(ref T field, T value)
        {
            field = value;
            _onChangedCallback();
        }
    }
}
