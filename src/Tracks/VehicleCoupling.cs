/*
 * Abstract base for couplings that holds only a settable asset id.
 */
namespace QuateRel.Tracks
{
    public abstract class VehicleCoupling
    {
        public int AssetId { get; set; }
    }
}
