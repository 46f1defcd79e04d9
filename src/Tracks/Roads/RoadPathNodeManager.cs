/*
 * Supplies the road-specific hooks for the base path-node manager. Nodes are created only for
 * start connections and stored on the RoadConnection, and Cap connections are measured with a
 * scaled-up length.
 */
namespace QuateRel.Tracks.Roads
{
    public class RoadPathNodeManager : TrackPathNodeManager<RoadPathNodeManager, RoadPathNode>
    {
        protected override bool ShouldCreateNode(TrackConnection connection)
        {
            return connection.IsStart;
        }

        protected override RoadPathNode GetPathNode(TrackConnection connection)
        {
            return ((RoadConnection)connection).PathNode;
        }

        protected override void SetPathNode(TrackConnection connection, RoadPathNode pathNode)
        {
            ((RoadConnection)connection).PathNode = pathNode;
        }

        /// <summary>
        /// A Cap connection counts as five times its length, so 2 becomes 10; other types keep
        /// their length.
        /// </summary>
        protected override float GetLength(TrackConnection connection)
        {
            bool isCap = ((Road)connection.Track).Type == RoadType.Cap;
            return connection.Length * (isCap ? 5 : 1);
        }
    }
}
