/*
 * Opens the vehicle window when the vehicle's overview row is left-clicked, and on a double click
 * also tries to make the camera follow the vehicle. Clicks with other buttons, or while the
 * vehicle picker tool is active, do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class StationWindowOverviewTabVehicleItemButton : UnityEngine.MonoBehaviour, IPointerClickHandler
    {
        private Vehicle _vehicle;

        public void Initialize(Vehicle vehicle)
        {
            this._vehicle = vehicle;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left ||
                UIManager.Current.Tool is VehiclePickerTool)
                return;
            VehicleWindow.ShowFor(this._vehicle);
            if (eventData.clickCount != 2)
                return;
            GameCameraViewHelper.TryFollowVehicle(this._vehicle, 70f);
        }
    }
}
