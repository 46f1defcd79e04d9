/*
 * Wraps a VehicleWearPopupContent in a popup with a transparent background. InitializeFrame
 * creates the content, so Set only works after it has run.
 */
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearPopup : Popup {
        private VehicleWearPopupContent _content;

        [UsedImplicitly]
        public void Set(VehicleUnit vehicleUnit) {
            _content.Set(vehicleUnit);
        }

        protected internal override void InitializeFrame() {
            base.InitializeFrame();
            Background = Color.clear;
            _content = Instantiate(R.Game.UI.VehicleWear.VehicleWearPopupContent, ContentContainer);
        }
    }
}
