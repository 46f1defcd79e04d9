/*
 * Lets the user reorder schedule rows by dragging a grip. Pointer down records the task's schedule
 * index, inserts a placeholder at the row's sibling slot, marks the row and tab as dragging, and
 * shows a DraggingViewFrame. Each drag event may move the placeholder over the row under the
 * cursor and update the target index. Pointer up passes the move to the subclass's
 * MoveTaskInSchedule, or calls FillWithTasks when the index is unchanged; Initialize must run
 * first, since every handler reads _view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using Object = UnityEngine.Object;

namespace QuateRel.Game.UI
{
    public abstract class VehicleWindowScheduleTabGripHandle<T> : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
        where T : ScheduleTask
    {
        private DraggingViewFrame _detachedViewFrame;
        /// <summary>
        /// _originalIndex and _targetIndex are schedule task indices from GetIndex, not sibling
        /// indices in the layout.
        /// </summary>
        private int _originalIndex;
        private Transform _placeholder;
        private int _targetIndex;
        private VehicleWindowScheduleTabTaskView<T> _view;
        private Transform _viewParent;

        protected abstract Component InstantiatePlaceholder(Transform parent);
        protected abstract void MoveTaskInSchedule(T task, int oldIndex, int newIndex);

        public void Initialize(VehicleWindowScheduleTabTaskView<T> view)
        {
            _view = view;
            _viewParent = view.transform.parent;
            // If the window closes mid-drag, OnWindowClosed closes the frame.
            view.ScheduleTab.Window.Closed += OnWindowClosed;
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Only the sign of the vertical movement matters; events with no vertical movement
            // change nothing.
            var direction = Math.Sign(eventData.delta.y);
            if (direction == 0)
            {
                return;
            }

            var targetView = GetTargetTaskViewUnderCursor(_viewParent, out var localY);
            if (targetView == null)
            {
                return;
            }

            var targetViewRect = targetView.GetComponent<RectTransform>();
            // Swaps only after the cursor crosses the target row's midpoint in the drag direction.
            // localY is negative below the row's top, so -localY is the depth into the row.
            // Example: a 40-high row, dragging down (direction -1, screen y grows upward), at depth
            // 10 compares 10 with 20, giving -1, so it returns; at depth 30 the result is 1 and it
            // swaps.
            if (Comparer<float>.Default.Compare(-localY, targetViewRect.rect.height / 2) == direction)
            {
                return;
            }

            // Both sibling indices are read before the move and passed to OnPlaceholderMoved, so
            // subclasses see where the placeholder came from and where it went.
            var placeholderIndex = _placeholder.transform.GetSiblingIndex();
            var targetIndex = targetViewRect.GetSiblingIndex();

            _placeholder.SetSiblingIndex(targetIndex);

            _targetIndex = targetView.Task.GetIndex();
            // When the target lies on the opposite side from the drag direction relative to the
            // start, the drop lands one step back toward the original. Example: original 2, drag
            // down over task 5 gives target 5; dragging back up over 3 puts the placeholder above
            // task 3 and gives 3-1=2.
            if (Mathf.Sign(_originalIndex - _targetIndex) != direction)
            {
                _targetIndex -= direction;
            }
            
            OnPlaceholderMoved(_viewParent, placeholderIndex, targetIndex);

            Manager<SoundManager>.Current.PlayOnce(R.Audio.SilentClick);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _originalIndex = _view.Task.GetIndex();
            _targetIndex = _originalIndex;

            AddPlaceholder();

            _view.Dragging = true;
            _view.ScheduleTab.DragInProgress = true;

            // The frame is kept so that pointer up or a window close can close it.
            _detachedViewFrame = DraggingViewFrame.ShowFor(_view.GetComponent<RectTransform>(), true);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _view.ScheduleTab.DragInProgress = false;

            // With no net change there is no schedule edit; the tab only refills its rows through
            // FillWithTasks.
            if (_originalIndex != _targetIndex)
            {
                ApplyDrag();
            }
            else
            {
                CancelDrag();
            }

            _detachedViewFrame.Close();
            _detachedViewFrame = null;

            Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);
        }

        protected virtual void OnPlaceholderMoved(Transform parent, int fromSiblingIndex, int toSiblingIndex)
        {
        }

        /// <summary>
        /// Scans the container's children in order and returns the first task view whose screen
        /// span contains the cursor's y, bottom inclusive and top exclusive, skipping children
        /// without a task view. localY is the cursor's height in the row's local space, taken at
        /// the row's left edge. With no hit, localY is 0 and the result is null.
        /// </summary>
        private static VehicleWindowScheduleTabTaskView<T> GetTargetTaskViewUnderCursor(Transform viewsContainer,
            out float localY)
        {
            // Reads Input.mousePosition directly rather than the event's position.
            var cursorY = Input.mousePosition.y;
            foreach (Transform child in viewsContainer)
            {
                var component = child.GetComponent<VehicleWindowScheduleTabTaskView<T>>();
                if (component == null)
                {
                    continue;
                }

                var rect = component.GetComponent<RectTransform>();
                var topLeft = UIManager.Current.RectTransformCornerToScreenPoint(rect, RectTransformCorner.TopLeft);
                var bottomLeft = UIManager.Current.RectTransformCornerToScreenPoint(rect, RectTransformCorner.BottomLeft);
                if (cursorY >= bottomLeft.y && cursorY < topLeft.y)
                {
                    localY = rect.InverseTransformPoint(
                        UIManager.Current.ScreenToCanvasPoint(new Vector3(topLeft.x, cursorY))).y;
                    return component;
                }
            }

            localY = 0;
            return null;
        }

        private void AddPlaceholder()
        {
            _placeholder = InstantiatePlaceholder(_viewParent).transform;
            _placeholder.GetComponent<Graphic>().color = _view.ScheduleTab.GetSubtleRouteColor();

            var layoutElement = _placeholder.GetComponent<LayoutElement>();
            if (layoutElement != null)
            {
                // Gives the placeholder the same height as the dragged row.
                layoutElement.preferredHeight = _view.GetComponent<RectTransform>().rect.height;
            }

            // Setting the placeholder to the row's sibling index puts it just before the row and
            // pushes the row down one slot.
            _placeholder.SetSiblingIndex(_view.transform.GetSiblingIndex());
        }

        private void ApplyDrag()
        {
            MoveTaskInSchedule(_view.Task, _originalIndex, _targetIndex);
        }

        private void CancelDrag()
        {
            _view.ScheduleTab.FillWithTasks();
        }

        private void OnWindowClosed()
        {
            // Null outside a drag, because pointer up clears the field.
            _detachedViewFrame?.Close();
        }
    }
}
