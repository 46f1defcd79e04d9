/*
 * How many items are selected: None, Partial or All.
 */
namespace QuateRel.UI.Controls;

public enum ItemSelectionState
{
    None,
    Partial,
    All
}
