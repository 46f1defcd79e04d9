/*
 * Builds a rail asset from its surrogate. The primitive building import yields the Rail component
 * and its shared data, which then receives heights, pole mesh, electrification price, lofter
 * ingredients and a mesh per rail type. The rail is then set to a straight piece and registered as
 * a building recipe.
 */
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Lofting;
using QuateRel.Lofting.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailAssetHandler : AssetHandler
	{
		public override string Extension => "rail";

		protected internal override object Import(AssetInfo assetInfo)
		{
			RailAssetSurrogate surrogate;
			Rail rail;
			RailSharedData sharedData;
			AssetHandlerHelper.ImportPrimitiveBuilding<RailAssetSurrogate, Rail, RailSharedData>(assetInfo, out surrogate, out rail, out sharedData);
			sharedData.Height = surrogate.Height;
			sharedData.PoleMesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.PoleMeshUri);
			sharedData.WireHeight = surrogate.WireHeight;
			sharedData.ElectrificationPrice = surrogate.ElectrificationPrice;
			sharedData.LofterIngredients = (from x in surrogate.LofterIngredients
				select x.ToLofterIngredient()).ToArray();
			// Embankment ingredients are appended after the regular ones, so the embankment set
			// always starts with the full regular list; e.g. two regular and one embankment
			// ingredient give three, regular first.
			sharedData.WithEmbankmentLofterIngredients = sharedData.LofterIngredients.Concat(from x in surrogate.EmbankmentLofterIngredients
				select x.ToLofterIngredient()).ToArray();
			sharedData.Meshes = surrogate.Meshes.ToDictionary((x) => x.Key, (x) => (LazyManager<MeshVariantManager>.Current.Get(x.Value)));
			rail.SetType(RailType.Straight);
			BuildingRecipe buildingRecipe = AssetHandlerHelper.RegisterBuildingRecipe<BuildingRecipe>(rail, surrogate.ResearchUri, surrogate.Hidden);
			// The recipe's rail entries come from Extend, given the rail's asset id, the types
			// Straight and StraightCap, and a setter that writes each entry's RailType.
			buildingRecipe.Rails = AssetHandlerHelper.Extend<BuildingRecipeRail, RailType>(rail.AssetId, RailType.Straight, RailType.StraightCap, (x, y) => x.RailType = y);
			return rail;
		}
	}
}
