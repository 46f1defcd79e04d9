using QuateRel.Deposits;

namespace QuateRel
{
    /// <summary>
    /// Answers whether an item can currently be obtained: produced by an unlocked recipe, or mined
    /// from a deposit in an unlocked region. Items that no recipe makes and no mine extracts
    /// (passengers, mail) are always available.
    /// </summary>
    public class ItemManager : LazyManager<ItemManager>
    {
        /// <summary>
        /// Returns true when the item is obtainable. Otherwise exactly one reason is set:
        /// lockedByRegion when it could be mined but every deposit of it lies in a locked region,
        /// lockedByResearch when only still-locked recipes produce it.
        /// </summary>
        public bool IsAvailable(Item item, out bool lockedByRegion, out bool lockedByResearch)
        {
            lockedByRegion = false;
            lockedByResearch = false;

            var producedByRecipe = HasRecipe(item, out var producedByUnlockedRecipe);
            if (producedByUnlockedRecipe)
            {
                return true;
            }

            if (Manager<RecipeManager>.Current.IsMineable(item))
            {
                if (HasUnlockedDeposit(item))
                {
                    return true;
                }

                lockedByRegion = true;
                return false;
            }

            if (producedByRecipe)
            {
                lockedByResearch = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// True unless the only ways to make the item are recipes whose research is not done.
        /// </summary>
        public bool IsUnlocked(Item item)
        {
            var producedByRecipe = HasRecipe(item, out var producedByUnlockedRecipe);
            return !producedByRecipe || producedByUnlockedRecipe || Manager<RecipeManager>.Current.IsMineable(item);
        }

        private static bool HasRecipe(Item item, out bool hasUnlockedRecipe)
        {
            var result = false;
            hasUnlockedRecipe = false;
            var recipes = Manager<RecipeManager>.Current.GetRecipes();
            for (var i = 0; i < recipes.Count; i++)
            {
                var recipe = recipes[i];
                foreach (var output in recipe.OutputItems)
                {
                    if (output.Item == item)
                    {
                        result = true;
                        if (recipe.IsUnlocked)
                        {
                            hasUnlockedRecipe = true;
                            return true;
                        }
                    }
                }
            }

            return result;
        }

        private static bool HasUnlockedDeposit(Item item)
        {
            var deposits = Manager<DepositManager>.Current.GetAll();
            for (var i = 0; i < deposits.Count; i++)
            {
                var deposit = deposits[i];
                if (deposit.Item == item && deposit.Region != null && deposit.Region.State == RegionState.Unlocked)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
