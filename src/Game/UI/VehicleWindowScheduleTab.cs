/*
 * Builds and keeps current a scrollable list of a vehicle's schedule, with one view per root task,
 * a separator before every task and one after the last. Station tasks also list their subtasks.
 * Update polls the schedule's version number and rebuilds the whole list whenever it changes.
 * While a drag is in progress, Update also scrolls the list when the pointer nears its top or
 * bottom edge. Initialize must run before Update or EditMode, because it sets the window, the
 * cached version and the child references they read. An empty schedule hides the list and shows a
 * placeholder with an add button instead.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTab : MonoBehaviour
    {
        /// <summary>
        /// Tint used in place of a route color when the vehicle has no route.
        /// </summary>
        private static readonly Color _individualRouteColor = ColorHelper.FromHexString("c6c6c6");

        private bool _editMode;

        private Transform _placeholder;
        private Button _placeholderAddButton;

        private VehicleWindowScheduleTabRouteView _routeView;

        private ScrollRect _scrollView;

        /// <summary>
        /// Last schedule version seen. Update compares it every frame, so changes made from
        /// anywhere trigger a rebuild.
        /// </summary>
        private int _version;
        /// <summary>
        /// While true, Update runs edge scrolling every frame.
        /// </summary>
        public bool DragInProgress { get; set; }

        public bool EditMode
        {
            get => _editMode;
            set
            {
                // Setting the same value again does nothing, which avoids a needless rebuild.
                if (_editMode == value) return;
                // The normalized position is saved before the content is cleared. Canvases are
                // forced to lay out the new items first, so restoring it refers to the new content
                // height.
                var verticalNormalizedPosition = _scrollView.verticalNormalizedPosition;
                _editMode = value;
                _routeView.Invalidate();
                FillWithTasks();
                Canvas.ForceUpdateCanvases();
                _scrollView.verticalNormalizedPosition = verticalNormalizedPosition;
            }
        }

        public Vehicle Vehicle => Window.Vehicle;

        public VehicleWindow Window { get; private set; }

        public void FillWithTasks()
        {
            // Every item is destroyed and recreated, so item views keep no state across a rebuild.
            _scrollView.content.Clear(true);

            var rootTasks = Vehicle.Schedule.GetTasks();
            for (var i = 0; i < rootTasks.Count; i++)
            {
                // Separator i goes above task i and gets i as its insert index, and the trailing
                // one gets null. With two tasks, the separators get 0, 1 and null.
                AddSeparator(i);

                var task = rootTasks[i];
                var subTaskListItem = AddRootTaskItem(task);
                if (task is VehicleStationTask) subTaskListItem.FillWithSubTasks();
            }

            AddSeparator(null);

            Invalidate();
        }

        public Color GetSubtleRouteColor()
        {
            // Moves 70% of the way from the route color toward the content background, leaving
            // only a faint tint.
            return Color.Lerp(Vehicle.Route?.Color ?? _individualRouteColor, UIColors.Solid.ContentBackground, 0.7f);
        }

        public void Initialize(VehicleWindow window)
        {
            Window = window;
            // Caching the version here keeps the first Update from rebuilding straight after the
            // FillWithTasks call below.
            _version = Vehicle.Schedule.GetScheduleVersion();
            _routeView = transform.Find<VehicleWindowScheduleTabRouteView>("RouteViewWrapper/RouteView");
            _routeView.Initialize(this);

            _scrollView = transform.Find<ScrollRect>("ScrollView");
            _placeholder = transform.Find("Placeholder");
            _placeholderAddButton = transform.Find<Button>("AddButton");
            // The placeholder button adds a stop with a null insert index and turns on edit mode
            // once the task has been added.
            _placeholderAddButton.onClick.AddListener(() =>
            {
                new VehicleWindowScheduleTabAddStopUI()
                    .Show(Window, null, _ =>
                    {
                        EditMode = true;
                    });
            });
            _placeholderAddButton.transform.Find<Text>("Text").text = S.VehicleWindowScheduleAddStop;
            _placeholder.Find<Text>("Text").text = S.VehicleWindowSchedulePlaceholder;

            FillWithTasks();
        }

        [UsedImplicitly]
        public void Update()
        {
            var version = Vehicle.Schedule.GetScheduleVersion();
            if (version != _version)
            {
                FillWithTasks();
                _version = version;
            }

            if (DragInProgress)
            {
                DoEdgeScroll();
            }
        }

        internal void ScrollToTaskNextFrame(RootTask task)
        {
            // The coroutine waits one frame so newly built views have a layout before scrolling to
            // them.
            StartCoroutine(ScrollToTaskView(task));
        }

        private VehicleWindowScheduleTabRootTaskView AddRootTaskItem(RootTask task)
        {
            var element = Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabRootTaskView, _scrollView.content);
            element.Initialize(task, this);
            return element;
        }

        private void AddSeparator(int? insertIndex)
        {
            Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabSeparatorView, _scrollView.content).Initialize(this, insertIndex);
        }

        private void DoEdgeScroll()
        {
            // Edge bands are 50 units deep inside the list's screen rect, measured from yMin and
            // yMax, with screen y growing upward.
            const float _edgeMargin = 50.0f;

            var mousePosition = Input.mousePosition.y;
            var rect = UIManager.Current.RectTransformToScreenRect(_scrollView.GetComponent<RectTransform>());
            var upperBound = rect.yMin + _edgeMargin;
            var lowerBound = rect.yMax - _edgeMargin;

            float distance;
            int direction;
            if (mousePosition < upperBound)
            {
                distance = upperBound - mousePosition;
                direction = -1;
            }
            else if (mousePosition > lowerBound)
            {
                distance = mousePosition - lowerBound;
                direction = 1;
            }
            else
            {
                return;
            }

            // Speed ramps from 0 at 10 units past a band limit to 1 at 100 units, in normalized
            // position per second. For example, 55 units gives (55-10)/90 = 0.5. Unscaled time
            // keeps it working when time scale is 0.
            _scrollView.verticalNormalizedPosition += direction * Mathf.InverseLerp(10.0f, 100.0f, distance) * Time.unscaledDeltaTime;
        }

        private void Invalidate()
        {
            // Visibility follows the live task count, not the number of built items.
            var hasRootTask = Vehicle.Schedule.GetTasks().Count > 0;
            _scrollView.SetActive(hasRootTask);
            _placeholder.SetActive(!hasRootTask);
            _placeholderAddButton.SetActive(!hasRootTask);
        }

        private IEnumerator ScrollToTaskView(RootTask task)
        {
            yield return null;
            // Separators lack the root task view component and are skipped by the null check.
            foreach (Transform child in _scrollView.content)
            {
                var taskView = child.GetComponent<VehicleWindowScheduleTabRootTaskView>();
                if (taskView == null) continue;
                if (taskView.Task != task) continue;
                _scrollView.BringItemIntoView(taskView.transform, 30.0f);
            }
        }
    }
}
