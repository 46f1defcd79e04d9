/*
 * Lists three frequency choices with localized names. Their values are 0, 1 and 2, not day counts,
 * so a day count cannot be read from the numeric value.
 */
using QuateRel.Localization;

namespace QuateRel.Game
{
    public enum VehicleUnprofitableWarningsFrequency
    {
        [LocalizedDisplayName("base/vehicle_unprofitable_warnings_frequency_never")]
        Never,
        [LocalizedDisplayName("base/vehicle_unprofitable_warnings_frequency_30_days")]
        Every30Days,
        [LocalizedDisplayName("base/vehicle_unprofitable_warnings_frequency_60_days")]
        Every60Days,
    }
}
