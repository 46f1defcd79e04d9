namespace QuateRel.Tracks.Roads
{
    /// <summary>
    /// Road connections keep the path node they belong to, which routing reads through
    /// CarPathfinder.
    /// </summary>
    public class RoadConnection : TrackConnection
    {
        public RoadPathNode PathNode { get; set; }
    }
}
