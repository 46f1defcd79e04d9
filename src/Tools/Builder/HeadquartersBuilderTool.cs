/*
 * Places a headquarters and previews its effect on the nearest city. Each PlaceGhost picks the
 * city closest to the position, forces that city's demand indicators visible and writes on each
 * one the demand price raised by the ghost's multiplier. _demands remembers those indicators so
 * ResetIndicators can clear them on the next placement or on deactivation. BuildGhost tags the
 * built headquarters with that city.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Game.UI;

namespace QuateRel.Tools.Builder
{
    public class HeadquartersBuilderTool : BuilderTool
    {
        protected override bool MultipleModeSupported => false;

        protected HeadquartersRecipe Recipe
        {
            get => (HeadquartersRecipe)base.Recipe;
            set => base.Recipe = value;
        }

        public HeadquartersBuilderTool(HeadquartersRecipe recipe)
            : base(recipe)
        {
        }

        public override bool Deactivate(bool soft)
        {
            // Clears the forced indicators before the company window opens and the base
            // deactivates.
            ResetIndicators();
            CompanyWindow.ShowUnique(Company.Current);
            return base.Deactivate(soft);
        }

        protected override void BuildGhost()
        {
            base.BuildGhost();
            Ghost.City = _city;
        }

        protected override string GetValidGhostToolHintMessage(double price, Vector3 hintPosition)
        {
            // _city is set by PlaceGhost, so the hint names the city found there.
            return S.HeadquartersBuilderToolTooltip.Format(_city.Name);
        }

        protected override void PlaceGhost(Xyz position)
        {
            base.PlaceGhost(position);
            _city = Manager<RegionManager>.Current.GetClosestCity((Xz)position);
            ResetIndicators();

            for (int i = 0; i < _city.Demands.Count; i++)
            {
                CityDemand demand = _city.Demands[i];
                LazyManager<ForceIndicatorVisibilityManager>.Current.Force(demand.Indicator);
                // The same multiplier, for argument 1, serves every demand. For example, 1.25
                // shows 1.25 times the demand price and a difference computed from 0.25, always
                // prefixed with a plus.
                float multiplier = ((Headquarters)Ghost).GetDemandPriceMultiplier(1);
                string difference = "+" + (multiplier - 1f).ToPercentString();
                demand.Indicator.SetAdditionalInfo(UIFormat.Money.Format(demand.Price * multiplier).Boldify().Colorify(GameColors.MoneyColor) + $" ({difference})");
                _demands.Add(demand);
            }
        }

        private void ResetIndicators()
        {
            LazyManager<ForceIndicatorVisibilityManager>.Current.Reset();

            foreach (CityDemand demand in _demands)
            {
                demand.Indicator.ClearAdditionalInfo();
            }

            _demands.Clear();
        }

        private City _city;

        private readonly List<CityDemand> _demands = new List<CityDemand>();
    }
}
