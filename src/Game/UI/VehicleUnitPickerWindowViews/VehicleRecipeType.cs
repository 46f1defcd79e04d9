/*
 * Lists three recipe types with localized names; the Advanced member is labelled by the base/sets
 * key.
 */
using QuateRel.Localization;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public enum VehicleRecipeType
    {
        [LocalizedDisplayName("base/unpowered")]
        Unpowered,
        [LocalizedDisplayName("base/powered")]
        Powered,
        [LocalizedDisplayName("base/sets")]
        Advanced
    }
}
