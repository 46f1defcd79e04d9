/*
 * Shared foreground and background colours for the dark and light UI themes, plus a pass-through
 * to ColorHelper's hex parser. The theme fields are static and writable, so assigning one changes
 * it for every later reader.
 */
using UnityEngine;

namespace QuateRel.UI
{
    public static class Colors
    {
        public static class Dark
        {
            public static Color Foreground = Color.white.WithAlpha(0.9f);
            public static Color Background = ColorHelper.FromHexString("2b2b2b");
        }

        public static class Light
        {
            public static Color Foreground = ColorHelper.FromHexString("181818");
            public static Color Background = ColorHelper.FromHexString("f3f3f3");
        }

        public static Color FromHexString(string hexString)
        {
            return ColorHelper.FromHexString(hexString);
        }
    }
}
