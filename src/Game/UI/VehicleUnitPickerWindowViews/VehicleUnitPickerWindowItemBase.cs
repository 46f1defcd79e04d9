/*
 * Empty abstract base type that picker window items derive from.
 */
namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public abstract class VehicleUnitPickerWindowItemBase
    {
    }
}
