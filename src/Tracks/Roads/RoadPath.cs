/*
 * Keeps the road path nodes at both ends of a path informed of the vehicles on it. Adding or
 * removing a unit first updates the node on Connection1 and then Connection2, and only then runs
 * the base TrackPath logic.
 */
namespace QuateRel.Tracks.Roads
{
    public class RoadPath : TrackPath
    {
        public override void AddUnit(TrackUnit unit)
        {
            OnAdd(Connection1, unit);
            OnAdd(Connection2, unit);
            base.AddUnit(unit);
        }

        public override void RemoveUnit(TrackUnit unit)
        {
            OnRemove(Connection1, unit);
            OnRemove(Connection2, unit);
            base.RemoveUnit(unit);
        }

        /// <summary>
        /// Only vehicles are counted, and a connection without a path node is skipped. The cast
        /// requires each connection of a road path to be a RoadConnection.
        /// </summary>
        private void OnAdd(TrackConnection connection, TrackUnit unit)
        {
            if (unit is Vehicle vehicle)
            {
                RoadPathNode pathNode = ((RoadConnection)connection).PathNode;
                if (pathNode != null)
                {
                    pathNode.AddVehicle(vehicle);
                }
            }
        }

        private void OnRemove(TrackConnection connection, TrackUnit unit)
        {
            if (unit is Vehicle vehicle)
            {
                RoadPathNode pathNode = ((RoadConnection)connection).PathNode;
                if (pathNode != null)
                {
                    pathNode.RemoveVehicle(vehicle);
                }
            }
        }
    }
}
