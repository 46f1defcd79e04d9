/*
 * A non-interactive frame sizes itself to its content plus padding over a half-transparent black
 * panel. It fades in and out by animating its CanvasGroup alpha.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
    /// <summary>
    /// Displays overlayed messages with no interaction on top of a current frame.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class OverlayPopup : Frame
    {
        private HorizontalOrVerticalLayoutGroup _rootLayoutGroup;
        private Panel _backgroundImage;

        /// <summary>
        /// This is valid only after InitializeFrame has created the layout group.
        /// </summary>
        public RectOffset Padding
        {
            get => _rootLayoutGroup.padding;
            set => _rootLayoutGroup.padding = value;
        }

        protected internal override void InitializeFrame()
        {
            // The frame starts fully transparent, so AnimateShow fades it in from zero.
            GetComponent<CanvasGroup>().alpha = 0;
            Priority = 5000;
            Interactable = false;

            // The preferred-size fitter, together with the horizontal layout group below, makes
            // the frame wrap its children plus Padding.
            var sizeFitter = gameObject.AddComponent<ContentSizeFitter>();
            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            _rootLayoutGroup = LayoutHelper.MakeLayoutGroup(transform, LayoutHelper.Orientation.Horizontal, new RectOffset());

            _backgroundImage = gameObject.AddComponent<Panel>();
            _backgroundImage.color = Color.black.WithAlpha(0.5f);
        }

        protected internal override IEnumerator AnimateShow()
        {
            var canvasGroup = GetComponent<CanvasGroup>();
            var from = canvasGroup.alpha;
            // Alpha follows from + t²·(1 − from). The duration shrinks with the fade still
            // remaining, so starting at 0.4 gives 0.15 × 0.6 = 0.09.
            return CoroutineRunner.StartRepeat(0.15f * (1f - from), t =>
            {
                canvasGroup.alpha = from + t * t * (1f - from);
            });
        }

        protected internal override IEnumerator AnimateHide()
        {
            var canvasGroup = GetComponent<CanvasGroup>();
            var from = canvasGroup.alpha;

            return CoroutineRunner.StartRepeat(0.5f * from, t =>
            {
                // Alpha follows (1 − t²)·from and eases down from the current value. Starting at
                // 1, t = 0.5 gives 0.75, and the duration is 0.5 × 1.
                t = (1f - t * t) * from;
                canvasGroup.alpha = t;
            });
        }
    }
}
