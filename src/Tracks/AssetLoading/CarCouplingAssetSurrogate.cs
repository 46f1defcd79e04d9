/*
 * Adds a Height value to vehicle coupling asset data.
 */
namespace QuateRel.Tracks.AssetLoading
{
	public class CarCouplingAssetSurrogate : VehicleCouplingAssetSurrogate
	{
        public float Height { get; set; }
	}
}
