/*
 * Unit condition grades from VeryGood (0) down to VeryBad (4).
 */
namespace QuateRel.Tracks;

public enum VehicleUnitCondition
{
    VeryGood,
    Good,
    Normal,
    Bad,
    VeryBad,
}
