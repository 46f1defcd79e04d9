using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Marker over a conveyor filter or connector showing the icon of the item it lets through.
    /// It shows by the target's visibility setting, and while the target is under the cursor.
    /// </summary>
    public class FilterIndicator : WorldIndicator
    {
        private RawImage _image;
        private IFilterIndicatorTarget _target;
        private float _underCursorResetTime;

        public override bool IsVisible => GetIsVisible();

        protected override AnimationDuration IsVisibleAnimationDuration => new AnimationDuration(0.1f, 0.05f);

        public static FilterIndicator For(IFilterIndicatorTarget target)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            var indicator = UnityEngine.Object.Instantiate(R.Game.UI.FilterIndicator);
            indicator.Initialize(target);
            return indicator;
        }

        protected override Vector3 GetWorldPosition() => _target.Position;

        protected override void InvalidateContent()
        {
            var filter = _target.Filter;
            _image.gameObject.SetActive(filter != null);
            if (filter != null)
            {
                _image.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(filter));
            }
        }

        private bool GetIsVisible()
        {
            if (_target.IsPointerOver)
            {
                // Lingers 0.05 s after the cursor leaves, so it does not flicker between frames.
                _underCursorResetTime = Time.unscaledTime + 0.05f;
                return true;
            }
            return VisibilitySettingsHelper.IsVisible(_target.Visibility) || _underCursorResetTime > Time.unscaledTime;
        }

        private void Initialize(IFilterIndicatorTarget target)
        {
            name = "FilterIndicator";
            _target = target;
            _image = transform.Find<RawImage>("Image");
            InvalidateContentInterval = 0.3f;
            Manager<IndicatorManager>.Current.AddIndicator(this, Manager<IndicatorHelper>.Current.DevicesLayer);
        }
    }
}
