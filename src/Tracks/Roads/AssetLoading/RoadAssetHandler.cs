/*
 * Imports a "road" building. The shared primitive-building import yields the road and its shared
 * data. This method fills in height, lofting ingredients and authored meshes, sets the road to
 * straight without embankment, and registers a building recipe listing road entries.
 * RoadSharedData's mesh factory reads these fields whenever a mesh is requested, so they are
 * filled before the type is set.
 */
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Lofting;
using QuateRel.Lofting.AssetLoading;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class RoadAssetHandler : AssetHandler
    {
        public override string Extension => "road";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportPrimitiveBuilding(
                assetInfo,
                out RoadAssetSurrogate surrogate,
                out Road road,
                out RoadSharedData sharedData);

            sharedData.Height = surrogate.Height;
            sharedData.LofterIngredients = surrogate.LofterIngredients.Select(x => x.ToLofterIngredient()).ToArray();
            // The embankment set is the plain ingredients followed by the embankment ones.
            sharedData.WithEmbankmentLofterIngredients = sharedData.LofterIngredients.Concat(surrogate.EmbankmentLofterIngredients.Select(x => x.ToLofterIngredient())).ToArray();
            // Road types missing from Meshes are lofted instead of loaded.
            sharedData.Meshes = surrogate.Meshes.ToDictionary(x => x.Key, x => LazyManager<MeshVariantManager>.Current.Get(x.Value));

            road.SetType(RoadType.Straight, false);

            var recipe = AssetHandlerHelper.RegisterBuildingRecipe<BuildingRecipe>(road, surrogate.ResearchUri, surrogate.Hidden);

            // The callback stamps each created entry's RoadType with the type it is given.
            recipe.Roads = AssetHandlerHelper.Extend<BuildingRecipeRoad, RoadType>(
                road.AssetId,
                RoadType.Straight,
                RoadType.Cap,
                (x, y) =>
                {
                    x.RoadType = y;
                });

            return road;
        }
    }
}
