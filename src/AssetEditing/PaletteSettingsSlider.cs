/*
 * A byte slider for one material property. While SetPointerState(true) is in effect, each frame
 * maps the mouse x across the Body rect to a byte, redraws the Fill and reports the value through
 * OnValueChange. Setting Value from code only redraws the fill.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static QuateRel.Helper;

namespace QuateRel.AssetEditing
{
    public class PaletteSettingsSlider : MonoBehaviour
    {
        private RectTransform _fill;
        private bool _pointerDown;
        private GraphicRaycaster _raycaster;
        private RectTransform _slideArea;
        private byte _value;
        public Action<byte> OnValueChange { get; set; }

        public byte Value
        {
            get => _value;
            set
            {
                _value = value;
                InvalidateFill();
            }
        }

        public void SetIcon(string icon)
        {
            transform.Find("Icon").GetComponent<Text>().text = icon;
        }

        public void SetPointerState(bool pressed)
        {
            _pointerDown = pressed;
        }

        protected void Update()
        {
            if (!_pointerDown)
                return;
            // Rect.PointToNormalized clamps to 0..1, so dragging past either end of Body gives the
            // end values.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_slideArea,
                Input.mousePosition, _raycaster.eventCamera, out var localPos);
            var xPos = Rect.PointToNormalized(_slideArea.rect, localPos).x;
            _value = FloatToByte(xPos);
            InvalidateFill();
            OnValueChange?.Invoke(_value);
        }

        private void Awake()
        {
            _raycaster = GetComponentInParent<GraphicRaycaster>();
            _slideArea = transform.Find("Body").GetComponent<RectTransform>();
            _fill = transform.Find("Body/Fill").GetComponent<RectTransform>();
            // Reapplies a Value that was set before Awake, when _fill was still null and
            // InvalidateFill returned early.
            Value = _value;
        }

        private void InvalidateFill()
        {
            if (_fill == null)
                return;
            _fill.anchorMax = new Vector2(ByteToFloat(_value), 0.5f);
        }
    }
}
