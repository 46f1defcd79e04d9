/*
 * A short-lived text label anchored at a world position. ShowHint instantiates the prefab,
 * registers it on the floating-hints indicator layer and initialises it. After that, OnUpdate
 * fades it along AlphaVsTime and GetScreenOffset moves it along OffsetVsTime. Both curves are
 * sampled at the elapsed fraction of Duration, measured in unscaled time, and the hint removes
 * itself when that fraction reaches 1.
 */
using UnityEngine;
using QuateRel.Game.UI;
using UnityEngine.UI;

namespace QuateRel.UI
{
    public class FloatingHint : WorldIndicator
    {
        public AnimationCurve AlphaVsTime;
        public Panel Background;
        public CanvasGroup CanvasGroup;
        public float Duration;
        public float MaxOffset;
        public AnimationCurve OffsetVsTime;
        public Text Text;

        private float _startTime;
        private Vector3 _worldPosition;

        public override bool IsVisible => VisibilitySettings.Current.FloatingHints.IsVisible();

        public static void ShowHint(string message, Vector3 worldPosition, Color color, PanelColor? background = default)
        {
            var hint = Instantiate(R.Views.FloatingHint);
            IndicatorManager.Current.AddIndicator(hint, IndicatorHelper.Current.FloatingHintsLayer);
            hint.Initialize(message, worldPosition, color, background);
        }

        public static void ShowMoneyHint(double value, Vector3 worldPosition)
        {
            ShowMoneyHint(value, worldPosition, null);
        }
        
        /// <summary>
        /// A reason, when given, is placed before the formatted amount inside a rich-text colour
        /// tag. Negative values get the negative text and background colours, while zero counts as
        /// positive; the background alpha is 0.3.
        /// </summary>
        public static void ShowMoneyHint(double value, Vector3 worldPosition, string reason)
        {
            var moneyText = UIFormat.Money.Format(value);
            if (reason != null)
            {
                moneyText = $"<color=#fff>{reason}:</color> {moneyText}";
            }

            var isNegative = value < 0;
            
            var textColor = value < 0 ? ColorHelper.FromHexString("ff4949") : ColorHelper.FromHexString("c3ff47");
            var background = isNegative ? ColorHelper.FromHexString("230001") : ColorHelper.FromHexString("1e2412");
            var backgroundAlpha = 0.3f;
            ShowHint(moneyText, worldPosition, textColor, new PanelColor(background, backgroundAlpha));
        }

        public static void ShowNegativeHint(string message, Vector3 worldPosition)
        {
            ShowHint(message, worldPosition, Color.red, new PanelColor(Color.black, 0.7f));
        }

        public static void ShowNotEnoughMoneyHint(Vector3 hintPosition)
        {
            ShowNegativeHint("Not enough money", hintPosition);
        }

        /// <summary>
        /// The start time uses unscaled time, so changes to time scale do not slow or speed the
        /// hint. OnUpdate runs once here so alpha is set right away. Without an override, the
        /// prefab's own background is kept.
        /// </summary>
        public void Initialize(string message, Vector3 worldPosition, Color color, PanelColor? overrideBackground = default)
        {
            Text.text = message;
            Text.color = color;
            if (overrideBackground.HasValue)
            {
                overrideBackground.Value.Apply(Background);
            }
            _worldPosition = worldPosition;
            _startTime = Time.unscaledTime;
            OnUpdate();
        }

        public override void OnUpdate()
        {
            // InverseLerp clamps the result to 0..1. For example, Duration 2 with 1.5 s elapsed
            // gives 0.75; the value reaches 1 once the full duration has passed.
            var normalizedTime = Mathf.InverseLerp(_startTime, _startTime + Duration, Time.unscaledTime);
            CanvasGroup.alpha = AlphaVsTime.Evaluate(normalizedTime);
            if (normalizedTime == 1)
            {
                Remove();
            }
        }

        protected override Vector2 GetScreenOffset()
        {
            var normalizedTime = Mathf.InverseLerp(_startTime, _startTime + Duration, Time.unscaledTime);
            var offset = OffsetVsTime.Evaluate(normalizedTime);
            // Only a vertical offset is returned. For example, a curve value of 0.5 with MaxOffset
            // 40 gives 20.
            return new Vector3(0f, offset * MaxOffset);
        }

        protected override Vector3 GetWorldPosition()
        {
            return _worldPosition;
        }
    }
}
