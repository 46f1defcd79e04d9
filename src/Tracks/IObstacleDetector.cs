/*
 * Checks a connection between two positions, returning a float and the obstacle by reference.
 */
namespace QuateRel.Tracks;

public interface IObstacleDetector
{
    float DetectObstacle(TrackConnection connection, float position, float position2, ref object obstacle);
}
