/*
 * Holds references to the window's primary view and sidebar view as public serialized fields.
 */
using UnityEngine;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowContentView : MonoBehaviour
    {
        public VehicleUnitPickerWindowPrimaryView PrimaryView;
        public VehicleUnitPickerWindowSidebarView SidebarView;
    }
}
