/*
 * Result of travel: end track position, distance covered and any obstacle met.
 */
namespace QuateRel.Tracks;

public struct TravelResult
{
    public TrackPosition TrackPosition;
    public float TraveledDistance;
    public object Obstacle;
}
