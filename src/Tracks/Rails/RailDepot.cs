/*
 * A depot that produces trains. A train is released only when the block of the spawn connection is
 * open or the train ignores signals; checking the block can build it on demand. New trains get a
 * suggested name and the current company. Spawning activates the train and attaches it at distance
 * 0 on the spawn connection.
 */
namespace QuateRel.Tracks.Rails
{
	public class RailDepot : VehicleDepot
	{
		public override VehicleType VehicleType
		{
			get
			{
				return VehicleType.Train;
			}
		}

		protected override bool CanReleaseVehicle(Vehicle vehicle)
		{
			// Evaluation stops early: when the block is open, IgnoreSignals is never read.
			return ((RailConnection)this.SpawnConnection).BlockIsOpen() || ((Train)vehicle).IgnoreSignals;
		}

		protected override Vehicle CreateVehicleInternal()
		{
			Train train = Train.Spawn(null);
			train.Name = LazyManager<VehicleManager>.Current.GetSuggestedName<Train>(S.TrainNo);
			train.Company = Company.Current;
			return train;
		}

		public override string GetDefaultName()
		{
			return S.RailDepotDefaultName;
		}

		protected override void Spawn(Vehicle vehicle)
		{
			vehicle.gameObject.SetActive(true);
			vehicle.Attach(new TrackPosition(this.SpawnConnection, 0f));
		}
	}
}
