/*
 * Switches horizontal alignment according to whether the OverflowClipper on the same object
 * reports overflow. Each LateUpdate it applies the chosen alignment to a Text and a horizontal or
 * vertical layout group if present, keeping their vertical alignment. It also drives the
 * RectTransform pivot x and anchors x to match. ExecuteAlways makes this run in the editor too.
 */
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls {
    [ExecuteAlways]
    [RequireComponent(typeof(OverflowClipper))]
    [DefaultExecutionOrder(21)]
    public class OverflowAligner : MonoBehaviour {
        [SerializeField] private TextAlignment _defaultAlignment = TextAlignment.Center;
        [SerializeField] private TextAlignment _overflowAlignment;

        private OverflowClipper _overflowClipper;
        private RectTransform _rectTransform;
        /// <summary>
        /// Registers pivot x and anchor x as driven by this component, so Unity treats them as
        /// controlled here rather than as user edits.
        /// </summary>
        private DrivenRectTransformTracker _tracker;

        public TextAlignment DefaultAlignment {
            get => _defaultAlignment;
            set => _defaultAlignment = value;
        }

        public TextAlignment OverflowAlignment {
            get => _overflowAlignment;
            set { _overflowAlignment = value; }
        }


        private OverflowClipper OverflowClipper {
            get {
                if (_overflowClipper == null) {
                    _overflowClipper = GetComponent<OverflowClipper>();
                }

                return _overflowClipper;
            }
        }

        private RectTransform RectTransform {
            get {
                if (_rectTransform == null) {
                    _rectTransform = GetComponent<RectTransform>();
                }

                return _rectTransform;
            }
        }

        protected virtual void LateUpdate() {
            // The overflow state is read from the clipper every frame.
            var alignment = OverflowClipper.IsOverflowing ? _overflowAlignment : _defaultAlignment;
            if (RectTransform.TryGetComponent(out Text text)) {
                // Only the horizontal part changes; the existing vertical alignment is passed
                // through.
                text.alignment = GetTextAnchor(alignment, text.alignment.GetVerticalAlignment());
            }

            if (RectTransform.TryGetComponent(out HorizontalOrVerticalLayoutGroup layoutGroup)) {
                layoutGroup.childAlignment =
                    GetTextAnchor(alignment, layoutGroup.childAlignment.GetVerticalAlignment());
            }

            UpdateRectTransform(alignment);
        }

        protected virtual void OnDisable() {
            // Releases the driven properties so they can be edited again while disabled.
            _tracker.Clear();
        }

        /// <summary>
        /// Maps to a normalized position: left 0, center 0.5, right 1.
        /// </summary>
        private float GetAnchor(TextAlignment alignment) {
            switch (alignment) {
                case TextAlignment.Left: return 0f;
                case TextAlignment.Center: return 0.5f;
                case TextAlignment.Right: return 1f;
                default: throw new InvalidEnumArgumentException();
            }
        }

        private TextAnchor GetTextAnchor(TextAlignment horizontal, VerticalAlignment vertical) {
            switch (horizontal) {
                case TextAlignment.Left: {
                    switch (vertical) {
                        case VerticalAlignment.Upper: return TextAnchor.UpperLeft;
                        case VerticalAlignment.Middle: return TextAnchor.MiddleLeft;
                        default: return TextAnchor.LowerLeft;
                    }
                }

                case TextAlignment.Center: {
                    switch (vertical) {
                        case VerticalAlignment.Upper: return TextAnchor.UpperCenter;
                        case VerticalAlignment.Middle: return TextAnchor.MiddleCenter;
                        default: return TextAnchor.LowerCenter;
                    }
                }

                case TextAlignment.Right: {
                    switch (vertical) {
                        case VerticalAlignment.Upper: return TextAnchor.UpperRight;
                        case VerticalAlignment.Middle: return TextAnchor.MiddleRight;
                        default: return TextAnchor.LowerRight;
                    }
                }

                default: throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Pivot x and both anchors x share one value. Example: Right gives 1, pinning the rect to
        /// the parent's right edge so width changes extend leftward.
        /// </summary>
        private void UpdateRectTransform(TextAlignment alignment) {
            _tracker.Clear();
            _tracker.Add(this, RectTransform,
                DrivenTransformProperties.PivotX |
                DrivenTransformProperties.AnchorMinX |
                DrivenTransformProperties.AnchorMaxX);

            var rectTransform = RectTransform;
            var anchor = GetAnchor(alignment);
            var pivot = rectTransform.pivot;
            var anchorMin = rectTransform.anchorMin;
            var anchorMax = rectTransform.anchorMax;
            pivot.x = anchorMin.x = anchorMax.x = anchor;
            rectTransform.pivot = pivot;
            rectTransform.anchorMin = anchorMin;
            rectTransform.anchorMax = anchorMax;
        }
    }
}
