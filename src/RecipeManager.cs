/*
 * Builds lookup tables for recipes and items once during initialization and then serves read-only
 * copies of them. OnInitialize runs in a fixed order: it collects all recipes, marks items stored
 * by visible mines as mineable, groups device building recipes and recipes by target, breaks every
 * item down into base ingredients, and finally sorts items by ingredient count. The mineable set
 * must be filled before the breakdown, because mineable items are treated as base items and are
 * not expanded further. The getters index the dictionaries directly, so asking for a target or
 * item that was not present at initialization throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using QuateRel.Buildings;
using QuateRel.Recipes;

namespace QuateRel
{
    public class RecipeManager : Manager<RecipeManager>
    {
        private readonly List<Recipe> _recipes = new();
        private readonly Dictionary<RecipeTarget, List<Recipe>> _targetToRecipes = new();

        private readonly Dictionary<RecipeTarget, List<BuildingRecipe>> _targetToBuildingRecipes = new();

        private readonly HashSet<Item> _isMineable = new();
        
        /// <summary>
        /// Maps each item to the base items it is ultimately made from; a base item maps to a list
        /// holding only itself.
        /// </summary>
        private readonly Dictionary<Item, UniqueList<Item>> _itemToIngredients = new();
        
        /// <summary>
        /// Items ordered by ingredient count, then by AssetId; OrderedItemsComparer relies on
        /// positions in this list.
        /// </summary>
        private readonly UniqueList<Item> _orderedItems = new();

        public ImmutableList<BuildingRecipe> GetBuildingRecipes(RecipeTarget target)
        {
            return _targetToBuildingRecipes[target].ToImmutableList();
        }

        public ImmutableList<Item> GetIngredients(Item item)
        {
            return _itemToIngredients[item].ToImmutableList();
        }

        public ImmutableUniqueList<Item> GetOrderedItems()
        {
            return _orderedItems.ToImmutableUniqueList();
        }

        public class OrderedItemsComparer : IComparer<Item>
        {
            public static OrderedItemsComparer Default { get; } = new();

            #region IComparer

            /// <summary>
            /// Arguments are swapped, so items later in the ordered list compare as smaller and
            /// sort first; an item missing from the list has index -1 and sorts after all listed
            /// ones.
            /// </summary>
            public int Compare(Item x, Item y)
            {
                return Comparer<int>.Default.Compare(
                    Current._orderedItems.IndexOf(y), Current._orderedItems.IndexOf(x));
            }

            #endregion
        }

        public ImmutableList<Recipe> GetRecipes()
        {
            return _recipes.ToImmutableList();
        }

        public ImmutableList<Recipe> GetRecipes(RecipeTarget target)
        {
            return _targetToRecipes[target].ToImmutableList();
        }

        public bool IsMineable(Item item)
        {
            return _isMineable.Contains(item);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Recipes must be loaded first, since the per-target grouping and the ingredient
            // breakdown both read this list.
            _recipes.AddRange(Manager<AssetLibrary>.Current.GetAll<Recipe>());

            foreach (var mine in Manager<AssetLibrary>.Current.GetAll<Mine>())
            {
                // Only mines with a building recipe that is not hidden count, so items from hidden
                // mines stay craftable rather than mineable.
                if (LazyManager<BuildingRecipeManager>.Current.TryGet(mine.AssetId, out var recipe) && !recipe.Hidden)
                {
                    var storages = LazyManager<StorageManager>.Current.GetStorages(mine.AssetId);
                    // Every item held by the mine's storages becomes mineable.
                    foreach (var storage in storages.ToList())
                    {
                        _isMineable.Add(storage.Item);
                    }
                }
            }

            var targets = Manager<AssetLibrary>.Current.GetAll<RecipeTarget>();
            var devices = Manager<AssetLibrary>.Current.GetAll<Device>();
            foreach (var target in targets)
            {
                var buildingRecipes = new List<BuildingRecipe>();
                foreach (var device in devices)
                {
                    // Matches devices to targets by their shared data; devices without a building
                    // recipe are skipped, and a target with no devices still gets an empty list.
                    if (device.SharedData.RecipeTarget == target
                        && LazyManager<BuildingRecipeManager>.Current.TryGet(device.AssetId, out var recipe))
                    {
                        buildingRecipes.Add(recipe);
                    }
                }

                _targetToBuildingRecipes[target] = buildingRecipes;
            }

            foreach (var target in targets)
            {
                // Uses Add, so a target appearing twice in the asset library throws here, while
                // the building-recipe loop above simply overwrites.
                _targetToRecipes.Add(target, _recipes.Where(x => x.Target == target).ToList());
            }

            var items = Manager<AssetLibrary>.Current.GetAll<Item>();
            foreach (var item in items)
            {
                // Runs for every item so that the dictionary is complete before sorting reads it
                // through GetIngredients.
                GetIngredientsInternal(item);
            }

            // Fewer base ingredients come first; equal counts fall back to AssetId to make the
            // order stable.
            _orderedItems.AddRange(items
                .OrderBy(x => GetIngredients(x).Count)
                .ThenBy(x => x.AssetId));
        }

        private int GetIngredientCount(Item x) => GetIngredients(x).Count;

        /// <summary>
        /// Expands an item recursively into base items and caches the result. If A is made from B
        /// and C, B is mineable, and C is made from B and D with D having no recipe, A's list
        /// receives B, then C's base items B and D.
        /// </summary>
        private ImmutableList<Item> GetIngredientsInternal(Item item)
        {
            if (!_itemToIngredients.TryGetValue(item, out var result))
            {
                // The empty entry is stored before recursing, so a cycle of recipes ends by
                // reading this partial list instead of looping forever.
                _itemToIngredients[item] = result = new UniqueList<Item>();
                var recipe = GetRecipe(_recipes, item);
                if (recipe != null && !IsMineable(item))
                {
                    foreach (var recipeItem in recipe.InputItems)
                    {
                        var ingredient = GetIngredientsInternal(recipeItem.Item);
                        for (var i = 0; i < ingredient.Count; i++)
                        {
                            result.Add(ingredient[i]);
                        }
                    }
                }
                else
                {
                    // Mineable items and items with no producing recipe are their own base
                    // ingredient.
                    result.Add(item);
                }
            }

            return result.ToImmutableList();

            #region Local methods

            [CanBeNull]
            Recipe GetRecipe(List<Recipe> recipes, Item item)
            {
                foreach (var recipe in recipes)
                {
                    // Only the first recipe in list order that outputs the item without also
                    // consuming it is used; recipes that take the item as an input are ignored.
                    if (!Contains(recipe.InputItems, item) && Contains(recipe.OutputItems, item))
                        return recipe;
                }

                return null;
            }

            bool Contains(RecipeItem[] recipeItems, Item o)
            {
                foreach (var recipeItem in recipeItems)
                {
                    if (recipeItem.Item == o)
                        return true;
                }

                return false;
            }

            #endregion
        }
    }
}
