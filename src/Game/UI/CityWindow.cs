/*
 * Shows one window per city, with Overview, Demands and Stats tabs in that order. The title can be
 * edited to rename the city, and each rename charges money. ShowUnique reuses an existing window
 * for the same city, or creates a tiled one and initializes it. InitializeFrame builds the tab
 * objects, and Initialize then binds them to the city, so it depends on them existing. While the
 * window is shown, the city's Debug flag is on; closing the window turns it off.
 */
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
  public class CityWindow : TabbedRichWindow
  {
    private CityWindowDemandsTab _demandsTab;
    private CityWindowOverviewTab _overviewTab;
    private SolidStatsView _statsView;

    public City City { get; private set; }

    public static CityWindow ShowUnique(City city)
    {
      // A city that already has a window is brought forward instead of getting a second one.
      CityWindow frame = UIManager.Current.FindWindow<CityWindow>((System.Func<CityWindow, bool>) (x => x.City == city));
      if ((Object) frame == (Object) null)
      {
        frame = UIManager.Current.CreateWindow<CityWindow>(FitWindowStrategy.Tile);
        frame.Initialize(city);
      }
      frame.ShowOrHighlight();
      return frame;
    }

    protected internal override void InitializeFrame()
    {
      base.InitializeFrame();
      this._overviewTab = Object.Instantiate<CityWindowOverviewTab>(R.Game.UI.CityWindow.OverviewTab.CityWindowOverviewTab);
      this.AddTab((string) S.Overview, this._overviewTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
      this._demandsTab = Object.Instantiate<CityWindowDemandsTab>(R.Game.UI.CityWindow.DemandsTab.CityWindowDemandsTab);
      this.AddTab((string) S.Demands, this._demandsTab.transform, UIColors.Solid.ContentBackground, TabContentHideMode.Deactivate);
      this._statsView = Object.Instantiate<SolidStatsView>(R.Game.UI.Stats.SolidStatsView);
      this.AddTab((string) S.Stats, this._statsView.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
      // The locate button becomes the title's first child, so it sits before the title text.
      WindowControlsHelper.AddLocateButton(this.TitleElement.transform, new System.Action(Locate)).transform.SetAsFirstSibling();
      this.TitleElement.color = Color.white;
      WindowControlsHelper.MakeTextEditable(this.TitleElement, (System.Func<string>) (() => this.City.Name), (System.Action<string>) (s =>
      {
        // Saving an unchanged name neither renames the city nor charges for it.
        if (!(this.City.Name != s))
          return;
        this.City.Name = s;
        // The rename price is taken from the company as an Other budget item after the name is
        // set.
        Company.Current.AddMoney(-this.GetRenamePrice(), BudgetItem.Other, true);
      }), new System.Func<double>(this.GetRenamePrice));
      Tooltip.For(this.TitleElement, (string) S.ClickToRename);
    }

    protected internal override void OnClose()
    {
      base.OnClose();
      this.City.Debug = false;
    }

    protected override void OnShow()
    {
      base.OnShow();
      this.City.Debug = true;
    }

    private double GetRenamePrice()
    {
      // The cost grows with the city's status number. Status 0 costs 100000 and status 2 costs
      // 300000, both before inflation is applied to expenses.
      return (double) LazyManager<InflationManager>.Current.InflateExpenses(100000 * ((int) this.City.Status + 1));
    }

    private void Initialize(City city)
    {
      this.City = city;
      this.Title = (DisplayString) this.City.Name;
      this._overviewTab.Initialize(this);
      this._demandsTab.Initialize(this);
      // The stats tab gets the mayor and then five counters, shown in the order they are added.
      this._statsView.Initialize(S.Mayor, this.City.Mayor);
      this._statsView.AddCount((string) S.ItemsTransferred, this.City.DeliveredCounter);
      this._statsView.AddMoney((string) S.MoneyEarned, this.City.MoneyEarnedCounter);
      this._statsView.AddCount((string) S.NewBuildings, this.City.BuildingsCounter);
      this._statsView.AddCount((string) S.BuildingsRemoved, this.City.BuildingsRemovedCounter);
      this._statsView.AddCount((string) S.PopulationIncrease, this.City.PopulationCounter);
    }

    private void Locate()
    {
      // The camera goes to the city hall when there is one; otherwise it goes to the city's
      // surface position, at 70 in both cases.
      if ((bool) this.City.CityHall)
        GameCameraViewHelper.TryGoTo(this.City.CityHall, 70f);
      else
        GameCameraViewHelper.TryGoTo((Vector3) this.City.GetSurfacePosition(), 70f);
    }
  }
}
