/*
 * Shows a numeric resource as a progress bar with formatted current and maximum value texts, plus
 * a thumbnail that can be an item icon, a font icon or a text label. One of the Initialize
 * overloads must run first, because InitializeInternal looks up the child bar and text components
 * that every property, SetValue and Update then use. Setting Value, MaxValue or Format rewrites
 * only the affected texts. The bar fill eases toward Value / MaxValue each frame in Update, unless
 * SetValue is asked to jump or the object is inactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.Localization;

namespace QuateRel.UI
{
    public class ProgressResourceView : MonoBehaviour
    {
        /// <summary>
        /// Velocity state that Mathf.SmoothDamp reads and writes on each Update call; nothing else
        /// touches it.
        /// </summary>
        private float _currentVelocity;
        private ValueFormat _format;
        private double _maxValue;
        private Text _maxValueText;
        private ProgressBar _progressBar;
        private double _value;
        private Text _valueText;

        /// <summary>
        /// Passes straight through to the bar, so it can be used only after Initialize has found
        /// _progressBar.
        /// </summary>
        public Color FillColor
        {
            get => _progressBar.FillColor;
            set => _progressBar.FillColor = value;
        }

        public ValueFormat Format
        {
            get => _format;
            set
            {
                // The equality check skips rebuilding both texts when the format is unchanged.
                if (_format != value)
                {
                    _format = value;
                    InvalidateMaxValueText();
                    InvalidateValueText();
                }
            }
        }

        public double MaxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    // Only the maximum text is rewritten here; the fill picks up the new ratio on
                    // the next Update.
                    InvalidateMaxValueText();
                }
            }
        }

        public double Value
        {
            get => _value;
            // The property setter always animates, because it passes false for immidiate.
            set => SetValue(value, false);
        }

        public void Initialize(Item item, double value = 0, double maxValue = 0)
        {
            InitializeInternal(item, null, null, value, maxValue, GetTooltip(item));
        }

        public void Initialize(FontIcon icon, double value, double maxValue, string tooltip = null)
        {
            InitializeInternal(null, icon, null, value, maxValue, tooltip);
        }

        public void Initialize(string text, double value = 0, double maxValue = 0, string tooltip = null)
        {
            InitializeInternal(null, null, text, value, maxValue, tooltip);
        }

        /// <summary>
        /// The text is rewritten only when the value changes, but the jump check below runs
        /// regardless. So SetValue(v, true) snaps the bar even when v equals the current value.
        /// </summary>
        public void SetValue(double value, bool immidiate)
        {
            if (_value != value)
            {
                _value = value;
                InvalidateValueText();
            }

            // An inactive object gets no Update calls, so the fill is set directly here; otherwise
            // the bar would keep a stale fill until it is re-enabled.
            if (immidiate || !gameObject.activeInHierarchy)
            {
                _progressBar.Progress = GetTargetValue();
            }
        }

        private static string GetTooltip(Item item)
        {
            return item.DisplayName;
        }

        private string FormatValue(double value)
        {
            if (Format == ProgressResourceView.ValueFormat.Money)
            {
                return UIFormat.Money.Format(value);
            }

            // Non-money values are narrowed to float before Nicify, so only about seven
            // significant digits reach it.
            return ((float)value).Nicify();
        }

        /// <summary>
        /// The fill ratio is not clamped: Value 30 with MaxValue 120 gives 0.25, and Value 150 with
        /// MaxValue 100 gives 1.5. A zero maximum returns 0 rather than dividing by zero.
        /// </summary>
        private float GetTargetValue()
        {
            if (MaxValue == 0)
            {
                return 0;
            }

            return (float)(Value / MaxValue);
        }

        private void InitializeInternal(Item item, FontIcon? icon, string text, double value, double maxValue, string tooltip)
        {
            // The children are found by name, so the hierarchy must hold ProgressBar with Value
            // and MaxValue under it, and ThumbContainer with Thumb, Icon and Text.
            _progressBar = transform.Find<ProgressBar>("ProgressBar");
            _valueText = _progressBar.transform.Find<Text>("Value");
            _maxValueText = _progressBar.transform.Find<Text>("MaxValue");

            var thumbContainer = transform.Find("ThumbContainer");
            var thumb = thumbContainer.Find<RawImage>("Thumb");
            var iconText = thumbContainer.Find<Text>("Icon");
            var textText = thumbContainer.Find<Text>("Text");

            if (item != null)
            {
                thumb.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(item));
            }

            if (icon.HasValue)
            {
                iconText.SetFontIcon(icon.Value);
            }

            if (text != null)
            {
                textText.text = text;
            }

            // Each thumbnail child is shown only when its source was given. Each public overload
            // passes exactly one source, so exactly one child stays visible.
            thumb.SetActive(item != null);
            iconText.SetActive(icon.HasValue);
            textText.SetActive(text != null);

            if (tooltip != null)
            {
                Tooltip.For(thumbContainer, tooltip).LockBelow(-40);
            }
            else
            {
                // With no tooltip, the container's TooltipTarget component is removed.
                Destroy(thumbContainer.GetComponent<TooltipTarget>());
            }

            // The fields are written directly instead of through the setters, so the equality
            // checks cannot skip the first text write. The bar is set to the target at once rather
            // than animated from its previous fill.
            _value = value;
            _maxValue = maxValue;
            _progressBar.Progress = GetTargetValue();

            InvalidateValueText();
            InvalidateMaxValueText();
        }

        private void InvalidateMaxValueText()
        {
            _maxValueText.text = FormatValue(_maxValue);
        }

        private void InvalidateValueText()
        {
            _valueText.text = FormatValue(_value);
        }

        private void Update()
        {
            float target = GetTargetValue();
            // The damping uses a 0.2 second smooth time and unscaled delta time, so the bar keeps
            // easing even when Time.timeScale is zero.
            _progressBar.Progress = Mathf.SmoothDamp(_progressBar.Progress, target, ref _currentVelocity, 0.2f, float.PositiveInfinity, Time.unscaledDeltaTime);
        }

        public enum ValueFormat
        {
            Default,
            Money,
        }
    }
}
