/*
 * Turns a city building spawn file into a CityBuildingSpawnInfo. It resolves the building by URI
 * through the asset library, fills in a default livery and tag, and clamps the status and density
 * ranges, probability and spacing to valid values.
 */
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Buildings;

namespace QuateRel.Cities.AssetLoading
{
	public class CityBuildingSpawnInfoAssetHandler : AssetHandler
	{
		public override string Extension => "citybuildingspawninfo";

		protected internal override object Import(AssetInfo assetInfo)
		{
			var surrogate = LoadData<CityBuildingSpawnInfoAssetSurrogate>(assetInfo);
			var spawnInfo = Manager<AssetLibrary>.Current.Get<Building>(surrogate.BuildingUri);
			var liveryName = surrogate.BuildingLiveryName ?? "default";

			var statusStart = Mathf.Clamp01(surrogate.Status.x);
			// The end is raised to at least the start, so a status of (0.6, 0.2) becomes a range
			// from 0.6 to 0.6.
			var statusEnd = Mathf.Max(Mathf.Clamp01(surrogate.Status.y), statusStart);

			var densityStart = Mathf.Clamp01(surrogate.Density.x);
			var densityEnd = Mathf.Max(Mathf.Clamp01(surrogate.Density.y), densityStart);

			var probability = Mathf.Clamp01(surrogate.Probability);
			var spacing = Mathf.Max(surrogate.Spacing, 0);

			var tag = surrogate.Tag ?? "default_buildings";

			return new CityBuildingSpawnInfo(spawnInfo, liveryName, statusStart, statusEnd, densityStart, densityEnd, probability, spacing, tag);
		}
	}
}
