/*
 * Conveyor piece shapes; Unknown is 0, so it is the default.
 */
namespace QuateRel.Tracks.Conveyors;

public enum ConveyorType
{
    Unknown,
    Straight,
    StraightShort,
    StraightExtraShort,
    StraightSlope,
    TurnRight,
    TJunction,
    XJunction,
    Cap
}
