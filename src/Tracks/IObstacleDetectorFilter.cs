/*
 * Returns a bool for each track unit, deciding which obstacles count.
 */
namespace QuateRel.Tracks;

public interface IObstacleDetectorFilter
{
    bool FilterObstacle(TrackUnit unit);
}
