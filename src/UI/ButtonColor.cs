using UnityEngine;

namespace QuateRel.UI
{
    /// <summary>
    /// Pairs a background and a foreground colour for a button as a mutable value type.
    /// </summary>
    public struct ButtonColor
    {
        public ButtonColor(Color background, Color foreground) : this()
        {
            Background = background;
            Foreground = foreground;
        }
        public Color Background { get; set; }
        public Color Foreground { get; set; }
    }
}
