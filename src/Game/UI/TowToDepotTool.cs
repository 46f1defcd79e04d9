/*
 * Picker tool for towing vehicles to a depot, plugged into VehicleDepotPickerTool through three
 * overrides. The price comes from VehicleDepotHelper.GetTowPrice. The tooltip shows the depot
 * location's name in bold and the formatted price. Picking prepares the vehicle and then adds it
 * to the chosen depot.
 */
using System.Collections.Generic;
using QuateRel.Tracks;

namespace QuateRel.Game.UI
{
	public class TowToDepotTool : VehicleDepotPickerTool
	{
		public TowToDepotTool(IList<Vehicle> vehicles) : base(vehicles)
		{
		}

		protected override double GetPrice(Vehicle vehicle, VehicleDepot depot)
		{
			return VehicleDepotHelper.GetTowPrice(vehicle, depot);
		}

		protected override string GetTooltipText(VehicleDepot depot, double price)
		{
			return S.TowToDepotTooltip.Format(depot.Location.Name.Boldify(), UIFormat.Money.Format(price));
		}

		protected override void OnPicked(Vehicle vehicle, VehicleDepot depot)
		{
			vehicle.PrepareForDepot();
			depot.AddVehicle(vehicle, false, false);
		}
	}
}
