/*
 * Base for views that show transfer progress: a fill bar, a percent label and an icon that scrolls
 * vertically. Subclasses set the scroll speed and push values through Report. Activation resets
 * the bar to 0 and the icon to the origin.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetManagement.UI
{
    public abstract class PackBrowserItemTransferringView : PackBrowserItemStateView
    {
        private RectTransform _icon;
        private Panel _progressFill;
        private Text _progressText;

        protected abstract float IconAnimationSpeed { get; }

        public override void Initialize(PackBrowserItem item)
        {
            base.Initialize(item);

            _progressText = transform.Find<Text>("ProgressText");
            _progressFill = transform.Find<Panel>("ProgressFill");
            _icon = transform.Find<RectTransform>("IconCanvas/Mask/Icon");
        }

        public override void OnActivate(bool revealControls)
        {
            base.OnActivate(revealControls);

            Report(0.0f);
            // Resetting to the default position starts the scroll loop from the centre each time
            // the view becomes active.
            _icon.anchoredPosition = default;
        }

        public override void Update()
        {
            base.Update();

            var delta = IconAnimationSpeed * Time.unscaledDeltaTime;

            var position = _icon.anchoredPosition.y + delta;
            const float padding = 12.0f;
            const float paddedSize = 24.0f;
            // Wraps y into the range -12 to 12. At speed -30 with y = -11.9 and a delta of -0.5,
            // the value becomes -12.4, then -0.4 after padding, 23.6 after Repeat, and 11.6, so
            // the icon re-enters from the top.
            _icon.anchoredPosition = new Vector2(0.0f, Mathf.Repeat(position + padding, paddedSize) - padding);
        }

        protected void Report(float value)
        {
            _progressFill.FillAmount = value;
            // The same value drives both the fill amount and the percent text, so they stay in
            // step.
            _progressText.text = value.ToPercentString();
        }
    }
}
