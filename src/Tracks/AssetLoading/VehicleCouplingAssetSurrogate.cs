/*
 * An empty surrogate class that coupling asset files are read into.
 */
namespace QuateRel.Tracks.AssetLoading
{
	public class VehicleCouplingAssetSurrogate
	{
	}
}
