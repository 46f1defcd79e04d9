namespace QuateRel.Tracks;

/// <summary>
/// The obstacle test used when a unit has no special one: every track unit on the connection's
/// path blocks the move (see TrackUnitHelper.DetectObstacle).
/// </summary>
public class DefaultObstacleDetector : IObstacleDetector
{
    public static DefaultObstacleDetector Current { get; } = new DefaultObstacleDetector();

    public float DetectObstacle(TrackConnection connection, float position, float position2, ref object obstacle)
    {
        return TrackUnitHelper.DetectObstacle(connection, position, position2, ref obstacle);
    }
}
