/*
 * A train-specific interior submesh type that adds nothing to VehicleInteriorSubmesh.
 */
namespace QuateRel.Tracks.Rails
{
    public class TrainInteriorSubmesh : VehicleInteriorSubmesh
    {
    }
}
