/*
 * Picker opening behaviors; Default is 0, the remaining choices dropdown or overlay.
 */
namespace QuateRel.UI;

public enum PickerBehavior
{
    Default,
    DropdownToRight,
    DropdownToLeft,
    DropdownToRightAbove,
    DropdownToLeftAbove,
    OverlayToRight,
    OverlayToLeft
}
