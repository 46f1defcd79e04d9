/*
 * A settings row that edits a float with a slider, and also by typed input when a string converter
 * is given. Every change, from dragging or typing, goes through InvokeSetter. InvokeSetter clamps
 * or snaps the value, stores it through the setter, and updates the text and the slider.
 * ValueChangeCompleted marks the end of an edit: it fires on pointer release and after a
 * successful typed entry.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;
namespace QuateRel.Game.UI
{
    public class SettingsWindowSliderItem : MonoBehaviour, ISettingsWindowFilterableItem
    {
        public Button Button;
        public Text DescriptionText;
        public Text NameText;
        public Slider Slider;
        public Text ValueText;
        private Func<string, float> _fromStringConverter;
        private Func<float> _getter;
        private float _maxValue;
        private float _minValue;
        private string _name;
        private Action<float> _setter;
        private Func<float, string> _toStringConverter;

        /// <summary>
        /// Raised on pointer release and after accepted typed input, not on every drag step.
        /// </summary>
        public event Action ValueChangeCompleted;

        public bool Interactable
        {
            get => Button.interactable;
            set
            {
                Button.interactable = value;
                Slider.interactable = value;
                InvalidateTextInteractableState();
            }
        }
        /// <summary>
        /// Null means values are only clamped to the range. Otherwise they snap to the nearest
        /// point or range end.
        /// </summary>
        public float[] SnapPoints { get; set; }

        public string GetFilterString()
        {
            string str = NameText.text;
            if (DescriptionText.gameObject.activeSelf)
            {
                str += DescriptionText.text;
            }
            return str;
        }

        /// <summary>
        /// The getter is read once here, to set up the text and the slider. Typed input is enabled
        /// only when fromStringConverter is given.
        /// </summary>
        public void Initialize(string name, string description, Func<float> getter, Action<float> setter, float minValue, float maxValue, Func<float, string> toStringConverter, Func<string, float> fromStringConverter = null)
        {
            _name = name;
            _getter = getter;
            _setter = setter;
            _minValue = minValue;
            _maxValue = maxValue;
            _toStringConverter = toStringConverter;
            _fromStringConverter = fromStringConverter;
            NameText.text = name;
            DescriptionText.text = description;
            if (description != null)
            {
                DescriptionText.text = description;
            }
            else
            {
                DescriptionText.SetActive(false);
            }
            float value = getter();
            ValueText.text = toStringConverter(value);
            Slider.minValue = minValue;
            Slider.maxValue = maxValue;
            // The slider value is set before the listener is added, so setting up the row does not
            // call the setter.
            Slider.value = value;
            Slider.onValueChanged.AddListener(OnValueChanged);
            if (_fromStringConverter != null)
            {
                Button.onClick.AddListener(OnClick);
                return;
            }
            // Without a converter a typed string cannot be parsed, so the value button is
            // disabled.
            Button.interactable = false;
        }
        /// <summary>
        /// Slider drags call the setter on every step, so this marks the moment the user finishes.
        /// </summary>
        public void OnPointerUp()
        {
            ValueChangeCompleted?.Invoke();
        }
        private void InvalidateTextInteractableState()
        {
            ValueText.color = ValueText.color.WithAlpha(Interactable ? 0.7f : 0.3f);
        }
        private void InvokeSetter(float value)
        {
            // Writing the snapped value back moves the handle onto it. If the slider raises
            // onValueChanged again, that value snaps to itself, so nothing more changes.
            value = SnapValue(value);
            _setter(value);
            ValueText.text = _toStringConverter(value);
            Slider.value = value;
        }
        private void OnClick()
        {
            // The dialog starts with the current value, formatted the same way as the value text.
            QuateRel.UI.Windows.InputDialog.ShowFor(_name, _toStringConverter(_getter()), s =>
            {
                // If conversion or the setter throws, the exception is swallowed: the setting
                // keeps its value and no completion event is raised.
                try
                {
                    float value = _fromStringConverter(s);
                    InvokeSetter(value);
                    ValueChangeCompleted?.Invoke();
                }
                catch
                {
                }
            });
        }
        private void OnValueChanged(float value)
        {
            InvokeSetter(value);
        }
        private float SnapValue(float value)
        {
            if (SnapPoints == null)
            {
                // Without snap points the value is only kept in range. With range 0–1, 1.4 becomes
                // 1.
                return Mathf.Clamp(value, _minValue, _maxValue);
            }
            // Picks the candidate closest to value, keeping the later one on a tie. With points
            // {0.5}, range 0–1 and value 0.7, the candidates are 0.5, 0 and 1, and the result is
            // 0.5. A value outside the range ends at its nearer end, as every candidate lies within it.
            return SnapPoints.Concat(new[] { _minValue, _maxValue }).Aggregate((x, y) => Math.Abs(x - value) < Math.Abs(y - value) ? x : y);
        }
    }
}
