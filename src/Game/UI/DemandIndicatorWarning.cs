/*
 * Shows a blinking warning icon whose base color is set by the demand indicator, with its alpha
 * taken from Helper.Blink on every frame. Initialize must be called before the color is set or
 * Update runs, because both write to the cached icon.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class DemandIndicatorWarning : MonoBehaviour
    {
        public static Color AwfulColor = ColorHelper.FromHexString("ff0000");
        public static Color BadColor = ColorHelper.FromHexString("ff8800");
        private Color _color;

        private Graphic _icon;

        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    Invalidate();
                }
            }
        }

        public void Initialize()
        {
            _icon = base.transform.Find<Graphic>("Icon");
        }

        private void Invalidate()
        {
            // Keeps the stored color's RGB and replaces only its alpha with the blink value.
            _icon.color = _color.WithAlpha(Helper.Blink(0.2f));
        }

        private void Update()
        {
            Invalidate();
        }
    }
}
