/*
 * Horizontal alignment choices, Left being 0 and the default.
 */
namespace QuateRel.UI.Controls;

public enum HorizontalAlignment
{
    Left,
    Center,
    Right
}
