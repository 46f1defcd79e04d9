/*
 * Why a vehicle's power is limited; None (0) means no limit.
 */
namespace QuateRel.Tracks;

public enum VehiclePowerLimitReason
{
    None,
    Wear,
    LackOfElectrification
}
