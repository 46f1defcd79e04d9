/*
 * Opens a service frequency picker for a set of vehicles. For attaches a picker target to a
 * component and registers a setup callback. The callback runs Initialize with the caller's
 * populate delegate, which fills a fresh list of vehicles for the content to edit.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearServiceIntervalPicker : Popup {

        public static VehicleWearServiceIntervalPickerTarget For(Component target, [NotNull] Action<List<Vehicle>> populateVehicles) {
            // Checked at attachment, so a missing delegate fails at once rather than when the
            // picker opens.
            if (populateVehicles == null) {
                throw new ArgumentNullException(nameof(populateVehicles));
            }

            VehicleWearServiceIntervalPickerTarget pickerTarget = target.gameObject.AddComponent<VehicleWearServiceIntervalPickerTarget>();
            pickerTarget.Behavior = PickerBehavior.DropdownToRight;
            pickerTarget.Setup(picker => picker.Initialize(populateVehicles));

            return pickerTarget;
        }

        protected override void Prepare() {
            // Puts a clear overlay behind the popup before the base preparation runs.
            Overlay.ShowFor(this, Color.clear, true);
            base.Prepare();
        }

        private void Initialize(Action<List<Vehicle>> populateVehicles) {
            Background = UIColors.Solid.HeroBackground;
            Interactable = true;

            List<Vehicle> vehicles = new List<Vehicle>();
            populateVehicles.Invoke(vehicles);

            VehicleWearServiceIntervalPickerContent content = Instantiate(R.Game.UI.VehicleWear.VehicleWearServiceIntervalPickerContent, ContentContainer);
            content.Initialize(this, vehicles);
        }
    }
}
