/*
 * Whether a show or hide animation restarts or continues from current.
 */
namespace QuateRel.UI;

public enum AnimateShowHideStartBehavior
{
    FromStart,
    FromCurrent
}
