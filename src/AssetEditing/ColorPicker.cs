/*
 * An HSV color picker made of a hue ring and a saturation/value square. The color setter places
 * both knobs from a color without raising events. While a pointer is held on the ring or the
 * square, Update reads the mouse each frame, moves the matching knob, rebuilds the color and
 * raises OnColorChanging. Releasing the pointer raises OnColorChanged with the final color. The
 * square is drawn from a 2x2 texture whose top-right pixel is rewritten whenever the hue changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.AssetEditing
{
    public class ColorPicker : MonoBehaviour
    {
        /// <summary>
        /// Share of the square the knob can travel over. The remaining 7% is split evenly as a
        /// margin on each side, so a value range of 0..1 maps to anchors 0.035..0.965.
        /// </summary>
        private readonly float ActiveSatValArea = 0.93f;

        private GraphicRaycaster _raycaster;

        private RectTransform _hueKnob;
        private RectTransform _satValKnob;

        private RectTransform _satValSlider;

        private Texture2D _satValTexture;

        private bool _huePointerDown;
        private bool _satValPointerDown;

        private float _hue;

        private Color _color;
        public Color Color
        {
            // The setter routes through SetColor, so setting Color moves the knobs but raises
            // neither callback.
            get => _color;
            set => SetColor(value);
        }

        /// <summary>
        /// Raised on every frame of a drag with the color so far.
        /// </summary>
        public Action<Color> OnColorChanging;
        /// <summary>
        /// Raised when a pointer is released, with the color as it stands at that moment.
        /// </summary>
        public Action<Color> OnColorChanged;

        protected void Awake()
        {
            _raycaster = GetComponentInParent<GraphicRaycaster>();

            _hueKnob = transform.Find("Knob").GetComponent<RectTransform>();
            _satValSlider = transform.Find("SatValSlider").GetComponent<RectTransform>();
            _satValKnob = transform.Find("SatValSlider/Knob").GetComponent<RectTransform>();
            // Ignores clicks on nearly transparent pixels of the hue image, so only the visible
            // ring starts a hue drag.
            transform.Find("HueSlider").GetComponent<Image>().alphaHitTestMinimumThreshold = 0.01f;
            
            // Both bottom pixels are black and the top-left pixel is white. The top-right pixel is
            // set to the full-strength hue by SetHueInternal, so pixel (1,1) is filled later.
            _satValTexture = new Texture2D(2, 2);
            _satValTexture.SetPixel(0, 0, Color.black);
            _satValTexture.SetPixel(1, 0, Color.black);
            _satValTexture.SetPixel(0, 1, Color.white);
            // The sprite rectangle runs from the center of one pixel to the center of the other,
            // so filtering between the four pixels gives a smooth gradient across the whole
            // square.
            var satValSprite = Sprite.Create(_satValTexture, new Rect(0.5f, 0.5f, 1f, 1f), new Vector2(0.5f, 0.5f));
            _satValSlider.GetComponent<Image>().sprite = satValSprite;

            // Also performs the texture's first Apply, through SetHue.
            SetColor(Color.red);
        }

        public void SetHuePointerState(bool pressed)
        {
            // A press counts only while the left mouse button is actually held.
            _huePointerDown = pressed && Input.GetMouseButton(0);
            if (!pressed)
            {
                OnColorChanged?.Invoke(_color);
            }
        }

        public void SetSatValPointerState(bool pressed)
        {
            _satValPointerDown = pressed && Input.GetMouseButton(0);
            if (!pressed)
            {
                OnColorChanged?.Invoke(_color);
            }
        }

        protected void Update()
        {
            // A hue drag takes precedence when both flags are set.
            if (_huePointerDown)
            {
                PickHue();
            }
            else if (_satValPointerDown)
            {
                PickSatVal();
            }
        }

        private void SetHue(float hue)
        {
            // Maps hue to an angle on the ring. Hue 0 gives -3π/2, which points straight up, and
            // hue 0.5 gives -π/2, which points down.
            var angle = Mathf.Lerp(-Mathf.PI, Mathf.PI, hue) - Mathf.PI / 2;
            var direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
            SetHueInternal(direction, hue);
        }

        private void PickHue()
        {
            var center = RectTransformUtility.WorldToScreenPoint(_raycaster.eventCamera, transform.position);
            var direction = (Vector2)Input.mousePosition - center;
            // Measures the angle from straight down to the pointer. For a pointer straight below
            // the center the angle is 0, which gives hue 1 - 180/360 = 0.5. That matches SetHue,
            // which puts hue 0.5 at the bottom.
            var angle = Vector2.SignedAngle(direction, -Vector2.up);
            var hue = 1f - (angle + 180f) / 360f;
            SetHueInternal(direction, hue);
            OnKnobsChanged();
        }

        private void PickSatVal()
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_satValSlider, Input.mousePosition,
                _raycaster.eventCamera, out var localPos);
            // Turns the local point into 0..1 coordinates across the square, with x as saturation
            // and y as value.
            var normalized = Rect.PointToNormalized(_satValSlider.rect, localPos);
            SetSatVal(normalized);
            OnKnobsChanged();
        }

        private void SetSatVal(Vector2 satVal)
        {
            // Example: a saturation of 1 gives 0.93 + 0.035 = 0.965, and 0 gives 0.035.
            _satValKnob.anchorMin = _satValKnob.anchorMax =
                satVal * ActiveSatValArea + Vector2.one * (1f - ActiveSatValArea) / 2;
        }

        private void SetHueInternal(Vector2 d, float hue)
        {
            // Puts the knob 78 units from the ring's center along the pointer's direction.
            _hueKnob.anchoredPosition = d.normalized * (30f + 48);
            _hue = hue;

            // Rewrites the top-right pixel and uploads the texture, so the square's gradient
            // follows the new hue.
            _satValTexture.SetPixel(1, 1, Color.HSVToRGB(hue, 1f, 1f));
            _satValTexture.Apply();
        }

        private void SetColor(Color color)
        {
            // The color is stored as given, not rebuilt from the knob positions.
            _color = color;
            Color.RGBToHSV(color, out var h, out var s, out var v);
            SetSatVal(new Vector2(s, v));
            SetHue(h);
        }

        private void OnKnobsChanged()
        {
            // Reverses the margin mapping in SetSatVal. An anchor of 0.965 becomes (0.965 - 0.035)
            // / 0.93 = 1.
            var normalized = (_satValKnob.anchorMin - Vector2.one * (1f - ActiveSatValArea) / 2) / ActiveSatValArea;
            _color = Color.HSVToRGB(_hue, normalized.x, normalized.y);
            InvokeColorChangingCallback();
        }

        private void InvokeColorChangingCallback()
        {
            OnColorChanging?.Invoke(_color);
        }
    }
}
