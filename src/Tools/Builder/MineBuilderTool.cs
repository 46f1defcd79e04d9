/*
 * Adds mine rules to storage network building placement: a mine that needs a deposit must stand on
 * one, and a valid mine must keep the spacing given by its shared data.
 */
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
    public class MineBuilderTool : StorageNetworkBuildingBuilderTool
    {
        public MineBuilderTool(MineRecipe recipe)
            : base(recipe)
        {
        }

        protected new Mine Ghost
        {
            get => (Mine)base.Ghost;
            set => base.Ghost = value;
        }

        protected new MineRecipe Recipe
        {
            get => (MineRecipe)base.Recipe;
            set => base.Recipe = value;
        }

        protected override bool ValidateGhost(bool canBuild, double price, Vector3 hintPosition)
        {
            if (Ghost.SharedData.RequiresDeposit && !Ghost.IsOnDeposit())
            {
                LazyManager<ToolHintManager>.Current.ShowError(hintPosition, price, S.NothingToMineHere);
                return false;
            }

            // The deposit check runs first and skips the base checks. The spacing check runs only
            // when base validation passed, so it never replaces a base error.
            bool result = base.ValidateGhost(canBuild, price, hintPosition);

            if (result && BuildingHelper.TooClose(Ghost.AssetId, Ghost.Size, Ghost.Position, Ghost.SharedData.Spacing))
            {
                LazyManager<ToolHintManager>.Current.ShowError(hintPosition, price, S.MineBuilderToolTooCloseError);
                return false;
            }

            return result;
        }
    }
}
