/*
 * Rect corners valued 0 to 3 in Unity GetWorldCorners order.
 */
namespace QuateRel.UI;

public enum RectTransformCorner
{
    BottomLeft,
    TopLeft,
    TopRight,
    BottomRight
}
