/*
 * Provides the economy card. It is graded by how well the city's demands are met and shows how
 * many demands the city has against its demand limit.
 */
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class CityWindowOverviewTabEconomyCard : CityWindowOverviewTabCard
  {
    public override FontIcon Icon => FontIcon.FaSolid("\uF541");

    public override DisplayString Name => S.Economy;

    protected override Grade GetGrade() => this.City.DemandSatisfactionGrade;

    protected override string GetTooltipText() => (string) S.CityWindowOverviewEconomy;

    protected override float GetValue() => this.City.DemandSatisfaction;

    protected override void InitializeContent()
    {
      // The item shows the demand count against the limit as a fraction, and it has no delta
      // counter.
      this.AddItem(this.AddRow()).Initialize((DisplayString) S.Demands, (System.Func<string>) (() => StringHelper.FormatFractionString(this.City.Demands.Count, this.City.DemandLimit, UIColors.Solid.SubtleText)));
    }
  }
}
