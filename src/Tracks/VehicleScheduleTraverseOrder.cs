/*
 * Order a vehicle schedule is walked in, each member tagged with a localization key for display.
 */
using QuateRel.Localization;

namespace QuateRel.Tracks;

public enum VehicleScheduleTraverseOrder
{
    [LocalizedDisplayName("base/vehicle_schedule_traverse_order_default")]
    Default,
    [LocalizedDisplayName("base/vehicle_schedule_traverse_order_back_and_forth")]
    BackAndForth
}
