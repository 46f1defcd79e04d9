/*
 * Binds the generic vehicle interior to train units and train interior submeshes.
 */
namespace QuateRel.Tracks.Rails
{
    public class TrainInterior : VehicleInterior<TrainUnit, TrainInteriorSubmesh>
    {
    }
}
