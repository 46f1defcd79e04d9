/*
 * World-space warning marker that follows a target object. For creates it from a prefab, sets its
 * colors, symbol, target and offset, and registers it with IndicatorManager in the warnings layer.
 * Each late update pulses the image scale and removes the marker once the target is gone.
 * Visibility follows the WarningIndicators setting.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    [RequireComponent(typeof(Image))]
    public class WarningIndicator : WorldIndicator
    {
        private Image _image;
        private Text _label;

        public MonoBehaviour Target { get; set; }

        public Color Background
        {
            get => _image.color;
            set => _image.color = value;
        }

        public Color Foreground
        {
            get => _label.color;
            set => _label.color = value;
        }

        public string Symbol
        {
            get => _label.text;
            set => _label.text = value;
        }

        public Vector3 Offset { get; set; }

        public AnimationCurve AnimationCurve;

        public override bool IsVisible => VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.WarningIndicators);

        /// <summary>
        /// The property setters write straight into _image and _label, which Awake assigns; Unity
        /// runs Awake during Instantiate for an active prefab, so both are ready here.
        /// </summary>
        public static WarningIndicator For(MonoBehaviour target, Vector3 offset, Color background, Color foreground, string symbol)
        {
            WarningIndicator indicator = UnityEngine.Object.Instantiate(R.Game.UI.WarningIndicator);

            indicator.Target = target;
            indicator.Offset = offset;
            indicator.Background = background;
            indicator.Foreground = foreground;
            indicator.Symbol = symbol;

            Manager<IndicatorManager>.Current.AddIndicator(indicator, Manager<IndicatorHelper>.Current.WarningsLayer);
            return indicator;
        }

        public override void Awake()
        {
            base.Awake();

            _image = GetComponentInChildren<Image>();
            _label = GetComponentInChildren<Text>();

            _image.color = Background;
            _label.color = Foreground;
            _label.text = Symbol;
        }

        internal override void OnLateUpdate()
        {
            // Target is a MonoBehaviour, so Unity's equality makes it compare equal to null once
            // the object is destroyed, not only when it was never set.
            if (Target == null)
            {
                Remove();
                Target = null;
            }

            // Unscaled time keeps the pulse running whatever the game's time scale is; the curve's
            // output is used as a uniform scale factor.
            var scale = AnimationCurve.Evaluate(Time.unscaledTime);
            _image.transform.localScale = Vector3.one * scale;

            base.OnLateUpdate();
        }

        protected override Vector3 GetWorldPosition()
        {
            // Offset is added in world space to the target's current position on every call.
            return Target.transform.position + Offset;
        }
    }
}
