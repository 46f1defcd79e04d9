/*
 * Road piece shapes; Default aliases Unknown, so a zeroed field reads Default.
 */
namespace QuateRel.Tracks.Roads;

public enum RoadType
{
    Unknown,
    Straight,
    StraightSlope,
    StraightSlopeIn,
    StraightSlopeOut,
    StraightSlopeInOut,
    TurnRight,
    TJunction,
    XJunction,
    Cap,
    Default = Unknown
}
