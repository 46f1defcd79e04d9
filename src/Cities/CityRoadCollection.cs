/*
 * Tracks a city's roads and a pool of candidate joints where the city could extend. Add and
 * MarkDirty put a road's joints into the pool. GetTrackJoint draws random joints from it, dropping
 * any that are no longer open, until it finds one or the pool is empty. A joint is open when no
 * road belonging to a city is connected to it. A non-connectable joint also needs its road to sit
 * on the city grid and, if straight, to touch only caps or straights.
 */
using System;
using System.Collections.Generic;

using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;

namespace QuateRel.Cities;

public class CityRoadCollection
{
    private readonly City _city;

    private readonly UniqueList<TrackJoint> _openJoints = new();

    private readonly UniqueList<Road> _roads = new();

    public List<TrackJoint> Joints { get; private set; } = new();

    public CityRoadCollection(City city)
    {
        _city = city;
    }

    public int Count => _roads.Count;

    public Road this[int index] => _roads[index];

    public void Add(Road road)
    {
        _roads.Add(road);
        foreach (var joint in road.Joints)
        {
            _openJoints.Add(joint);
        }
    }

    public TrackJoint GetTrackJoint(QuickRandom random)
    {
        while (_openJoints.Count > 0)
        {
            var joint = _openJoints.Random(random);
            if (IsOpen(joint))
            {
                return joint;
            }

            // Closed joints are pruned lazily here; MarkDirty can put them back later.
            _openJoints.QuickRemove(joint);
        }

        // Null when no open joint remains.
        return null;
    }

    public void MarkDirty(Road road)
    {
        foreach (var joint in road.Joints)
        {
            _openJoints.Add(joint);
        }
    }

    public void OnUpdate()
    {
    }

    public Road Random(QuickRandom random)
    {
        return _roads.Random(random);
    }

    public void Remove(Road road)
    {
        // Removing a road that is not in the collection throws.
        if (!_roads.QuickRemove(road))
        {
            throw new InvalidOperationException();
        }

        foreach (var joint in road.Joints)
        {
            _openJoints.QuickRemove(joint);
        }
    }

    public ImmutableList<Road> ToImmutableList()
    {
        return _roads.ToImmutableList();
    }

    private bool IsOpen(TrackJoint joint)
    {
        var road = (Road)joint.Track;
        if (!joint.Connectable && (!OnGrid(road) || !IsOpen(road)))
        {
            return false;
        }

        var connectedTrack = LazyManager<TrackJointManager>.Current.GetConnectedTrack<Road>(joint, road.Position);
        // Open when no road is connected there or the connected road has no city.
        return connectedTrack == null || connectedTrack.City == null;
    }

    private bool IsOpen(Road road)
    {
        if (road.Type != RoadType.Straight)
        {
            return true;
        }

        // A straight road is open only if every outer connection leads to a cap or another
        // straight.
        for (var i = 0; i < road.ConnectionCount; i++)
        {
            var outerConnections = road.GetConnection(i).OuterConnections;
            for (var j = 0; j < outerConnections.Count; j++)
            {
                var type = ((Road)outerConnections[j].Track).Type;
                if (type != RoadType.Cap && type != RoadType.Straight)
                {
                    return false;
                }
            }
        }

        return true;
    }

    private bool OnGrid(Road road)
    {
        if (road.Parent != null)
        {
            return false;
        }

        if (road.Type is RoadType.Straight or RoadType.TurnRight or RoadType.TJunction or RoadType.XJunction)
        {
            // Centre of the footprint in X and Z with Y left at the road's position, e.g. position
            // (10, y, 20) and size (4, h, 2) give (12, y, 21).
            var xyz = road.Position + road.Size.WithY(0) / 2;
            var onGridX = _city.IsOnGridX(xyz.X);
            var onGridZ = _city.IsOnGridZ(xyz.Z);
            // Turns and junctions need either axis on grid; a straight tests X when
            // Rotation.Is0Or180() is false and Z otherwise. Roads with a parent, and any other
            // type, are never on grid.
            return road.Type != RoadType.Straight
                ? onGridX | onGridZ
                : !road.Rotation.Is0Or180() ? onGridX : onGridZ;
        }

        return false;
    }
}
