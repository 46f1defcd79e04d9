/*
 * Anchor points for placement; Center is 0, the default.
 */
namespace QuateRel.UI;

public enum Anchoring
{
    Center,
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}
