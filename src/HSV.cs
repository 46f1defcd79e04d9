using System;
using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// A colour as hue, saturation and value, each from 0 to 1, plus alpha. Converting to Color
    /// wraps the hue into [0, 1), so a negative hue or one past 1 goes round the colour wheel;
    /// saturation and value are clamped to [0, 1].
    /// </summary>
    public struct HSV
    {
        public float H;
        public float S;
        public float V;
        public float A;

        /// <summary>
        /// Opaque.
        /// </summary>
        public HSV(float h, float s, float v)
        {
            H = h;
            S = s;
            V = v;
            A = 1f;
        }

        /// <summary>
        /// Keeps the colour's alpha. A grey has hue 0 and saturation 0.
        /// </summary>
        public HSV(Color color)
        {
            var max = Math.Max(color.r, Math.Max(color.g, color.b));
            var min = Math.Min(color.r, Math.Min(color.g, color.b));
            var delta = max - min;
            float h;
            if (delta <= 0f)
            {
                h = 0f;
            }
            else if (max == color.r)
            {
                h = (color.g - color.b) / delta / 6f;
            }
            else if (max == color.g)
            {
                h = ((color.b - color.r) / delta + 2f) / 6f;
            }
            else
            {
                h = ((color.r - color.g) / delta + 4f) / 6f;
            }

            if (h < 0f)
            {
                h += 1f;
            }

            H = h;
            S = max > 0f ? delta / max : 0f;
            V = max;
            A = color.a;
        }

        public Color ToColor()
        {
            var h = H % 1f;
            if (h < 0f)
            {
                h += 1f;
            }

            var s = Math.Clamp(S, 0f, 1f);
            var v = Math.Clamp(V, 0f, 1f);
            // The wheel has six sectors; f is the position inside the current one.
            var sector = h * 6f;
            var i = (int)Math.Floor(sector) % 6;
            var f = sector - (float)Math.Floor(sector);
            var p = v * (1f - s);
            var q = v * (1f - s * f);
            var t = v * (1f - s * (1f - f));
            switch (i)
            {
                case 0:
                    return new Color(v, t, p, A);
                case 1:
                    return new Color(q, v, p, A);
                case 2:
                    return new Color(p, v, t, A);
                case 3:
                    return new Color(p, q, v, A);
                case 4:
                    return new Color(t, p, v, A);
                default:
                    return new Color(v, p, q, A);
            }
        }

        public static implicit operator Color(HSV hsv)
        {
            return hsv.ToColor();
        }
    }
}
