/*
 * Keeps a vehicle driving to a depot until it reports the destination reached or the depot's
 * location reports IsDead. Initialize must run before the task runs or is written, because Run and
 * Write both use _destination. Write stores the base task state and then the destination, and Read
 * restores them in that same order.
 */
using System;
using System.Collections;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
	public class DriveToDepotOverrideTask : OverrideTask, IDestinationTask
	{
		private VehicleDepotDestination _destination;

		public DriveToDepotOverrideTask(Vehicle vehicle) : base(vehicle)
		{
		}

		public VehicleDepotDestination Destination { get => _destination; private set => _destination = value; }

		IVehicleDestination IDestinationTask.Destination => _destination;

		bool IDestinationTask.NonStop => false;

		public override DisplayString Status => S.MovingToDepot;

		public void Initialize(VehicleDepot depot)
		{
			if (depot == null)
			{
				throw new ArgumentNullException(nameof(depot));
			}

			// The private field is set; the public Destination property reads from it.
			_destination = new VehicleDepotDestination(depot.Location);
		}

		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
			// The destination is read after the base state, matching the order Write uses.
			_destination = new VehicleDepotDestination(reader);
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
			_destination.Write(writer);
		}

		protected override IEnumerator Run()
		{
			// If the depot's location dies before arrival, the loop ends and the task finishes
			// instead of waiting forever.
			while (!_destination.Location.IsDead && !Vehicle.IsDestinationReached(_destination))
			{
				yield return null;
			}
		}
	}
}
