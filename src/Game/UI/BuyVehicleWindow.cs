/*
 * Opens a purchase window for a vehicle that is not yet bought. Buying adds the vehicle to its
 * depot and raises the bought event. Closing the window without buying removes the vehicle again.
 */
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class BuyVehicleWindow : VehicleEditorWindow
  {
    public static void ShowFor(Vehicle vehicle, VehicleDepot depot)
    {
      // Other editor windows are given a chance to close first, and this window is only created
      // and shown inside that callback.
      VehicleEditorWindow.TryCloseOtherWindow((System.Action) (() =>
      {
        BuyVehicleWindow frame = UIManager.Current.CreateFrame<BuyVehicleWindow>();
        frame.Initialize(vehicle, depot);
        frame.Show();
      }));
    }

    protected override void Cleanup()
    {
      // A bought vehicle now belongs to the depot and must survive the window closing.
      if (Vehicle.IsBought)
        return;
      Vehicle.Remove();
    }

    protected override void DoPrimaryAction()
    {
      Depot.AddVehicle(Vehicle, false, false);
      LazyManager<VehicleManager>.Current.RaiseBoughtEvent(Vehicle);
    }

    protected override DisplayString GetBuyForFormat() => S.BuyFor;

    protected override double GetPrice() => Vehicle.GetPrice(false);
  }
}
