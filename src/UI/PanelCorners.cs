using System;

namespace QuateRel.UI;

/// <summary>
/// Flags: Top, Bottom, Left and Right combine two corners; All is 15.
/// </summary>
[Flags]
public enum PanelCorners
{
    None = 0,
    TopLeft = 1,
    TopRight = 2,
    BottomLeft = 4,
    BottomRight = 8,
    Top = TopLeft | TopRight,
    Bottom = BottomLeft | BottomRight,
    Left = TopLeft | BottomLeft,
    Right = TopRight | BottomRight,
    All = Top | Bottom,
    /// <summary>
    /// Every corner but the top ones, for a body under a separate header.
    /// </summary>
    AllButTop = Bottom,
    /// <summary>
    /// Clamped corners are drawn rounded like the plain ones; with both right ones set the panel's
    /// left edge stays straight, so it can join what lies to its left.
    /// </summary>
    TopRightClamped = TopRight,
    BottomRightClamped = BottomRight
}
