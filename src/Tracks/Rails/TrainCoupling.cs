/*
 * A rail-specific coupling type that adds nothing to VehicleCoupling.
 */
namespace QuateRel.Tracks.Rails
{
    public class TrainCoupling : VehicleCoupling
    {
    }
}
