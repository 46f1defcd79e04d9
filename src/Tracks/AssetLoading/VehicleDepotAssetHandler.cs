/*
 * Imports a depot through the shared building import, then fills the depot-specific shared data
 * and adds clipping planes.
 */
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Tracks.AssetLoading
{
	public abstract class VehicleDepotAssetHandler<TSurrogate, TDepot, TSharedData> : AssetHandler where TSurrogate : VehicleDepotAssetSurrogate where TDepot : VehicleDepot where TSharedData : VehicleDepotSharedData
	{
		protected void Import(AssetInfo assetInfo, out TSurrogate surrogate, out TDepot depot, out TSharedData sharedData)
		{
			AssetHandlerHelper.ImportBuilding<TSurrogate, TDepot, TSharedData>(assetInfo, out surrogate, out depot, out sharedData);
			// A missing multiplier defaults to 1. For example, an asset without
			// ServicePriceMultiplier gets 1f, while a value of 0.5 stays 0.5.
			sharedData.ServicePriceMultiplier = surrogate.ServicePriceMultiplier ?? 1f;
			// Tags are applied only when present, so a null array leaves the shared data's tags as
			// they were.
			if (surrogate.Tags != null)
			{
				sharedData.SetTags(surrogate.Tags);
			}
			AssetHandlerHelper.AddClippingPlanes(depot, surrogate.ClippingPlanes, false);
		}
	}
}
