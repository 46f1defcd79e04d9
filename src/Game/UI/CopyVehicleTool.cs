/*
 * Implements a vehicle-picking tool that lets the player pick an existing vehicle to duplicate
 * into a given depot, with several picks allowed in a row. A vehicle can be picked only when the
 * base checks pass, the depot can serve its consist and the current company can afford its price.
 * The ready-to-pick tooltip shows the vehicle's name and price in bold.
 */
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class CopyVehicleTool : VehiclePickerTool
    {
        private readonly VehicleDepot _depot;

        public override string PickingTooltipText
        {
            get
            {
                string text = StringHelper.Colorify(S.CopyVehicleMultipleModeHint, UIColors.Popup.SubtleText);
                return string.Join("\n", S.PickVehicleToCopy, text);
            }
        }

        protected override bool AllowMultipick => true;

        public CopyVehicleTool(VehicleDepot depot)
            : base(depot.VehicleType)
        {
            _depot = depot;
        }

        /// <summary>
        /// When the base checks pass but money is short, the reason reuses the ready-to-pick
        /// tooltip and appends the not-enough-money text after a dash.
        /// </summary>
        protected override bool CanPick(Vehicle vehicle, out string reason)
        {
            if (base.CanPick(vehicle, out reason) && _depot.CanServeVehicle(vehicle.Consist))
            {
                double price = vehicle.GetPrice();
                if (!Company.Current.HasEnoughMoney(price))
                {
                    reason = string.Join(" - ", GetReadyToPickTooltipText(vehicle), S.NotEnoughMoney);
                    return false;
                }

                return true;
            }

            reason = S.DepotCantServeVehicleType;
            return false;
        }

        protected override string GetReadyToPickTooltipText(Vehicle vehicle)
        {
            double price = vehicle.GetPrice();
            return string.Format(S.CopyVehicleTooltip, "<b>" + vehicle.Name + "</b>", "<b>" + UIFormat.Money.Format(price) + "</b>");
        }
    }
}
