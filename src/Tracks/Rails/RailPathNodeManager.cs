/*
 * Supplies the rail rules for the generic path node manager. Node length comes from the path
 * curve, and each connection keeps its node in RailConnection.PathNode.
 */
namespace QuateRel.Tracks.Rails {
public class RailPathNodeManager :
    TrackPathNodeManager<RailPathNodeManager, TrackPathNode> {
    protected override bool CanPass(TrackConnection connection1, TrackConnection connection2) {
        var track1 = (Rail) connection1.Track;
        var track2 = (Rail) connection2.Track;
        // Passage is refused when the first rail has any signal or the two rails differ in
        // electrification; only past that check does the base rule decide.
        if (track1.SignalCount > 0 || track1.Electrified != track2.Electrified) {
            return false;
        }

        return base.CanPass(connection1, connection2);
    }

    protected override float GetLength(TrackConnection connection) {
        return ((RailPath) connection.Path).GetPathNodeLength();
    }

    protected override TrackPathNode GetPathNode(TrackConnection connection) {
        return ((RailConnection) connection).PathNode;
    }

    protected override void SetPathNode(
        TrackConnection connection,
        TrackPathNode pathNode) {
        ((RailConnection) connection).PathNode = pathNode;
    }
}
}
