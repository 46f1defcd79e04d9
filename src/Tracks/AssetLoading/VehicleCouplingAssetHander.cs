/*
 * Builds a vehicle coupling of the requested type from an asset. The file is read into an empty
 * surrogate, and the new coupling receives only the asset's id.
 */
using QuateRel.AssetLoading;

namespace QuateRel.Tracks.AssetLoading
{
	public abstract class VehicleCouplingAssetHander : AssetHandler
	{
		protected internal object Import<TVehicleCoupling>(AssetInfo assetInfo) where TVehicleCoupling : VehicleCoupling, new()
		{
			LoadData<VehicleCouplingAssetSurrogate>(assetInfo, null, null);
			TVehicleCoupling result = new TVehicleCoupling();
			result.AssetId = assetInfo.Id;
			return result;
		}
	}
}
