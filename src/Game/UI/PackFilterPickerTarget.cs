/*
 * Component that binds a PackFilterPicker popup to the object it is attached to.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI {
  public class PackFilterPickerTarget : PickerTarget<PackFilterPicker> { }
}
