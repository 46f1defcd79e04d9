using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  /// <summary>
  /// The vehicle editor working on a copy of a depot vehicle: the player changes the copy, and
  /// Apply moves its units onto the original, paying the difference between the new and the old
  /// units (a cheaper formation pays back). The copy exists only for this editor and is removed
  /// when the window closes.
  /// </summary>
  public class EditVehicleWindow : VehicleEditorWindow
  {
    private Vehicle _original;

    public static void ShowFor(Vehicle original, Vehicle copy, VehicleDepot depot)
    {
      // The new window is created only after any other editor window has been asked to close.
      VehicleEditorWindow.TryCloseOtherWindow(() =>
      {
        EditVehicleWindow frame = UIManager.Current.CreateFrame<EditVehicleWindow>();
        frame._original = original;
        frame.Initialize(copy, depot);
        frame.Show();
      });
    }

    protected override void Cleanup()
    {
      Vehicle.Remove();
    }

    /// <summary>
    /// The original takes the copy's units with their cargo and wear, replacing its own.
    /// </summary>
    protected override void DoPrimaryAction()
    {
      _original.CopyConsistFrom(Vehicle.Consist, VehicleUnit.CloneOptions.Cargo | VehicleUnit.CloneOptions.Stats, true);
      LazyManager<VehicleManager>.Current.RaiseEditedEvent(_original);
    }

    protected override DisplayString GetBuyForFormat() => S.ApplyFor;

    protected override double GetPrice() => Vehicle.GetPrice(false) - _original.GetPrice(false);
  }
}
