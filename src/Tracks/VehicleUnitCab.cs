/*
 * Cab flags for a unit; Both is 3, Front | Rear.
 */
using System;

namespace QuateRel.Tracks;

[Flags]
public enum VehicleUnitCab
{
    None = 0,
    Front = 1,
    Rear = 2,
    Both = Front | Rear
}
