/*
 * Depot visit behavior; Default and Never both alias AlwaysVisit (0).
 */
namespace QuateRel.Tracks.Tasks;

public enum VehicleDepotTaskBehavior
{
    AlwaysVisit,
    AlwaysService,
    IfRequired,
    Default = AlwaysVisit,
    Never = AlwaysVisit
}
