/*
 * Binds the generic picker target to the service interval picker type.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearServiceIntervalPickerTarget : PickerTarget<VehicleWearServiceIntervalPicker> {
    }
}
