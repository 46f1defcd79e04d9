/*
 * Depot fields read from an asset file. On import, a null ServicePriceMultiplier becomes 1 and
 * null Tags are skipped.
 */
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Tracks.AssetLoading
{
	public class VehicleDepotAssetSurrogate : BuildingAssetSurrogate
	{
		public ClippingPlaneInfoSurrogate[] ClippingPlanes
		{
			get;
			set;
		}

		public string ResearchUri
		{
			get;
			set;
		}

		public float? ServicePriceMultiplier
		{
			get;
			set;
		}

		public string[] Tags
		{
			get;
			set;
		}
	}
}
