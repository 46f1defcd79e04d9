/*
 * Pipe piece shapes; SlopeInTurnRight shares the value of TurnRight.
 */
namespace QuateRel.Tracks.Pipes;

public enum PipeType
{
    Unknown,
    Straight,
    StraightSlopeIn,
    StraightSlope,
    StraightSlopeOut,
    TurnRight,
    TJunction,
    XJunction,
    Cap,
    Preview,
    SlopeInTurnRight = TurnRight,
}
