/*
 * A world-space handle marker whose position, scale, show time and visibility are set from
 * outside. It reports visibility from Visible and places itself at Position without rounding.
 * Color reads and writes the Graphic component on the same object.
 */
using QuateRel.UI;
using UnityEngine;

namespace QuateRel.Tools
{
	public class HandleIndicator : WorldIndicator
    {
        #region Properties

        public Color Color
        {
            get => GetComponent<UnityEngine.UI.Graphic>().color;
            set => GetComponent<UnityEngine.UI.Graphic>().color = value;
        }

        public override bool IsVisible => Visible;

        public Vector3 Position { get; set; }

        public float Scale { get; set; }

        public float ShowTime { get; set; }

        public bool Visible { get; set; }

        protected override bool RoundPosition => false;

        #endregion Properties

        #region WorldIndicator members

        protected override Vector3 GetWorldPosition()
        {
            return Position;
        }

        #endregion WorldIndicator members
    }
}
