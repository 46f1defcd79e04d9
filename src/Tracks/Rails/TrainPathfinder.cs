/*
 * Provides the shared pathfinder for trains, where every node value is resolved to its path node's
 * last rail connection. PreFind invalidates RailPathNodeManager before each search. A node's cost
 * is its path node length, multiplied by 5 when its block is not open. The distance estimate
 * combines diagonal and straight ground distance with weighted height, scaled by 1.1.
 */
using UnityEngine;
using QuateRel.Pathfinding;

namespace QuateRel.Tracks.Rails
{
    public class TrainPathfinder : VehiclePathfinder<TrackConnection, TrackPathNode, Train>
    {
        public static TrainPathfinder Current { get; private set; } = new TrainPathfinder();

        public override void PreFind()
        {
            LazyManager<RailPathNodeManager>.Current.Invalidate();
            base.PreFind();
        }

        protected override bool CheckCurrentNode(PathfinderNode<TrackConnection> current)
        {
            // A node is the goal when its last connection is one of the target's stops.
            return Target.Stops.Contains(GetLastConnection(current.Value));
        }

        protected override float GetDistance2(TrackConnection value)
        {
            var currentPosition = GetLastConnection(value).InnerConnection.Position;
            var targetPosition = Target.Target;
            var x = Mathf.Abs(targetPosition.x - currentPosition.x);
            var z = Mathf.Abs(targetPosition.z - currentPosition.z);
            Helper.Sort(ref x, ref z);
            // With x ≤ z after sorting, this is a diagonal of √2·x plus z - x straight. For
            // example, x 3 and z 4 give about 4.24 + 1 = 5.24 before height.
            return (Mathf.Sqrt(2 * x * x) + (z - x) + Mathf.Abs(targetPosition.y - currentPosition.y) *
                HeightMultiplier) * 1.1f;
        }

        protected override float GetLength(TrackConnection value)
        {
            var rail = (RailConnection) value;
            return rail.PathNode.Length * (rail.BlockIsOpen() ? 1 : 5);
        }

        protected override TrackPathNode GetPathNode(TrackConnection trackConnection)
        {
            return ((RailConnection) trackConnection).PathNode;
        }

        protected override bool IsConnected(TrackConnection origin, TrackConnection target)
        {
            return LazyManager<RailPathNodeManager>.Current.IsConnected(origin, target);
        }

        protected override void OpenCurrentNode(PathfinderNode<TrackConnection> current)
        {
            var connection = GetLastConnection(current.Value);
            // Expansion stops where the signal faces only the opposite direction, unless the train
            // ignores signals, and also at despawn connections.
            if (connection.Signal == null && connection.InnerConnection.Signal != null && !Vehicle.IgnoreSignals)
                return;
            if (TrackConnectionHelper.IsDespawnConnection(connection)) return;
            var outerConnection = connection.InnerConnection;
            for (var i = 0; i < outerConnection.OuterConnectionCount; i++)
            {
                var connection2 = GetLastConnection(outerConnection.GetOuterConnection(i));
                // Fully electric trains skip rails whose electrification is disabled.
                if (Vehicle.ElectrificationLevel == VehicleElectrificationLevel.Full &&
                    connection2.Track.ElectrificationMode == RailElectrificationMode.Disabled)
                    continue;
                OpenNode(current, connection2);
            }
        }

        private RailConnection GetLastConnection(TrackConnection connection)
        {
            return (RailConnection) GetPathNode(connection).LastConnection;
        }
    }
}
