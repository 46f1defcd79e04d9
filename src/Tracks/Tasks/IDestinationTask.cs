/*
 * Task that targets a destination and may be marked non-stop.
 */
namespace QuateRel.Tracks.Tasks;

public interface IDestinationTask
{
    IVehicleDestination Destination { get; }

    bool NonStop { get; }
}
