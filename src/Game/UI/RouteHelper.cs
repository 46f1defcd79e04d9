/*
 * Applies an edit made to one vehicle, or to one of its tasks, to every vehicle on that vehicle's
 * route, or only to that vehicle when it has no route. Also opens a rename dialog for routes.
 */
using System;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public static class RouteHelper
	{
		public static void PropagateAction(Vehicle vehicle, Action<Vehicle> action)
		{
			if (vehicle.Route != null)
			{
				var vehicles = vehicle.Route.Vehicles;
				for (int i = 0; i < vehicles.Count; i++)
				{
					action(vehicles[i]);
				}
			}
			else
			{
				action(vehicle);
			}
		}

		public static void PropagateRootTaskAction<T>(T task, Action<T> action) where T : RootTask
		{
			if (task.Vehicle.Route != null)
			{
				var vehicles = task.Vehicle.Route.Vehicles;
				// Tasks are matched by position: the task at the same schedule index is taken from
				// each route vehicle and cast to T, so the schedules must line up or the cast
				// fails.
				var index = task.GetIndex();
				for (int i = 0; i < vehicles.Count; i++)
				{
					var t = (T)vehicles[i].Schedule.GetTasks()[index];
					action(t);
				}
			}
			else
			{
				action(task);
			}
		}

		public static void PropagateSubTaskAction<T>(T task, Action<T> action) where T: SubTask
		{
			if (task.Vehicle.Route != null)
			{
				var vehicles = task.Vehicle.Route.Vehicles;
				var parentTask = task.ParentTask.GetIndex();
				var subTaskIndex = task.GetIndex();

				for (int i = 0; i < vehicles.Count; i++)
				{
					// The parent station task is found by its index, then the subtask by its own
					// index within that parent.
					var t = (T)(((VehicleStationTask)vehicles[i].Schedule.GetTasks()[parentTask]).GetSubTasks()[subTaskIndex]);
					action(t);
				}
			}
			else
			{
				action(task);
			}
		}

		public static void RenameRoute(VehicleRoute route)
		{
			InputDialog.ShowFor(S.ChooseName, route.Name, delegate(string newName)
			{
				// Empty or whitespace-only names are ignored, so the old name stays.
				if (!string.IsNullOrWhiteSpace(newName))
				{
					route.Name = newName;
				}
			});
		}
	}
}
