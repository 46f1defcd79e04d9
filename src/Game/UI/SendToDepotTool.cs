/*
 * A depot picker for the given vehicles that charges nothing. When a depot is picked, it
 * initializes a drive-to-depot override task with that depot and pushes it onto the vehicle's
 * schedule.
 */
using System.Collections.Generic;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI
{
	public class SendToDepotTool : VehicleDepotPickerTool
	{
		public SendToDepotTool(IList<Vehicle> vehicles) : base(vehicles)
		{
		}

		protected override double GetPrice(Vehicle vehicle, VehicleDepot depot)
		{
			return 0;
		}

		protected override string GetTooltipText(VehicleDepot depot, double price)
		{
			return S.SendToDepotTooltip.Format(depot.Location.Name.Boldify());
		}

		protected override void OnPicked(Vehicle vehicle, VehicleDepot depot)
		{
			var task = new DriveToDepotOverrideTask(vehicle);
			task.Initialize(depot);
			vehicle.Schedule.PushOverrideTask(task);
		}
	}
}
