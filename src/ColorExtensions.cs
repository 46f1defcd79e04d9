using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Copies of a colour with only the alpha changed; the colour itself is a struct and stays
    /// as it was.
    /// </summary>
    public static class ColorExtensions
    {
        public static Color WithAlpha(this Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }

        public static Color32 WithAlpha(this Color32 color, byte alpha)
        {
            return new Color32(color.r, color.g, color.b, alpha);
        }

        /// <summary>
        /// Scales the existing alpha, so 0.5 makes a half transparent colour a quarter opaque.
        /// </summary>
        public static Color MultiplyAlpha(this Color color, float factor)
        {
            return new Color(color.r, color.g, color.b, color.a * factor);
        }
    }
}
