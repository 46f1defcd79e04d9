/*
 * How a vehicle treats a station stop; Default is 0.
 */
namespace QuateRel.Tracks.Tasks;

public enum VehicleStationTaskBehavior
{
    Default,
    NonStop,
    TurnAround
}
