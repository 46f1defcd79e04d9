/*
 * Binds a UI element as the target of a BuilderWindowSortingPicker, adding nothing to the generic
 * base.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class BuilderWindowSortingPickerTarget : PickerTarget<BuilderWindowSortingPicker>
    {
    }
}
