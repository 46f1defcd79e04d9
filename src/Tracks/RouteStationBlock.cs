/*
 * A numbered, coloured group of route path nodes; Id and Color can only be set from inside the
 * assembly.
 */
using UnityEngine;

namespace QuateRel.Tracks
{
    public class RouteStationBlock
    {
        public Color Color { get; internal set; }

        public int Id { get; internal set; }

        public readonly UniqueList<RouteStationPathNode> Nodes = new UniqueList<RouteStationPathNode>();
    }
}
