/*
 * Shows the add-order button under a station task and, on click, opens a menu of the subtask kinds
 * the user may add to it. A chosen kind is created, appended to this station task and cloned onto
 * the matching station task of every other vehicle on the route. The tab is then asked to scroll
 * to the parent task one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabAddSubTaskView : MonoBehaviour
    {
        private VehicleWindowScheduleTab _scheduleTab;
        private VehicleStationTask _stationTask;

        public void Initialize(VehicleWindowScheduleTab scheduleTab, VehicleStationTask stationTask)
        {
            _scheduleTab = scheduleTab;
            _stationTask = stationTask;

            var button = transform.Find<Button>("Content/AddOrder");
            button.onClick.AddListener(OnAddOrderClick);

            transform.Find<Text>("Content/AddOrder/Name").text = S.VehicleWindowScheduleAddOrder.ToUpper();
        }

        private void AddSubTaskToSchedule(SubTask task)
        {
            if (task == null) throw new System.ArgumentNullException(nameof(task));
            _stationTask.AddSubTask(task);
            var vehicle = _stationTask.Vehicle;
            if (vehicle.Route != null) // add subtask to route vehicles schedules
            {
                var routeVehicles = vehicle.Route.Vehicles;
                foreach (var v in routeVehicles)
                    if (v != vehicle)
                    {
                        // Relies on route vehicles' schedules sharing this order. The root task at
                        // this station task's index is cast to VehicleStationTask, and the cast
                        // throws if it is anything else.
                        var routeStationTask = (VehicleStationTask)v.Schedule.GetTasks()[_stationTask.GetIndex()];
                        var clonedSubTask = task.Clone(routeStationTask);
                        routeStationTask.AddSubTask(clonedSubTask);
                    }
            }
        }

        private void OnAddOrderClick()
        {
            var target = transform.GetComponent<RectTransform>();
            // The menu is anchored at the view's bottom-left corner, shifted 14 left and 8 up. The
            // offset is multiplied by the UI scale so it looks the same at every scale.
            var position = (Vector2)UIManager.Current.RectTransformCornerToScreenPoint(target, RectTransformCorner.BottomLeft) +
                           new Vector2(-14.0f, 8.0f) * UIManager.Current.Scale;

            var popup = UIManager.Current.CreateFrame<VehicleWindowScheduleTabSubTasksPicker>(position);
            SetupOrdersPicker(popup);

            popup.Parent = GetComponentInParent<VehicleWindow>();
            popup.Show();
        }

        private void SetupOrdersPicker(VehicleWindowScheduleTabSubTasksPicker picker)
        {
            foreach (var taskAppearance in VehicleTaskAppearances.GetAll())
            {
                var vehicleTaskAppearance = taskAppearance.Value;
                // Keeps only subtask types that the user may add and whose predicate, if any,
                // accepts this station task.
                if (!typeof(SubTask).IsAssignableFrom(taskAppearance.Key) ||
                    !vehicleTaskAppearance.CanBeAddedByUser ||
                    vehicleTaskAppearance.Predicate != null && !vehicleTaskAppearance.Predicate(_stationTask)) continue;
                picker.AddItem(vehicleTaskAppearance.Icon.Value, vehicleTaskAppearance.DisplayName, vehicleTaskAppearance.Description, () =>
                {
                    // The dictionary key is the task type passed to SubTask.Create.
                    var task = SubTask.Create(taskAppearance.Key, _stationTask);
                    AddSubTaskToSchedule(task);
                    _scheduleTab.ScrollToTaskNextFrame(task.ParentTask);
                });
            }
        }
    }
}
