/*
 * How often vehicles get serviced, from Normal (0) to Never (3).
 */
namespace QuateRel.Tracks;

public enum VehicleServiceFrequency
{
    Normal,
    Frequent,
    Rare,
    Never
}
