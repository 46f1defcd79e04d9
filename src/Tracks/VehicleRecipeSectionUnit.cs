/*
 * Places a vehicle unit in a section, possibly reversed.
 */
namespace QuateRel.Tracks
{
	public class VehicleRecipeSectionUnit
	{
		public bool Flipped { get; set; }

		public VehicleUnit Unit { get; set; }

		public VehicleCoupling Coupling1
		{
			get
			{
				// When Flipped is set, the unit's two couplings swap, so Coupling1 returns the
				// shared Coupling2 and Coupling2 returns the shared Coupling1.
				if (!Flipped)
				{
					return Unit.SharedData.Coupling1;
				}
				return Unit.SharedData.Coupling2;
			}
		}

		public VehicleCoupling Coupling2
		{
			get
			{
				if (!Flipped)
				{
					return Unit.SharedData.Coupling2;
				}
				return Unit.SharedData.Coupling1;
			}
		}
	}
}
