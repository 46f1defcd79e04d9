/*
 * Car-specific smoke type that adds nothing to the base vehicle smoke.
 */
namespace QuateRel.Tracks.Roads
{
    public class CarSmoke : VehicleSmoke
    {
    }
}
