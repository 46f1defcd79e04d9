/*
 * Provides the growth card. It is graded by the city's satisfaction, shows population and building
 * counts with their deltas on one row, and has a button that funds new buildings. The tooltip
 * states the growth interval rounded up to whole days; 2.3 days shows as 3. A cheat path, enabled
 * in settings and used with Shift held, grows the city ten times for free.
 */
using System;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class CityWindowOverviewTabGrowthCard : CityWindowOverviewTabCard
  {
    /// <summary>
    /// The growth interval last shown in the tooltip, stored so that a change in it alone refreshes
    /// the tooltip.
    /// </summary>
    private float _growIntervalDays;

    public override FontIcon Icon => FontIcon.FaSolid("\uF4D8");

    public override DisplayString Name => S.CityWindowOverviewGrowth;

    protected override Grade GetGrade() => this.City.SatisfactionGrade;

    protected override string GetTooltipText()
    {
      return S.CityWindowOverviewGrowthTooltip.Format(Mathf.CeilToInt(this.City.GrowIntervalDays));
    }

    protected override float GetValue() => this.City.Satisfaction;

    protected override void InitializeContent()
    {
      Transform row = this.AddRow();
      this.AddItem(row).Initialize((DisplayString) S.Population, (Func<string>) (() => StringHelper.Nicify(this.City.Population)), this.City.PopulationCounter);
      this.AddItem(row).Initialize((DisplayString) S.Buildings, (Func<string>) (() => StringHelper.Nicify(this.City.BuildingsCount)), this.City.BuildingsCounter);
      this.AddAction().Initialize(S.FundNewBuildings, new Func<CityWindowOverviewTabCardActionState>(this.GetFundState), new Action(this.Fund));
    }

    protected override bool IsGradeChanged()
    {
      // Using | keeps the base check running, so the grade and value stay stored even when the
      // interval changed.
      return base.IsGradeChanged() | Helper.Set<float>(ref this._growIntervalDays, this.City.GrowIntervalDays);
    }

    private bool AreCheatsEnabled() => Manager<Settings>.Current.Cheats.Value && InputHelper.Shift;

    private void Fund()
    {
      if (this.AreCheatsEnabled())
      {
        for (int index = 0; index < 10; ++index)
          this.City.Grow();
      }
      else
      {
        // The price is paid before funding, and the coins sound plays afterwards.
        Company.Current.AddMoney(-this.City.FundPrice, BudgetItem.Other, true);
        this.City.Fund();
        Manager<SoundManager>.Current.PlayOnce(new Sound() { Clip = R.Audio.Raw.Coins });
      }
    }

    private CityWindowOverviewTabCardActionState GetFundState()
    {
      // With cheats active, the button is always enabled and shows a price of zero.
      if (this.AreCheatsEnabled())
        return new CityWindowOverviewTabCardActionState(true, UIFormat.Money.Format(0.0));
      if (!this.City.AcceptsFunding)
        return new CityWindowOverviewTabCardActionState(false, (string) S.TemporaryUnavailable);
      double fundPrice = this.City.FundPrice;
      // Without enough money the button is disabled and shows the price followed by the shortage
      // message; otherwise it is enabled and shows just the price.
      return !Company.Current.HasEnoughMoney(fundPrice) ? new CityWindowOverviewTabCardActionState(false, string.Format("{0} - {1}", UIFormat.Money.Format(fundPrice), S.NotEnoughMoney)) : new CityWindowOverviewTabCardActionState(true, UIFormat.Money.Format(fundPrice));
    }
  }
}
