/*
 * Pairs a Unity color with a blur amount as one value, written onto a Panel by Apply. Implicit
 * conversions let a Color or Color32 stand in with zero blur, and read back as a Color, dropping
 * the blur.
 */
using UnityEngine;

namespace QuateRel.UI
{
    public struct PanelColor
    {
        public PanelColor(Color color, float blurAmount = 0)
        {
            Color = color;
            BlurAmount = blurAmount;
        }

        public Color Color { get; set; }

        public float BlurAmount { get; set; }

        public void Apply(Panel panel)
        {
            panel.color = Color;
            panel.BlurAmount = BlurAmount;
        }

        public static implicit operator PanelColor(Color color)
        {
            return new PanelColor(color, 0f);
        }

        public static implicit operator PanelColor(Color32 color)
        {
            // Color32 reaches the constructor through Unity's conversion to Color, which scales
            // each 0–255 channel into 0–1.
            return new PanelColor(color, 0f);
        }

        public static implicit operator Color(PanelColor panelColor)
        {
            return panelColor.Color;
        }

        /// <summary>
        /// Unlike a converted Color.clear, whose blur is 0, this carries blur 1.
        /// </summary>
        public static PanelColor Clear => new PanelColor(Color.clear, 1f);

        public override bool Equals(object obj)
        {
            return obj is PanelColor && Equals((PanelColor) obj);
        }

        public bool Equals(PanelColor other)
        {
            // Same color with different blur counts as unequal.
            return Color == other.Color && BlurAmount == other.BlurAmount;
        }

        public static bool operator ==(PanelColor lhs, PanelColor rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(PanelColor lhs, PanelColor rhs)
        {
            return !lhs.Equals(rhs);
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode() * 397 ^ BlurAmount.GetHashCode();
        }
    }
}
