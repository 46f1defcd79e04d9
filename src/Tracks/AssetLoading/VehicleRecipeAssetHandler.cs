/*
 * Builds a vehicle recipe of a type the caller chooses from an asset file and registers it with
 * the recipe manager. The surrogate supplies generation, visibility, research, tags and sections.
 * Each section unit's URI is looked up in the asset library as the chosen unit type. The car and
 * train recipe handlers pick the recipe and unit types.
 */
using System;
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Researches;

namespace QuateRel.Tracks.AssetLoading
{
	public abstract class VehicleRecipeAssetHandler : AssetHandler
	{
		protected object Import<TVehicleRecipe, TVehicleUnit>(AssetInfo assetInfo) where TVehicleRecipe : VehicleRecipe, new() where TVehicleUnit : VehicleUnit
		{
			VehicleRecipeAssetSurrogate vehicleRecipeAssetSurrogate = LoadData<VehicleRecipeAssetSurrogate>(assetInfo, null, null);
			TVehicleRecipe recipe = new TVehicleRecipe();
			recipe.AssetId = assetInfo.Id;
			recipe.DisplayName = AssetHandlerHelper.GetDisplayNameOrKey(assetInfo);
			recipe.Description = AssetHandlerHelper.GetString(assetInfo, "Description");
			recipe.Generation = Generation.Parse(vehicleRecipeAssetSurrogate.Generation);
			recipe.Hidden = vehicleRecipeAssetSurrogate.Hidden;
			// Each surrogate section becomes one recipe section carrying its optional count
			// limits. Each of its units becomes a resolved unit plus its Flipped flag, in the
			// order given in the file.
			recipe.Sections = vehicleRecipeAssetSurrogate.Sections.Select(x => new VehicleRecipeSection(x.Count, x.MinCount, x.MaxCount)
			{
				Units = (from y in x.Units
				select new VehicleRecipeSectionUnit
				{
					Unit = Manager<AssetLibrary>.Current.Get<TVehicleUnit>(y.Uri),
					Flipped = y.Flipped
				}).ToArray()
			}).ToArray();
			TVehicleRecipe result = recipe;
			if (vehicleRecipeAssetSurrogate.ResearchUri != null)
			{
				result.Research = Manager<AssetLibrary>.Current.Get<Research>(vehicleRecipeAssetSurrogate.ResearchUri);
			}
			if (vehicleRecipeAssetSurrogate.Tags != null)
			{
				result.SetTags(vehicleRecipeAssetSurrogate.Tags);
			}
			// Registration comes last, so the registered recipe already has its research and tags.
			LazyManager<VehicleRecipeManager>.Current.Register<TVehicleRecipe>(result);
			return result;
		}
	}
}
