/*
 * Builds a CityStoreSpawnInfo from a store spawn file, resolving its item and store through the
 * asset library. It registers the raw surrogate with CityStoreSpawnInfoManager, which reads the
 * parent URI once all assets are loaded.
 */
using System;
using UnityEngine;
using QuateRel.AssetLoading;

namespace QuateRel.Cities.AssetLoading
{
	public class CityStoreSpawnInfoAssetHandler : AssetHandler
	{
		public override string Extension => "citystorespawninfo";

		protected internal override object Import(AssetInfo assetInfo)
		{
			var surrogate = LoadData<CityStoreSpawnInfoAssetSurrogate>(assetInfo);
			var spawnInfo = new CityStoreSpawnInfo
			{
				AssetId = assetInfo.Id,
				Item = Manager<AssetLibrary>.Current.Get<Item>(surrogate.ItemUri),
				Store = Manager<AssetLibrary>.Current.Get<Buildings.Store>(surrogate.StoreUri),
				StoreLiveryName = surrogate.StoreLiveryName ?? "default",
				Tier = surrogate.Tier,
				Tag = surrogate.Tag ?? CityStoreSpawnInfo.DefaultTag
			};
			// An explicit value wins. Otherwise demand is 95 times the multiplier, rounded up, so
			// a multiplier of 1.5 gives 143.
			spawnInfo.Demand = surrogate.Demand ?? Mathf.CeilToInt(95 * (surrogate.DemandMultiplier ?? 1f));
			spawnInfo.Price = surrogate.Price ?? Math.Ceiling(Helper.LevelToValue(250d, 1.4, spawnInfo.Tier) * (surrogate.PriceMultiplier ?? 1d));
			CityStoreSpawnInfoManager.Current.RegisterSurrogate(spawnInfo.AssetId, surrogate);
			return spawnInfo;
		}
	}
}
