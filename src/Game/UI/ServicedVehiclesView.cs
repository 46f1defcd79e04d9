/*
 * Shows which vehicles serve one location: one group per compatible route that stops there, plus
 * one group for serviced vehicles on no such route. It listens to location and route events only
 * between OnShow and OnHide. The handlers just set a dirty flag, and the rebuild waits for the
 * next OnUpdate call. The view hides itself when no group was created.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI
{
    public class ServicedVehiclesView : MonoBehaviour
    {
		private bool _dirty;
		private VehicleDestinationLocation _location;

		public void Initialize(VehicleDestinationLocation location)
		{
			_location = location;
		}

        public void OnHide()
        {
            LazyManager<VehicleDestinationLocationManager>.Current.ServicedVehiclesChanged -= OnServicedVehiclesChanged;
			LazyManager<VehicleRouteManager>.Current.RouteRemoved -= OnRouteRemoved;
			LazyManager<VehicleRouteManager>.Current.RouteSet -= OnRouteSet;
		}

        public void OnShow()
        {
			Invalidate();

            LazyManager<VehicleDestinationLocationManager>.Current.ServicedVehiclesChanged += OnServicedVehiclesChanged;
			LazyManager<VehicleRouteManager>.Current.RouteRemoved += OnRouteRemoved;
			LazyManager<VehicleRouteManager>.Current.RouteSet += OnRouteSet;
        }

		public void OnUpdate()
		{
			if (_dirty)
			{
				Invalidate();
			}
		}

		private StationWindowOverviewTabVehiclesGroup CreateVehicleGroup(VehicleRoute route)
		{
			var group = Instantiate(R.Game.UI.StationWindow.StationWindowOverviewTabVehiclesGroup, transform);
			group.Initialize(route, GetVehicleThumbScale());
			return group;
		}

		private int GetVehicleThumbScale()
		{
			switch (_location.VehicleType)
			{
				case VehicleType.Car:
					return 13;
				case VehicleType.Train:
					return 10;
				default:
					// Only cars and trains have a thumbnail scale; a location of any other vehicle
					// type throws here when a group is created.
					throw new System.ComponentModel.InvalidEnumArgumentException();
			}
		}

		private void Invalidate()
		{
			_dirty = false;
			// Rebuilds from scratch: every existing group is removed before the routes are scanned
			// again.
			transform.Clear(false);

			var vehiclesCollection = new HashSet<Vehicle>();

			var result = false;
			var routes = LazyManager<VehicleRouteManager>.Current.Routes;
			// Routes of the location's vehicle type are sorted by name with the alphanumeric
			// comparer, so groups appear in a stable name order.
			var allCompatibleRoutes = routes.ToList()
				.Where(x => x.VehicleType == _location.VehicleType)
				.OrderBy(x => x, AlphanumericComparers.VehicleRouteByName).ToList();

			foreach (var route in allCompatibleRoutes)
			{
				if (IsRouteHasLocation(route))
				{
					result = true;
					var group = CreateVehicleGroup(route);
					foreach (var vehicle in route.Vehicles)
					{
						group.AddVehicle(vehicle);
						vehiclesCollection.Add(vehicle);
					}
				}

			}
			
			StationWindowOverviewTabVehiclesGroup otherVehiclesGroup = null;
			// Serviced vehicles already placed in a route group are skipped. The rest go into a
			// single group with a null route, created on the first such vehicle.
			var disabledVehicles = LazyManager<VehicleDestinationLocationManager>.Current.GetServicedVehicles(_location);
			foreach (var vehicle in disabledVehicles)
			{
				if (!vehiclesCollection.Contains(vehicle))
				{
					if (otherVehiclesGroup == null)
					{
						otherVehiclesGroup = CreateVehicleGroup(null);
						result = true;
					}

					otherVehiclesGroup.AddVehicle(vehicle);
					vehiclesCollection.Add(vehicle);
				}
			}
			
			transform.SetActive(result);
        }

		private bool IsRouteHasLocation(VehicleRoute route)
		{
			ImmutableList<RootTask> tasks;
			// When the route has dead tasks, those are checked instead of the first vehicle's
			// schedule.
			var tasks2 = route.TryGetDeadTasks(out tasks) ? tasks : route.Vehicles[0].Schedule.GetTasks();
			for (var i = 0; i < tasks2.Count; i++)
			{
				if (tasks2[i].Destination.Location == _location)
				{
					return true;
				}
			}

			return false;
		}

		private void OnRouteRemoved(VehicleRoute route)
		{
			if (IsRouteHasLocation(route))
			{
				_dirty = true;
			}
		}

		private void OnRouteSet(Vehicle vehicle, VehicleRoute route)
		{
			var vehicles = LazyManager<VehicleDestinationLocationManager>.Current.GetServicedVehicles(_location);
			for (var i = 0; i < vehicles.Count; i++)
			{
				// Only a vehicle this location serves marks the view dirty.
				if (vehicles[i] == vehicle)
				{
					_dirty = true;
					break;
				}
			}
		}
		
		private void OnServicedVehiclesChanged(VehicleDestinationLocation location)
		{
			if (location == _location)
			{
				_dirty = true;
			}
		}
	}
}
