/*
 * Vertical alignment choices, Upper being 0 and the default.
 */
namespace QuateRel.UI.Controls;

public enum VerticalAlignment
{
    Upper,
    Middle,
    Lower
}
