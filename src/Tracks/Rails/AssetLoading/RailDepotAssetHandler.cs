/*
 * Imports a rail depot through the vehicle depot import, then registers a depot recipe whose rail
 * entries are built from the surrogate's rail list.
 */
using System.Linq;
using QuateRel.Tools.Builder;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailDepotAssetHandler : VehicleDepotAssetHandler<RailDepotAssetSurrogate, RailDepot, VehicleDepotSharedData>
	{
		public override string Extension => "raildepot";

		protected internal override object Import(QuateRel.AssetLoading.AssetInfo assetInfo)
		{
			RailDepotAssetSurrogate surrogate;
			RailDepot building;
			VehicleDepotSharedData sharedData;
			Import(assetInfo, out surrogate, out building, out sharedData);
			QuateRel.AssetLoading.AssetHandlerHelper.RegisterBuildingRecipe<RailDepotRecipe>(building, surrogate.ResearchUri, surrogate.Hidden).Rails = (from x in surrogate.Rails
				select new RailDepotRecipe.RailDepotRecipeRail
				{
					// Each entry resolves its URI to an asset id; Handle true becomes
					// RebuildMode.Handle and false becomes Replace, and the other fields copy
					// across unchanged.
					AssetId = Manager<AssetLibrary>.Current.GetAssetId(x.Uri),
					RailType = x.RailType,
					Position = x.Position,
					Rotation = x.Rotation,
					RebuildMode = (x.Handle ? RebuildMode.Handle : RebuildMode.Replace),
					DisallowSignals = x.DisallowSignals,
					SpawnConnectionIndex = x.SpawnConnectionIndex,
					DespawnConnectionIndex = x.DespawnConnectionIndex
				}).ToArray();
			return building;
		}
	}
}
