using UnityEngine;

namespace QuateRel.UI
{
    /// <summary>
    /// Lifts a view out of its layout while it is dragged: the view moves into this top frame,
    /// keeps its size and screen position, and follows the cursor (only up and down when
    /// verticalOnly). On close it is destroyed with the frame when destroyViewOnClose, because the
    /// list it came from is rebuilt, or else put back where it was.
    /// </summary>
    public class DraggingViewFrame : Frame
    {
        private bool _destroyViewOnClose;
        private Vector2 _grabOffset;
        private Transform _originalParent;
        private int _originalSiblingIndex;
        private bool _verticalOnly;
        private RectTransform _view;

        public static DraggingViewFrame ShowFor(RectTransform view, bool destroyViewOnClose, bool verticalOnly = true)
        {
            var frame = UIManager.Current.CreateFrame<DraggingViewFrame>();
            frame.Initialize(view, destroyViewOnClose, verticalOnly);
            frame.Show();
            return frame;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            // Above windows and popups, and clicks go through to what lies under the cursor.
            Priority = 3000;
            Interactable = false;
        }

        protected internal override void OnClose()
        {
            if (!_destroyViewOnClose && _view != null && _originalParent != null)
            {
                _view.SetParent(_originalParent, false);
                _view.SetSiblingIndex(_originalSiblingIndex);
            }
            base.OnClose();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (_view == null)
            {
                return;
            }
            var position = (Vector2)UIManager.Current.ScreenToCanvasPoint(Input.mousePosition) - _grabOffset;
            if (_verticalOnly)
            {
                position.x = _view.position.x;
            }
            _view.position = new Vector3(position.x, position.y, _view.position.z);
        }

        private void Initialize(RectTransform view, bool destroyViewOnClose, bool verticalOnly)
        {
            _view = view;
            _destroyViewOnClose = destroyViewOnClose;
            _verticalOnly = verticalOnly;
            _originalParent = view.parent;
            _originalSiblingIndex = view.GetSiblingIndex();

            var size = view.rect.size;
            // The grab point is kept under the cursor, so the view does not jump to it.
            _grabOffset = (Vector2)UIManager.Current.ScreenToCanvasPoint(Input.mousePosition) - (Vector2)view.position;
            view.SetParent(transform, true);
            view.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
            view.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
        }
    }
}
