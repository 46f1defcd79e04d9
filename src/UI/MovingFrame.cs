using System.Collections;
using UnityEngine;

namespace QuateRel.UI
{
    /// <summary>
    /// Contains data and methods defining panel's position on screen.
    /// </summary>
    public abstract class MovingFrame : Frame
    {
        /// <summary>
        /// Values to be added to panel's rect to form it's margin.
        /// </summary>
        public RectOffset Margin { get; } = new RectOffset();

        protected abstract Vector2 ClampPositionToScreen(Rect rect, Vector2 screenSize);

        /// <summary>
        /// Ensures the panel is fully visible on screen. Note: panel must be active.
        /// </summary>
        public void ClampPositionToScreen()
        {
            var unscaledScreenRect = GetUnscaledScreenRect();
            // Dividing by UIManager.Scale turns the screen size into the same unscaled units that
            // GetUnscaledScreenRect uses.
            var screenSize = new Vector2(Screen.width, Screen.height) / UIManager.Scale;
            var adjustment = ClampPositionToScreen(unscaledScreenRect, screenSize) - unscaledScreenRect.position;
            // Only the difference between the clamped and current positions is applied, so the
            // current layout offset is kept.
            transform.localPosition += (Vector3)adjustment;
        }

        public Rect GetUnscaledScreenRect()
        {
            var corners = RectTransform.GetWorldCorners();
            var topLeft = UIManager.CanvasToScreenPoint(corners[0]);
            var bottomRight = UIManager.CanvasToScreenPoint(corners[2]);
            var scale = UIManager.Current.Scale;
            // corners[0] and corners[2] are the bottom-left and top-right world corners.
            var rect = new Rect(topLeft / scale, (bottomRight - topLeft) / scale);
            // The margin grows the rect, so clamping keeps the margin on screen too.
            return Rect.MinMaxRect(rect.xMin - Margin.left, rect.yMin - Margin.bottom, rect.xMax + Margin.right, rect.yMax + Margin.top);
        }

        protected internal override void OnScreenSizeChanged()
        {
            base.OnScreenSizeChanged();
            if (isActiveAndEnabled)
            {
                // Clamping is delayed a frame so the rect transform has its new size before it is
                // measured. A coroutine can't start on an inactive object, so inactive frames skip
                // clamping.
                StartCoroutine(ClampPositionToScreenNextFrame());
            }
        }

        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();
            if (isActiveAndEnabled)
            {
                StartCoroutine(ClampPositionToScreenNextFrame());
            }
        }

        // Some methods require updated rect transform size or position.
        private IEnumerator ClampPositionToScreenNextFrame()
        {
            yield return null;
            ClampPositionToScreen();
        }
    }
}
