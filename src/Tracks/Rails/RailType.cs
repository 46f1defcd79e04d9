/*
 * Rail piece shapes with explicit values, so stored integers keep meaning; None aliases Unknown
 * (0), Punctual aliases StraightCap (17), and 3, 4, 7, 8, 18, 19 name nothing.
 */
namespace QuateRel.Tracks.Rails;

public enum RailType
{
    Unknown,
    None = Unknown,
    Straight,
    StraightSlope,
    StraightSlopeIn = 11,
    StraightSlopeOut = 12,
    StraightSlopeInOut = 13,
    StraightCap = 17,
    Punctual = StraightCap,
    Diagonal = 5,
    DiagonalSlope = 6,
    DiagonalSlopeIn = 14,
    DiagonalSlopeOut = 15,
    DiagonalSlopeInOut = 16,
    DiagonalCap = 20,
    TurnRight = 9,
    TurnLeft = 10
}
