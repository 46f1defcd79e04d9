/*
 * Imports a "roaddepot". The base depot import supplies the surrogate and the depot. A
 * RoadDepotRecipe is then registered and given one road entry per surrogate road. Each entry's
 * asset URI is resolved to an id, and its position, rotation, rebuild mode and spawn and despawn
 * connection indices are copied across.
 */
using QuateRel.AssetLoading;
using QuateRel.Tools.Builder;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class RoadDepotAssetHandler : VehicleDepotAssetHandler<RoadDepotAssetSurrogate, RoadDepot, VehicleDepotSharedData>
    {
        public override string Extension => "roaddepot";

        protected internal override object Import(AssetInfo assetInfo)
        {
            Import(
                assetInfo,
                out RoadDepotAssetSurrogate surrogate,
                out RoadDepot depot,
                out _);

            var recipe = AssetHandlerHelper.RegisterBuildingRecipe<RoadDepotRecipe>(depot, surrogate.ResearchUri, surrogate.Hidden);

            // Recipe entries line up by index with surrogate.Roads.
            recipe.Roads = new RoadDepotRecipe.RoadDepotRecipeRoad[surrogate.Roads.Length];

            for (var i = 0; i < surrogate.Roads.Length; i++)
            {
                var roadInfoSurrogate = surrogate.Roads[i];

                recipe.Roads[i] = new RoadDepotRecipe.RoadDepotRecipeRoad
                {
                    AssetId = Manager<AssetLibrary>.Current.GetAssetId(roadInfoSurrogate.Uri),
                    RoadType = roadInfoSurrogate.RoadType,
                    Position = roadInfoSurrogate.Position,
                    Rotation = roadInfoSurrogate.Rotation,
                    RebuildMode = roadInfoSurrogate.Handle ? RebuildMode.Handle : RebuildMode.NoHandle,
                    SpawnConnectionIndex = roadInfoSurrogate.SpawnConnectionIndex,
                    DespawnConnectionIndex = roadInfoSurrogate.DespawnConnectionIndex,
                };
            }

            return depot;
        }
    }
}
