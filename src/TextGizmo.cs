using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Draws a short text as a debug gizmo, out of Gizmos lines, so it needs no editor-only
    /// label drawing. Digits and the minus sign are drawn as seven-segment glyphs in the world XY
    /// plane, centred above the position; any other character leaves a blank cell.
    /// </summary>
    public static class TextGizmo
    {
        private const float GlyphWidth = 0.2f;
        private const float GlyphHeight = 0.4f;
        private const float Spacing = 0.1f;

        // Segment bits: 0 top, 1 top right, 2 bottom right, 3 bottom, 4 bottom left, 5 top left,
        // 6 middle.
        private static readonly int[] DigitSegments = { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };

        public static void DrawText(Vector3 position, object text)
        {
            var value = text?.ToString() ?? string.Empty;
            var advance = GlyphWidth + Spacing;
            // The whole line is centred on the position horizontally and sits on it.
            var origin = position - new Vector3((value.Length * advance - Spacing) / 2f, 0f, 0f);
            for (var i = 0; i < value.Length; i++)
            {
                var c = value[i];
                int segments;
                if (c >= '0' && c <= '9')
                {
                    segments = DigitSegments[c - '0'];
                }
                else if (c == '-')
                {
                    segments = 0x40;
                }
                else
                {
                    continue;
                }

                DrawGlyph(origin + new Vector3(i * advance, 0f, 0f), segments);
            }
        }

        private static void DrawGlyph(Vector3 corner, int segments)
        {
            var bottomLeft = corner;
            var bottomRight = corner + new Vector3(GlyphWidth, 0f, 0f);
            var middleLeft = corner + new Vector3(0f, GlyphHeight / 2f, 0f);
            var middleRight = corner + new Vector3(GlyphWidth, GlyphHeight / 2f, 0f);
            var topLeft = corner + new Vector3(0f, GlyphHeight, 0f);
            var topRight = corner + new Vector3(GlyphWidth, GlyphHeight, 0f);

            if ((segments & 0x01) != 0) Gizmos.DrawLine(topLeft, topRight);
            if ((segments & 0x02) != 0) Gizmos.DrawLine(topRight, middleRight);
            if ((segments & 0x04) != 0) Gizmos.DrawLine(middleRight, bottomRight);
            if ((segments & 0x08) != 0) Gizmos.DrawLine(bottomLeft, bottomRight);
            if ((segments & 0x10) != 0) Gizmos.DrawLine(middleLeft, bottomLeft);
            if ((segments & 0x20) != 0) Gizmos.DrawLine(topLeft, middleLeft);
            if ((segments & 0x40) != 0) Gizmos.DrawLine(middleLeft, middleRight);
        }
    }
}
