/*
 * Adapts the generic vehicle pathfinder to roads. Every connection is first reduced to the last
 * connection of its road path node. That exit is what gets tested against the target's stops,
 * measured for the heuristic and expanded. Edge cost is the node length, raised when a slow
 * vehicle is on the node. Expansion skips despawn exits, and also skips U-turns unless the setting
 * allows them.
 */
using System;
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class CarPathfinder : VehiclePathfinder<TrackConnection, RoadPathNode, Car>
    {
        public static CarPathfinder Current { get; private set; } = new();

        public override void PreFind()
        {
            // Invalidated before base.PreFind so that the search runs on refreshed path node data.
            LazyManager<RoadPathNodeManager>.Current.Invalidate();
            base.PreFind();
        }

        protected override bool CheckCurrentNode(PathfinderNode<TrackConnection> current)
        {
            var lastConnection = GetLastConnection(current.Value);
            return Target.Stops.Contains(lastConnection);
        }

        protected override float GetDistance2(TrackConnection value)
        {
            var lastConnection = GetLastConnection(value);
            var pos = lastConnection.InnerConnection.Position;
            var target = Target.Target;
            // Manhattan distance with the height part weighted: an offset of (3, 1, 4) with
            // HeightMultiplier 2 gives 3 + 2 + 4 = 9, which is returned as 18.
            var dif = new Vector3(Mathf.Abs(target.x - pos.x), Mathf.Abs(target.y - pos.y) * HeightMultiplier, Mathf.Abs(target.z - pos.z));
            return (dif.x + dif.y + dif.z) * 2f;
        }

        protected override float GetLength(TrackConnection value)
        {
            var pathNode = GetPathNode(value);
            var length = pathNode.Length;
            if (pathNode.Vehicle != null)
            {
                // A stopped occupant triples the length, and an occupant at this vehicle's
                // VelocityLimit leaves it unchanged. Half the limit doubles it (Lerp of 3 to 1 at
                // 0.5 is 2), and InverseLerp clamps faster occupants to 1x.
                length *= Mathf.Lerp(3f, 1f, Mathf.InverseLerp(0f, Vehicle.VelocityLimit, pathNode.Vehicle.Velocity));
            }
            return length;
        }

        protected override RoadPathNode GetPathNode(TrackConnection trackConnection)
        {
            // Throws InvalidCastException for any connection that is not a RoadConnection.
            return ((RoadConnection)trackConnection).PathNode;
        }

        protected override bool IsConnected(TrackConnection origin, TrackConnection target)
        {
            return LazyManager<RoadPathNodeManager>.Current.IsConnected(origin, target);
        }

        protected override void OpenCurrentNode(PathfinderNode<TrackConnection> current)
        {
            var lastConnection = GetLastConnection(current.Value);
            if (TrackConnectionHelper.IsDespawnConnection(lastConnection))
            {
                return;
            }

            var uTurnsAtIntersections = Manager<Settings>.Current.UTurnsAtIntersections;
            var outerConnection = lastConnection.InnerConnection;
            var max = outerConnection.OuterConnectionCount;
            for (var i = 0; i < max; i++)
            {
                var connection = GetLastConnection(outerConnection.GetOuterConnection(i));
                // When U-turns at intersections are disabled, the road manager checks each
                // candidate's road type and path index, and candidates it marks as U-turns are not
                // opened.
                if (uTurnsAtIntersections || !LazyManager<RoadManager>.Current.IsUTurn(((Road)connection.Track).Type, connection.Path.Index))
                {
                    OpenNode(current, connection);
                }
            }
        }

        private RoadConnection GetLastConnection(TrackConnection connection)
        {
            return (RoadConnection)GetPathNode(connection).LastConnection;
        }
    }
}
