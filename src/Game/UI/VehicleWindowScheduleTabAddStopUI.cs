/*
 * Runs the flow for adding a stop to a vehicle's schedule. Show activates a destination picker
 * tool. Picking a depot adds a depot task at once, while picking a station opens a menu of stop
 * kinds at the mouse position, each building a station task with its own subtasks or behavior.
 * Every new root task is inserted at the stored index in this vehicle's schedule, and when the
 * vehicle is on a route, a clone goes in at the same index for each other vehicle on that route.
 * Change events are raised afterwards. The fields stored by Show are read by all later callbacks,
 * so one instance serves one add.
 */
using System;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabAddStopUI
    {
        private VehicleStationDestination _destination;

        /// <summary>
        /// Passed unchanged to Schedule.AddTask for this vehicle and every route vehicle.
        /// </summary>
        private int? _insertIndex;
        /// <summary>
        /// Called last, after the task is in all schedules and the events have been raised.
        /// </summary>
        private Action<RootTask> _onTaskAdded;

        private VehicleWindow _parent;

        private Vehicle _vehicle;

        public void Show(VehicleWindow parent, int? insertIndex, Action<RootTask> onTaskAdded = null)
        {
            _parent = parent;
            _vehicle = parent.Vehicle;
            _insertIndex = insertIndex;
            _onTaskAdded = onTaskAdded;

            UIManager.Current.SetTool(new VehicleDestinationPickerTool(_vehicle.Type, null, destination =>
            {
                // Nothing is added once the parent window compares equal to null.
                if (_parent == null) return;
                switch (destination)
                {
                    case VehicleStationDestination vehicleStationDestination:
                        _destination = vehicleStationDestination;
                        ShowPicker();
                        break;
                    case VehicleDepotDestination vehicleDepotDestination:
                        AddVehicleDepotTask(vehicleDepotDestination);
                        break;
                    // Destination kinds other than station or depot throw.
                    default: throw new ArgumentOutOfRangeException(nameof(destination));
                }
            }), false);
        }

        private void AddRootTaskToSchedule(RootTask task)
        {
            if (task == null) throw new ArgumentNullException(nameof(task));
            // The own schedule is updated first. Each other route vehicle then gets its own clone
            // made for it, inserted at the same index so the route's schedules keep matching
            // order.
            _vehicle.Schedule.AddTask(task, _insertIndex);
            if (_vehicle.Route != null) // add task to route vehicles schedules
            {
                var routeVehicles = _vehicle.Route.Vehicles;
                foreach (var vehicle in routeVehicles)
                    if (vehicle != _vehicle)
                    {
                        var clonedTask = task.Clone(vehicle);
                        vehicle.Schedule.AddTask(clonedTask, _insertIndex);
                    }

                // The route event is raised only for vehicles on a route, while the root schedule
                // event is always raised.
                VehicleRouteManager.Current.RaiseRouteChangedEvent(_vehicle, _vehicle.Route);
            }

            VehicleManager.Current.RaiseRootScheduleChangedEvent(_vehicle);
        }

        private void AddVehicleDepotTask(VehicleDepotDestination vehicleDepotDestination)
        {
            var task = new VehicleDepotTask(_vehicle);
            task.SetDestination(vehicleDepotDestination, false);
            AddRootTaskToSchedule(task);

            _onTaskAdded?.Invoke(task);
        }

        private void AddVehicleStationTask(Action<VehicleStationTask> setupTask)
        {
            var task = new VehicleStationTask(_vehicle);
            task.SetDestination(_destination, false);
            setupTask?.Invoke(task);
            AddRootTaskToSchedule(task);

            _onTaskAdded?.Invoke(task);
        }

        private void SetupPicker(VehicleWindowScheduleTabSubTasksPicker picker)
        {
            var tasksAppearances = VehicleTaskAppearances.GetAll();

            // Load, unload and transfer are offered only when the station location is not a
            // waypoint. Waypoint and go-to are always offered.
            if (!_destination.Location.Waypoint)
            {
                picker.AddItem(
                    FontIcon.FaSolid("\uf466"),
                    S.VehicleWindowScheduleAddStopTransfer,
                    S.VehicleWindowScheduleAddStopTransferDescription,
                    () =>
                    {
                        // Transfer adds unload before load, and that order is the subtask order.
                        AddVehicleStationTask(x =>
                        {
                            x.AddSubTask(new UnloadTask(x));
                            x.AddSubTask(new LoadTask(x));
                        });
                    });
                var loadTask = tasksAppearances[typeof(LoadTask)];
                picker.AddItem(loadTask.Icon.Value, loadTask.DisplayName, loadTask.Description, () =>
                {
                    AddVehicleStationTask(x => { x.AddSubTask(new LoadTask(x)); });
                });

                var unloadTask = tasksAppearances[typeof(UnloadTask)];
                picker.AddItem(unloadTask.Icon.Value, unloadTask.DisplayName, unloadTask.Description, () =>
                {
                    AddVehicleStationTask(x => { x.AddSubTask(new UnloadTask(x)); });
                });
            }

            picker.AddItem(
                FontIcon.FaSolid("\uf3c5"),
                S.VehicleWindowScheduleAddStopWaypoint,
                S.VehicleWindowScheduleAddStopWaypointDescription,
                () =>
                {
                    // Waypoint means a station task with NonStop behavior and no subtasks.
                    AddVehicleStationTask(x => { x.Behavior = VehicleStationTaskBehavior.NonStop; });
                });

            picker.AddItem(
                FontIcon.FaSolid("\uf061"),
                S.VehicleWindowScheduleAddStopGoTo,
                S.VehicleWindowScheduleAddStopGoToDescription,
                () =>
                {
                    // Go-to adds a plain station task, since a null setup is skipped.
                    AddVehicleStationTask(null);
                });
        }

        private void ShowPicker()
        {
            var pickerFrame = UIManager.Current.CreateFrame<VehicleWindowScheduleTabSubTasksPicker>(Input.mousePosition, new Vector2(0.5f, 1.0f));
            SetupPicker(pickerFrame);
            // The parent window is set before the menu is shown.
            pickerFrame.Parent = _parent;
            pickerFrame.Show();
        }
    }
}
