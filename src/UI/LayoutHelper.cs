using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
    /// <summary>
    /// Contains helper methods to ease UI layout.
    /// </summary>
    public static class LayoutHelper
    {
        /// <summary>
        /// Flags can be combined; MakeLayoutGroup tests each single flag, so a combined value such
        /// as All switches on all four layout group options.
        /// </summary>
        [Flags]
        public enum ChildSizing
        {
            None = 0,
            ChildControlsWidth = 1 << 0,
            ChildControlsHeight = 1 << 1,
            ChildForceWidthExpand = 1 << 2,
            ChildForceHeightExpand = 1 << 3,

            ChildControlsSize = ChildControlsWidth | ChildControlsHeight,
            ChildForceExpand = ChildForceWidthExpand | ChildForceHeightExpand,
            All = ChildControlsSize | ChildForceExpand
        }

        public enum Orientation
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// Creates a new game object with a RectTransform component and parents it to the specified container.
        /// </summary>
        public static GameObject AddUIChild(this Transform parent, string name)
        {
            GameObject gameObject = new GameObject(name, typeof(RectTransform));
            // Passing false keeps local values, so the new rect is laid out in the parent's space
            // and does not keep its world position.
            gameObject.transform.SetParent(parent, false);
            return gameObject;
        }

        /// <summary>
        /// Adjusts transform's anchors and pivot to maintain it's sides on the container layout while repositioning element.
        /// </summary>
        public static void Anchor(this Transform transform, Anchoring anchoring)
        {
            var pivot = GetPivot(anchoring);
            var rectTransform = transform.GetComponent<RectTransform>();
            // Anchors and pivot share one point, so the element keeps a fixed offset from that
            // corner or edge when the parent resizes; it is not stretched.
            rectTransform.anchorMin = rectTransform.anchorMax = rectTransform.pivot = pivot;
        }

        /// <summary>
        /// Adds ContentSizeFitter component switching on size adjustment based on the <see cref="FitContentAxis"/>.
        /// </summary>
        public static ContentSizeFitterEx FitContent(Transform target, FitContentAxis axis = FitContentAxis.Both)
        {
            // An existing fitter is reused, so calling this twice just overwrites both fit modes.
            var component = target.gameObject.GetOrAddComponent<ContentSizeFitterEx>();
            // Unlike the other helpers, this is not an extension method and must be called as
            // LayoutHelper.FitContent(target).
            component.horizontalFit = axis.HasFlag(FitContentAxis.Horizontal) ? ContentSizeFitter.FitMode.PreferredSize : ContentSizeFitter.FitMode.Unconstrained;
            component.verticalFit = axis.HasFlag(FitContentAxis.Vertical) ? ContentSizeFitter.FitMode.PreferredSize : ContentSizeFitter.FitMode.Unconstrained;
            return component;
        }

        /// <summary>
        /// Excludes element from the layout without deactivating the hierarchy.
        /// </summary>
        public static void MakeIgnoreLayout(this Transform transform)
        {
            transform.gameObject.GetOrAddComponent<LayoutElement>().ignoreLayout = true;
        }

        /// <summary>
        /// Adds LayoutGroup component arranging children in the specified orientation.
        /// </summary>
        public static HorizontalOrVerticalLayoutGroup MakeLayoutGroup(this Transform target, Orientation orientation, RectOffset padding, float spacing = 0, TextAnchor childAlignment = TextAnchor.UpperLeft, ChildSizing childSizing = ChildSizing.ChildControlsSize)
        {
            var gameObject = target.gameObject;
            HorizontalOrVerticalLayoutGroup result;
            switch (orientation)
            {
                case Orientation.Horizontal:
                    // A GameObject can hold only one layout group, so the other orientation's
                    // group is removed first. DestroyImmediate is used because a deferred Destroy
                    // would still leave it in place when the new one is added.
                    UnityEngine.Object.DestroyImmediate(gameObject.GetComponent<VerticalLayoutGroup>());
                    result = gameObject.GetOrAddComponent<HorizontalLayoutGroup>();
                    break;

                case Orientation.Vertical:
                    UnityEngine.Object.DestroyImmediate(gameObject.GetComponent<HorizontalLayoutGroup>());
                    result = gameObject.GetOrAddComponent<VerticalLayoutGroup>();
                    break;

                default:
                    throw new ArgumentException("Unsupported orientation.");
            }
            // Each flag is tested alone, so None turns off child control and force expand on both
            // axes.
            result.childControlWidth = (childSizing & ChildSizing.ChildControlsWidth) == ChildSizing.ChildControlsWidth;
            result.childControlHeight = (childSizing & ChildSizing.ChildControlsHeight) == ChildSizing.ChildControlsHeight;
            result.childForceExpandWidth = (childSizing & ChildSizing.ChildForceWidthExpand) == ChildSizing.ChildForceWidthExpand;
            result.childForceExpandHeight = (childSizing & ChildSizing.ChildForceHeightExpand) == ChildSizing.ChildForceHeightExpand;
            result.childAlignment = childAlignment;
            // The RectOffset is stored by reference, so changing the passed instance later also
            // changes this group's padding.
            result.padding = padding;
            result.spacing = spacing;
            return result;
        }

        /// <summary>
        /// Sets the distance between bottom edge of rect transform and it's parent.
        /// </summary>
        public static void SetBottom(this RectTransform rectTransform, float bottom)
        {
            // offsetMin.y is the bottom edge's distance from its anchor, so a positive value moves
            // the edge up.
            rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, bottom);
        }

        /// <summary>
        /// Sets the distance between left edge of rect transform and it's parent.
        /// </summary>
        public static void SetLeft(this RectTransform rectTransform, float left)
        {
            rectTransform.offsetMin = new Vector2(left, rectTransform.offsetMin.y);
        }

        /// <summary>
        /// Sets the distance between right edge of rect transform and it's parent.
        /// </summary>
        public static void SetRight(this RectTransform rectTransform, float right)
        {
            // offsetMax is measured from the top-right anchor, so the right margin is negated. For
            // example, right = 10 gives offsetMax.x = -10.
            rectTransform.offsetMax = new Vector2(-right, rectTransform.offsetMax.y);
        }

        /// <summary>
        /// Sets the distance between top rect transform and it's parent.
        /// </summary>
        public static void SetTop(this RectTransform rectTransform, float top)
        {
            // The top margin is negated for the same reason as the right one.
            rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -top);
        }

        /// <summary>
        /// Makes this element fill it's parent.
        /// </summary>
        public static void Stretch(this Transform transform)
        {
            Stretch(transform, new RectOffset());
        }

        /// <summary>
        /// Makes this element fill it's parent with the specified margin.
        /// </summary>
        public static void Stretch(this Transform transform, RectOffset padding)
        {
            var rectTransform = transform.GetComponent<RectTransform>();
            rectTransform.anchorMin = new Vector2(0, 0);
            rectTransform.anchorMax = new Vector2(1, 1);
            // Stretched anchors make sizeDelta relative to the parent's size. For example, left 10
            // and right 30 give a width 40 less than the parent's.
            rectTransform.sizeDelta = new Vector2(-padding.horizontal, -padding.vertical);
            // This recenters the rect between unequal margins. With left 10 and right 30, x = (10
            // - 30) / 2 = -10.
            rectTransform.anchoredPosition = new Vector2((padding.left - padding.right) / 2f, (padding.bottom - padding.top) / 2f);
        }

        private static Vector2 GetPivot(Anchoring anchoring)
        {
            switch (anchoring)
            {
                case Anchoring.TopLeft:
                    return new Vector2(0, 1);

                case Anchoring.TopCenter:
                    return new Vector2(0.5f, 1);

                case Anchoring.TopRight:
                    return new Vector2(1, 1);

                case Anchoring.BottomLeft:
                    return new Vector2(0, 0);

                case Anchoring.BottomCenter:
                    return new Vector2(0.5f, 0);

                case Anchoring.BottomRight:
                    return new Vector2(1, 0);

                default:
                    // Center and any other unlisted value fall back to the middle point.
                    return new Vector2(0.5f, 0.5f);
            }
        }
    }
}
