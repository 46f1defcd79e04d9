/*
 * Fills the filter sidebar of the vehicle unit picker: a cargo picker and three checkbox groups
 * for recipe type, fuel type and reliability, all bound to one FilterValues object. Initialize
 * stores the filters, wires up the cargo picker, sets the group headers and fills the groups.
 * Invalidate can be called again later to rebuild the groups for new sets of available options.
 * Each checkbox gets two closures, one toggling its value in the filters and one reading whether
 * it is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowSidebarView : MonoBehaviour
    {
        public VehicleUnitPickerWindowCargoPicker CargoPicker;
        public VehicleUnitPickerWindowSidebarCheckboxGroup FuelTypeCheckboxGroup;
        public VehicleUnitPickerWindowSidebarCheckboxGroup ReliabilityCheckboxGroup;
        public VehicleUnitPickerWindowSidebarCheckboxGroup VehicleRecipeTypeCheckboxGroup;

        private FilterValues _filters;

        public void Initialize(FilterValues fitlers, ISet<VehicleRecipeType> vehicleRecipeTypes, ISet<VehicleUnitType> fuelTypes, ISet<ReliabilityGrade> reliabilities)
        {
            _filters = fitlers;

            // The lambdas read the _filters field when called, so they follow the FilterValues
            // stored last.
            CargoPicker.Initialize(x => { _filters.Cargo = x; }, () => _filters.Cargo);

            // Each group's child named Header holds its title, written in upper case.
            void SetHeader(VehicleUnitPickerWindowSidebarCheckboxGroup group, string value) => group.transform.Find<Text>("Header").text = value;
            SetHeader(VehicleRecipeTypeCheckboxGroup, S.Engine.ToUpper());
            SetHeader(FuelTypeCheckboxGroup, S.Type.ToUpper());
            SetHeader(ReliabilityCheckboxGroup, S.Reliability.ToUpper());

            Invalidate(vehicleRecipeTypes, fuelTypes, reliabilities);
        }

        public void Invalidate(ISet<VehicleRecipeType> vehicleRecipeTypes, ISet<VehicleUnitType> vehicleUnitTypes, ISet<ReliabilityGrade> reliabilities)
        {
            InvalidateVehicleRecipeTypes(vehicleRecipeTypes);
            InvalidateFuelTypes(vehicleUnitTypes);
            InvalidateReliabilities(reliabilities);
        }

        /// <summary>
        /// Resets the cargo picker and all three groups, including any group that is currently
        /// hidden.
        /// </summary>
        public void ResetValues()
        {
            CargoPicker.ResetValue();
            VehicleRecipeTypeCheckboxGroup.ResetValues();
            FuelTypeCheckboxGroup.ResetValues();
            ReliabilityCheckboxGroup.ResetValues();
        }

        private void InvalidateFuelTypes(ISet<VehicleUnitType> types)
        {
            FuelTypeCheckboxGroup.Clear();

            // Types missing from the available set are skipped, so the checkboxes keep the fixed
            // order below with the gaps closed.
            void Add(VehicleUnitType type)
            {
                if (!types.Contains(type))
                {
                    return;
                }

                FuelTypeCheckboxGroup.Add(VehicleUnitPickerWindow.Resources.GetVehicleTypeIcon(type), VehicleUnitPickerWindow.Resources.UnitTypeIconColor, VehicleUnitPickerWindow.Resources.GetVehicleTypeDisplayName(type),
                    () => _filters.ToggleFuelType(type),
                    () => _filters.IsFuelTypeSet(type));
            }

            // With fewer than two fuel types there is nothing to choose between, so the group is
            // hidden; it was already cleared above, so no old checkboxes remain.
            if (types.Count < 2)
            {
                FuelTypeCheckboxGroup.SetActive(false);
                return;
            }

            FuelTypeCheckboxGroup.SetActive(true);

            Add(VehicleUnitType.Experimental);
            Add(VehicleUnitType.Electric);
            Add(VehicleUnitType.Diesel);
            Add(VehicleUnitType.Gasoline);
            Add(VehicleUnitType.Steam);
        }

        private void InvalidateReliabilities(ISet<ReliabilityGrade> reliabilities)
        {
            ReliabilityCheckboxGroup.Clear();

            void Add(ReliabilityGrade reliability)
            {
                if (!reliabilities.Contains(reliability))
                {
                    return;
                }

                ReliabilityCheckboxGroup.Add(VehicleWear.Common.GetReliabilityColor(reliability), VehicleWear.Common.GetReliabilityString(reliability),
                    () => _filters.ToggleReliability(reliability),
                    () => _filters.IsReliabilitySet(reliability));
            }

            // The same rule as for fuel types applies: zero or one grade hides the group.
            if (reliabilities.Count < 2)
            {
                ReliabilityCheckboxGroup.SetActive(false);
                return;
            }

            ReliabilityCheckboxGroup.SetActive(true);

            Add(ReliabilityGrade.VeryHigh);
            Add(ReliabilityGrade.High);
            Add(ReliabilityGrade.Normal);
            Add(ReliabilityGrade.Low);
            Add(ReliabilityGrade.VeryLow);
        }

        private void InvalidateVehicleRecipeTypes(ISet<VehicleRecipeType> types)
        {
            VehicleRecipeTypeCheckboxGroup.Clear();

            void Add(VehicleRecipeType type, Color color)
            {
                if (!types.Contains(type))
                {
                    return;
                }

                VehicleRecipeTypeCheckboxGroup.Add(color, type.GetDisplayName(), () => _filters.ToggleVehicleRecipeType(type), () => _filters.IsVehicleRecipeTypeSet(type));
            }

            // Unlike the other two groups, this group is never hidden or shown here, so it may end
            // up with a single checkbox or none.
            Add(VehicleRecipeType.Advanced, VehicleUnitPickerWindow.Resources.AdvancedVehicleUnitColor);
            Add(VehicleRecipeType.Powered, VehicleUnitPickerWindow.Resources.PoweredVehicleUnitColor);
            Add(VehicleRecipeType.Unpowered, VehicleUnitPickerWindow.Resources.UnpoweredVehicleUnitColor);
        }
    }
}
