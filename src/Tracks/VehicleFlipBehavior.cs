/*
 * How a vehicle flips direction: Reverse or TurnAround.
 */
namespace QuateRel.Tracks;

public enum VehicleFlipBehavior
{
    Reverse,
    TurnAround
}
