/*
 * Place a vehicle can head for: name, location, target point and stop connections, plus Clone,
 * Invalidate and a version.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks;

public interface IVehicleDestination
{
    IVehicleDestination Clone();

    int GetVersion();

    void Invalidate();

    VehicleDestinationLocation Location { get; }

    string Name { get; }

    HashSet<TrackConnection> Stops { get; }

    Vector3 Target { get; }
}
