/*
 * Imports a city hall through the shared building import. It then fills the shared data's
 * status-to-livery table, looking up each named livery among the imported liveries.
 */
using QuateRel.AssetLoading;

namespace QuateRel.Cities.AssetLoading
{
	public class CityHallAssetHandler : AssetHandler
	{
		public override string Extension => "cityhall";

		protected internal override object Import(AssetInfo assetInfo)
		{
			CityHallAssetSurrogate surrogate;
			CityHall building;
			CityHallSharedData sharedData;
			AssetHandlerHelper.ImportBuilding(assetInfo, out surrogate, out building, out sharedData);

			// The map is optional in the file. Without it, the table keeps whatever the building
			// import left in it.
			if (surrogate.CityStatusToLivery != null)
			{
				foreach (var pair in surrogate.CityStatusToLivery)
					sharedData.CityStatusToLivery.Add(pair.Key, sharedData.Liveries.GetByName(pair.Value));
			}

			return building;
		}
	}
}
