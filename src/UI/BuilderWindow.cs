/*
 * Base for builder windows that list building recipes whose building matches one of the types a
 * subclass returns. FillItems turns each visible, unlocked recipe into a BuilderWindowItem and
 * records the item-to-recipe mapping. CreateTool, IsSelected and GetRecipeByItem look up that
 * mapping and throw KeyNotFoundException for items the latest FillItems did not record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Tools;
using QuateRel.Tools.Builder;

namespace QuateRel.UI
{
    public abstract class BuilderWindow : BuilderWindowBase
    {
        private readonly Dictionary<BuilderWindowItem, BuildingRecipe> _itemToRecipe =
            new Dictionary<BuilderWindowItem, BuildingRecipe>();

        private string _title;

        protected abstract Type[] GetBuildingTypes();

        protected override BuilderWindowSortingType BuilderWindowSortingTypes => BuilderWindowSortingType.All;

        protected override ITool CreateTool(BuilderWindowItem item)
        {
            return LazyManager<BuilderToolManager>.Current.GetTool(_itemToRecipe[item]);
        }

        protected override void FillItems(List<BuilderWindowItem> result)
        {
            // Cleared first so that items from an earlier fill no longer map to recipes.
            _itemToRecipe.Clear();
            var iconRenderer = LazyManager<IconRenderer>.Current;
            var recipes = GetRecipes();
            foreach (var recipe in recipes)
            {
                var assetId = recipe.Building.AssetId;
                var assetCategory = recipe.Building.SharedData.Category;
                var icon = iconRenderer.GetRawBuildingRecipeIcon(recipe);
                var item = new BuilderWindowItem(recipe.Building.DisplayName, icon, recipe.Building.Price,
                    null, BuilderWindowHelper.GetHintText(recipe), assetId, recipe.Building.Size, assetCategory,
                    recipes.Any(x => recipe.Building.SharedData.Generation.IsSupersededBy(x.Building.SharedData
                        .Generation)), 0, Manager<AssetLibrary>.Current.GetAssetInfo(assetId).Pack);

                _itemToRecipe[item] = recipe;
                result.Add(item);
            }
        }

        protected BuildingRecipe GetRecipeByItem(BuilderWindowItem item)
        {
            return _itemToRecipe[item];
        }

        protected List<BuildingRecipe> GetRecipes()
        {
            var buildingRecipeManager = LazyManager<BuildingRecipeManager>.Current;
            var recipes = buildingRecipeManager.GetAll().ToList();
            // A recipe that matches several types appears once per matching type, in the order the
            // types are returned.
            return GetBuildingTypes()
                .SelectMany(x => recipes.Where(y => !y.Hidden && x.IsInstanceOfType(y.Building) && y.IsUnlocked))
                .ToList();
        }

        protected override bool IsSelected(BuilderWindowItem item)
        {
            // Compared by reference, so the item counts as selected only when the active builder
            // tool holds this exact recipe object.
            return UIManager.Current.Tool is BuilderTool tool && ReferenceEquals(tool.Recipe, _itemToRecipe[item]);
        }
    }
}
