/*
 * Depot surrogate extended with the rail list that the depot recipe is built from.
 */
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailDepotAssetSurrogate : VehicleDepotAssetSurrogate
	{
		public VehicleDepotRailInfoSurrogate[] Rails { get; set; }
	}
}
