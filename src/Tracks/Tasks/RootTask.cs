/*
 * Base for the top-level entries of a vehicle's schedule. Each entry has a destination, and Run
 * waits for the vehicle to reach it. SetDestination swaps the destination and restarts the task if
 * it was running. It also keeps the vehicle's registration with VehicleDestinationLocationManager
 * in step, and it can copy the destination to the same schedule index on the other vehicles of the
 * route. OnRemove unregisters the location unless another task in the schedule still targets it.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
	public abstract class RootTask : ScheduleTask, IDestinationTask
	{
		protected RootTask(Vehicle vehicle) : base(vehicle)
		{
			// A null vehicle leaves Schedule null, and OnLocationChanging then skips all
			// registration.
			Schedule = vehicle?.Schedule;
		}

		public virtual bool CanBeSkipped => false;

		[NotNull]
		public IVehicleDestination Destination { get; private set; }

		bool IDestinationTask.NonStop => GetNonStop();

		public VehicleSchedule Schedule { get; }

		/// <summary>
		/// The concrete type needs a public constructor that takes a Vehicle.
		/// </summary>
		public static RootTask Create(Type type, Vehicle vehicle)
		{
			// The vehicle goes in an argument array: on its own, its conversion to bool would pick the
			// CreateInstance(Type, bool nonPublic) overload.
			return (RootTask) Activator.CreateInstance(type, new object[] { vehicle });
		}

		public RootTask Clone(Vehicle vehicle)
		{
			RootTask task = Create(GetType(), vehicle);
			task.CopyFrom(this);
			return task;
		}

		public override int GetIndex()
		{
			return Schedule.GetTasks().IndexOf(this);
		}

		internal override int GetVersion()
		{
			// The version depends only on the destination, so two root tasks with equal
			// destination versions hash the same.
			return System.HashCode.Combine(Destination.GetVersion());
		}

		protected internal override void OnRemove()
		{
			base.OnRemove();
			// Passing null as the new location only unregisters, and only when no other task uses
			// the old one.
			OnLocationChanging(Destination.Location, null);
		}

		protected abstract bool GetNonStop();

		protected virtual void CopyFrom(RootTask original)
		{
			// Cloning keeps the two tasks from sharing one destination object. Passing false stops
			// the copy from spreading to other vehicles on the route.
			SetDestination(original.Destination.Clone(), false);
		}

		protected override IEnumerator Run()
		{
			while (!Vehicle.IsDestinationReached(Destination))
			{
				yield return null;
			}
		}

		protected void SetDestination([NotNull] IVehicleDestination destination, bool notifyRoute)
		{
			if (destination == null)
			{
				throw new NullReferenceException(nameof(destination));
			}

			// The interface comparison is by reference, so an equal but distinct destination still
			// goes through the full swap.
			if (destination == Destination)
			{
				return;
			}

			// The task is stopped before the change and started again after it, so Run restarts
			// against the new destination.
			var running = IsStarted;
			if (IsStarted)
			{
				Stop();
			}

			// On the first assignment the old location is null, so only the new location is
			// registered.
			OnLocationChanging(Destination?.Location, destination.Location);
			Destination = destination;

			if (running)
			{
				Start();
			}

			// notify vehicles with similar route
			if (notifyRoute && Vehicle.Route != null)
			{
				// Each route vehicle's schedule is assumed to have a task at the same index.
				int index = GetIndex();
				ImmutableList<Vehicle> vehicles = Vehicle.Route.Vehicles;
				for (var i = 0; i < vehicles.Count; i++)
				{
					Vehicle vehicle = vehicles[i];
					if (vehicle == Vehicle)
					{
						continue;
					}

					// Each vehicle gets its own clone. Passing false keeps the copies from
					// propagating back across the route again.
					vehicle.Schedule.GetTasks()[index].SetDestination(destination.Clone(), false);
				}
			}
		}

		private void OnLocationChanging(VehicleDestinationLocation oldValue, VehicleDestinationLocation newValue)
		{
			if (Vehicle != null)
			{
				// The registration is kept while any other task of this schedule still targets the
				// old location.
				if (oldValue != null && !VehicleHasOtherTaskWithLocation(oldValue))
				{
					LazyManager<VehicleDestinationLocationManager>.Current.UnregisterVehicleServiced(oldValue, Vehicle);
				}

				if (newValue != null)
				{
					LazyManager<VehicleDestinationLocationManager>.Current.RegisterVehicleServiced(newValue, Vehicle);
				}
			}
		}

		private bool VehicleHasOtherTaskWithLocation(VehicleDestinationLocation location)
		{
			ImmutableList<RootTask> tasks = Schedule.GetTasks();
			for (var i = 0; i < tasks.Count; i++)
			{
				RootTask task = tasks[i];
				if (task != this && task.Destination.Location == location)
				{
					return true;
				}
			}

			return false;
		}
	}
}
