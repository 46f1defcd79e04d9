/*
 * While the tool is active, tints the buildings at each stop of one route, and the route's
 * vehicles, in the route's color. Each OnUpdate call reapplies RouteToHighlight, but the tint
 * changes only when the target differs from the one last applied. White mode is requested on
 * Activate and released on Deactivate, which also clears the tint.
 */
using System;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class RouteHighlightTool : ITool
	{
		private VehicleRoute _highlightedRoute;

		public event Action OnDeactivate;

		public bool Deactivating {
			get;
			private set;
		}

		public VehicleRoute RouteToHighlight {
			get;
			set;
		}

		public void Activate()
		{
			LazyManager<WhiteMode>.Current.Request();
		}

        public bool OnUpdate()
		{
			HighlightRoute(RouteToHighlight);
			
			return false;
		}

		public bool Deactivate(bool soft)
		{
			Deactivating = true;

			HighlightRoute(null);
			LazyManager<WhiteMode>.Current.Release();
			OnDeactivate?.Invoke();
			return true;
		}

		/// <summary>
		/// A null color clears the tint. Stops come from the first vehicle's schedule, and stops
		/// whose location is dead are skipped.
		/// </summary>
		private static void HighlightRoute(VehicleRoute route, Color? color)
		{
			if (route.IsDead)
			{
				return;
			}

			var tasks = route.Vehicles[0].Schedule.GetTasks();
			for (int i = 0, n = tasks.Count; i < n; ++i)
			{
				var task = tasks[i];
				if (!task.Destination.Location.IsDead)
				{
					task.Destination.Location.Building.SetTint(color);
				}
			}

			for (int i = 0, n = route.Vehicles.Count; i < n; i++)
			{
				route.Vehicles[i].SetTint(color);
			}
		}

		private void HighlightRoute(VehicleRoute route)
		{
			if (_highlightedRoute != route)
			{
				if (_highlightedRoute != null)
				{
					HighlightRoute(_highlightedRoute, null);
				}

				if (route != null)
				{
					HighlightRoute(route, route.Color);
				}

				_highlightedRoute = route;
			}
		}
	}
}
