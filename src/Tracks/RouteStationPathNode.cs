/*
 * A node in a route graph that holds its outgoing connections keyed by target node, plus the
 * station or schedule it belongs to and which items it accepts. The list keeps connections in
 * insertion order and the dictionary gives lookup by target node. AddConnection and
 * RemoveConnectionWith update both of them together so they stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel.Tracks
{
    public class RouteStationPathNode
    {
        public RouteStationBlock Block { get; set; }

        public Color Color { get; set; }

        public IReadOnlyList<RouteStationConnection> Connections => _connections;

        public bool IsStationNode => VehicleSchedule == null && VehicleStation != null;

        public float Length { get; set; }

        public IReadOnlyDictionary<RouteStationPathNode, RouteStationConnection> NodeToConnection => _nodeToConnection;

        public UniqueList<Item> TransportableItems { get; set; }

        public VehicleSchedule VehicleSchedule { get; set; }

        public VehicleStation VehicleStation { get; set; }

        private readonly List<RouteStationConnection> _connections = new List<RouteStationConnection>();

        private readonly Dictionary<RouteStationPathNode, RouteStationConnection> _nodeToConnection = new Dictionary<RouteStationPathNode, RouteStationConnection>();

        /// <summary>
        /// Allows at most one connection per target node. A second connection to the same node is
        /// refused with false and leaves both collections unchanged.
        /// </summary>
        public bool AddConnection(RouteStationConnection connection)
        {
            RouteStationPathNode toPathNode = connection.ToPathNode;
            if (HasConnectionWith(toPathNode))
            {
                return false;
            }
            _connections.Add(connection);
            _nodeToConnection[toPathNode] = connection;
            return true;
        }

        public bool HasConnectionWith(RouteStationPathNode node)
        {
            return NodeToConnection.ContainsKey(node);
        }

        /// <summary>
        /// A node without a schedule accepts any item. A node with a schedule accepts only the
        /// items in TransportableItems.
        /// </summary>
        public bool IsTransportable(Item item)
        {
            return VehicleSchedule == null || TransportableItems.Contains(item);
        }

        /// <summary>
        /// Does nothing when there is no connection to node. Otherwise it removes the connection
        /// from the list and from the lookup together.
        /// </summary>
        public void RemoveConnectionWith(RouteStationPathNode node)
        {
            if (NodeToConnection.TryGetValue(node, out RouteStationConnection value))
            {
                _connections.Remove(value);
                _nodeToConnection.Remove(node);
            }
        }
    }
}
