/*
 * Holds optional values named after the fields of Unity's ColorBlock; each is nullable so it can
 * be left unset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel
{
    public struct ColorBlockOverride
    {
        public float? ColorMultiplier;
        public Color? DisabledColor;
        public float? FadeDuration;
        public Color? HighlightedColor;
        public Color? NormalColor;
        public Color? PressedColor;
    }
}
