/*
 * Builds the extra hint text for a building recipe by checking the building's type: range for a
 * vehicle station with a positive range, efficiency for a lab, loading and unloading times for a
 * warehouse that has storage times, and service price for a depot. The checks run in that order
 * and the first match wins; any other building gets null, which keeps the item view's hint button
 * hidden.
 */
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Researches;
using QuateRel.Tracks;

namespace QuateRel.UI
{
    public static class BuilderWindowHelper
    {
        public static string GetHintText(BuildingRecipe recipe)
        {
            if (recipe.Building is VehicleStation vehicleStation && vehicleStation.Range > 0)
            {
                // The range is multiplied by 5 before FormatDistance, and the unit name is
                // appended separately.
                return $"{S.BuilderWindowHintRange}: <b>{UIFormat.Units.FormatDistance(vehicleStation.Range * 5f, false)} {UIFormat.Units.DistanceUnits}</b>";
            }

            if (recipe.Building is Lab lab)
            {
                return $"{S.BuilderWindowHintEfficiency}: <b>{StringHelper.ToPercentString(lab.SharedData.Efficiency)}</b>";
            }

            if (recipe.Building is Warehouse warehouse && StorageHelper.GetTime(warehouse.AssetId, out float loadingTime, out float unloadingTime))
            {
                return $"{S.BuilderWindowHintLoadingTime}: <b>{FormatCoefficientToDefaultTime(loadingTime)}</b>\n{S.BuilderWindowHintUnloadingTime}: <b>{FormatCoefficientToDefaultTime(unloadingTime)}</b>";
            }

            if (recipe.Building is VehicleDepot vehicleDepot)
            {
                return $"{S.BuilderWindowHintServicePrice}: <b>{StringHelper.ToPercentString(vehicleDepot.SharedData.ServicePriceMultiplier)}</b>";
            }

            return null;
        }

        /// <summary>
        /// Divides by 0.5 before percent formatting, so 0.25 becomes 0.5 and 0.5 becomes 1.
        /// </summary>
        internal static string FormatCoefficientToDefaultTime(float value)
        {
            return StringHelper.ToPercentString(value / 0.5f);
        }
    }
}
