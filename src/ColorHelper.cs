/*
 * Color utilities: conversions between Color32, packed ints and hex strings, blinking and
 * per-object colors, readable foreground colors, and partial ColorBlock overrides. ToInt, FromInt,
 * ToHexString and FromHexString share one packed layout with red in the top byte and alpha in the
 * bottom, so hex strings round-trip.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel
{
    public static class ColorHelper
    {
        public static Color Blink(Color color)
        {
            var hsv = new HSV(color);
            // Dark colors (V below 0.5) brighten and light ones darken, so the blink stays visible
            // either way; V 0.8 drops by 0.3 times the Helper.Blink factor.
            var sign = hsv.V < 0.5f ? 1 : -1;

            hsv.V += .3f * sign * Helper.Blink();

            return hsv;
        }

        public static Color Blink(Color a, Color b)
        {
            return Color.Lerp(a, b, Helper.Blink());
        }

        [Obsolete]
        public static Color32 FromArgbInt(int color)
        {
            // ARGB order, unlike FromInt: 0x80FF0000 gives red with alpha 128.
            return new Color32(
                (byte)((color >> 16) & 0xFF),
                (byte)((color >> 8) & 0xFF),
                (byte)((color >> 0) & 0xFF),
                (byte)((color >> 24) & 0xFF)
            );
        }

        public static bool FromHexString(string hexString, out Color32 color)
        {
            // HexNumber accepts no '#' prefix; a failed parse, null included, yields white and
            // false.
            if (!int.TryParse(hexString, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var hexNumber))
            {
                color = Color.white;
                return false;
            }

            if (hexString.Length == 6)
            {
                // Six digits mean RRGGBB, so they move up a byte and get full alpha: FF8000
                // becomes 0xFF8000FF. Other lengths are read as RRGGBBAA with leading zeros.
                hexNumber = (hexNumber << 8) | 0xFF;
            }

            color = FromInt(hexNumber);
            return true;
        }

        public static Color32 FromHexString(this string hexString)
        {
            if (!FromHexString(hexString, out var color))
            {
                throw new FormatException("Invalid color hex string. Should be 'RRGGBB' or 'RRGGBBAA' (without #).");
            }

            return color;
        }

        public static Color32 FromInt(int color)
        {
            return new Color32(
                (byte)((color >> 24) & 0xFF),
                (byte)((color >> 16) & 0xFF),
                (byte)((color >> 8) & 0xFF),
                (byte)((color >> 0) & 0xFF)
            );
        }

        public static Color FromObject(this object o)
        {
            // The uint cast keeps negative hashes non-negative; modulo 100 picks one of 100 hues
            // at full saturation and brightness, e.g. hash 1234 gives hue 0.34.
            return Color.HSVToRGB((uint)o.GetHashCode() % 100 / 100f, 1, 1);
        }

        public static ContrastForeground GetContrastForeground(Color backgroundColor, float threshold = .3f)
        {
            // This is one minus luma, i.e. darkness: white gives 0 and picks Dark, black gives 1
            // and picks Light, and mid grey gives 0.5, above the default 0.3, so Light.
            var luminance = 1 - (0.299f * backgroundColor.r + 0.587f * backgroundColor.g + 0.114f * backgroundColor.b);
            return luminance < threshold ? ContrastForeground.Dark : ContrastForeground.Light;
        }

        public static Color GetContrastForegroundColor(this Color backgroundColor, float threshold = .3f)
        {
            return GetContrastForegroundColor(backgroundColor, Color.white, Color.black, threshold);
        }

        public static Color GetContrastForegroundColor(Color backgroundColor, Color lightColor, Color darkColor, float threshold = .3f)
        {
            switch (GetContrastForeground(backgroundColor, threshold))
            {
                case ContrastForeground.Light:
                    return lightColor;

                case ContrastForeground.Dark:
                    return darkColor;

                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// ColorBlock is a struct passed by value, so callers must use the returned copy; null
        /// fields keep the block's existing values.
        /// </summary>
        public static ColorBlock OverrideColors(this ColorBlock colorBlock, ColorBlockOverride overrride)
        {
            if (overrride.NormalColor != null)
            {
                colorBlock.normalColor = overrride.NormalColor.Value;
            }

            if (overrride.HighlightedColor != null)
            {
                colorBlock.highlightedColor = overrride.HighlightedColor.Value;
            }

            if (overrride.PressedColor != null)
            {
                colorBlock.pressedColor = overrride.PressedColor.Value;
            }

            if (overrride.DisabledColor != null)
            {
                colorBlock.disabledColor = overrride.DisabledColor.Value;
            }

            if (overrride.ColorMultiplier != null)
            {
                colorBlock.colorMultiplier = overrride.ColorMultiplier.Value;
            }

            if (overrride.FadeDuration != null)
            {
                colorBlock.fadeDuration = overrride.FadeDuration.Value;
            }

            return colorBlock;
        }

        public static float ToFloat(this Color32 color)
        {
            // Alpha is ignored; the largest result, 16777215 (2^24 - 1), is still exact in a
            // float.
            return color.r + color.g * 256 + color.b * 256 * 256;
        }

        public static string ToHexString(this Color32 color)
        {
            var hexNumber = ToInt(color);
            var isOpaque = color.a == 255;

            // Clear alpha channel
            if (isOpaque)
            {
                // The arithmetic shift copies the sign bit when red is 128 or more; the mask
                // removes it, so opaque red 0xFF0000FF becomes 0xFF0000, written ff0000.
                hexNumber = (hexNumber >> 8) & 0xFFFFFF;
            }

            return hexNumber.ToString(isOpaque ? "x6" : "x8");
        }

        public static int ToInt(Color32 color)
        {
            var result = 0;
            // Red of 128 or more makes the int negative; the bytes never overlap, so the sum
            // equals a bitwise OR.
            result += color.r << 24;
            result += color.g << 16;
            result += color.b << 8;
            result += color.a;
            return result;
        }
    }
}
