/*
 * Builds the passengers card of a city's overview tab. It gives the base card its grade, value and
 * tooltip, and adds one coverage row. When DebugSettings.Cargoes is on, the card's header name
 * also gets a tooltip, which Update fills with the sums of the city's passenger counters.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class CityWindowOverviewTabPassengersCard : CityWindowOverviewTabCard
    {
        private TooltipTarget _tooltipTarget;

        public override FontIcon Icon => FontIcon.FaSolid("\uF554");

        public override DisplayString Name => S.CityWindowOverviewPassengers;

        protected override Grade GetGrade()
        {
            return City.PassengerSatisfactionGrade;
        }

        protected override string GetTooltipText()
        {
            return S.CityWindowOverviewPassengersTooltip;
        }

        protected override float GetValue()
        {
            return City.PassengerSatisfaction;
        }

        protected override void InitializeContent()
        {
            if (DebugSettings.Cargoes)
            {
                _tooltipTarget = Tooltip.For(transform.Find<Text>("Header/Name/Text"), string.Empty);
            }

            // The coverage fraction is passed as a lambda, so it is computed from the city's house
            // counts whenever the item calls it, rather than once here.
            var group = AddRow();

            AddItem(group).Initialize(
                S.CityWindowOverviewPassengersCoverage,
                () => StringHelper.FormatFractionString(
                    City.GetConnectedHouseCount(),
                    City.GetHouseCount(),
                    UIColors.Solid.SubtleText));
        }

        protected override void Update()
        {
            base.Update();

            // _tooltipTarget stays null unless the debug flag was on during InitializeContent. The
            // text is rebuilt only when TimeHelper.OncePerTime(1) returns true, not every frame.
            if (_tooltipTarget != null && TimeHelper.OncePerTime(1))
            {
                _tooltipTarget.Text = $"Generated: {City.PassengersGeneratedCounter.Sum()}\n" +
                    $"Spawned: {City.PassengersSpawnedCounter.Sum()}\n" +
                    $"Despawned: {City.PassengersDespawnedCounter.Sum()}\n" +
                    $"Arrived: {City.PassengersArrivedCounter.Sum()}\n" +
                    $"Self Arrived: {City.PassengersSelfArrivedCounter.Sum()}";
            }
        }
    }
}
