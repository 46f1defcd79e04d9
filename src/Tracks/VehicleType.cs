/*
 * Vehicle kinds: Car is 0, Train is 1.
 */
namespace QuateRel.Tracks;

public enum VehicleType
{
    Car,
    Train
}
