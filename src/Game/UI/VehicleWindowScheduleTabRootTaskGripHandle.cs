/*
 * Specialises the grip handle for root tasks. It creates the root-task placeholder prefab and
 * applies moves to the vehicle's schedule or, when the vehicle has a route, to every vehicle on
 * that route, then raises the change events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabRootTaskGripHandle : VehicleWindowScheduleTabGripHandle<RootTask>
    {
        protected override Component InstantiatePlaceholder(Transform parent)
        {
            return Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabRootTaskPlaceholder, parent);
        }

        protected override void MoveTaskInSchedule(RootTask task, int oldIndex, int newIndex)
        {
            var route = task.Vehicle.Route;
            if (route != null)
            {
                foreach (var vehicle in route.Vehicles)
                {
                    vehicle.Schedule.MoveTask(oldIndex, newIndex);
                }

                LazyManager<VehicleRouteManager>.Current.RaiseRouteChangedEvent(task.Vehicle, route);
            }
            else
            {
                task.Vehicle.Schedule.MoveTask(oldIndex, newIndex);
            }

            LazyManager<VehicleManager>.Current.RaiseRootScheduleChangedEvent(task.Vehicle);
        }

        protected override void OnPlaceholderMoved(Transform parent, int fromSiblingIndex, int toSiblingIndex)
        {
            base.OnPlaceholderMoved(parent, fromSiblingIndex, toSiblingIndex);

            // Keeps the sibling that sat beside the placeholder next to it. Moving down from 2 to
            // 5 gives direction -1, so child 1, just above, goes to 4 and is again just above.
            // Moving up from 5 to 2 moves child 6, just below, to 3.
            var direction = Math.Sign(fromSiblingIndex - toSiblingIndex);
            var otherItem = parent.GetChild(fromSiblingIndex + direction);

            otherItem.SetSiblingIndex(toSiblingIndex + direction);
        }
    }
}
