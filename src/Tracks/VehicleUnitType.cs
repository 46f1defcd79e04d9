/*
 * Power source of a vehicle unit, each shown through a localized display name key.
 */
using QuateRel.Localization;

namespace QuateRel.Tracks;

public enum VehicleUnitType
{
    [LocalizedDisplayName("base/unpowered")]
    Unpowered,
    [LocalizedDisplayName("base/steam")]
    Steam,
    [LocalizedDisplayName("base/gasoline")]
    Gasoline,
    [LocalizedDisplayName("base/diesel")]
    Diesel,
    [LocalizedDisplayName("base/electric")]
    Electric,
    [LocalizedDisplayName("base/experimental")]
    Experimental,
    /// <summary>
    /// None and Wagon both equal Unpowered (0), so all three compare equal and a zeroed field reads
    /// as any of them.
    /// </summary>
    None = Unpowered,
    Wagon = Unpowered,
}
