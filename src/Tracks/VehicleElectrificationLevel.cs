/*
 * Electrification coverage of a vehicle: None, Partial or Full.
 */
namespace QuateRel.Tracks;

public enum VehicleElectrificationLevel
{
    None,
    Partial,
    Full
}
