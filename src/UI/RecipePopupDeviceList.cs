/*
 * Fills a panel with one row for each visible device recipe that produces the given recipe's
 * target. The content is cleared first, so calling Initialize again does not duplicate rows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Localization;
using QuateRel.Recipes;

namespace QuateRel.UI
{
    public class RecipePopupDeviceList : MonoBehaviour
    {
        public void Initialize(Recipe recipe)
        {
            transform.Find<Text>("Title").text = S.RecipeSuitableFor.ToUpper();

            var content = transform.Find<RectTransform>("Content");

            content.Clear();

            var buildingRecipes = Manager<RecipeManager>.Current.GetBuildingRecipes(recipe.Target);
            for (int i = 0; i < buildingRecipes.Count; i++)
            {
                var buildingRecipe = buildingRecipes[i];
                // Buildings that are not Device, and hidden building recipes, get no row.
                if (!(buildingRecipe.Building is Device) || buildingRecipe.Hidden)
                {
                    continue;
                }

                Instantiate(R.Game.UI.RecipePopup.RecipePopupDeviceListItem, content).Initialize((Device)buildingRecipe.Building, buildingRecipe);
            }
        }
    }
}
