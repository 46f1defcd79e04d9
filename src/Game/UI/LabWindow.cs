/*
 * Tabbed window for one lab with overview, logistics and stats tabs, plus a locate button and an
 * editable title that renames the lab. The tabs are built once in InitializeFrame, and Prepare
 * fills them from Lab, so Lab must be set through Initialize before the window prepares.
 * ShowUnique keeps a single window per lab, and Update closes it once the lab object is destroyed.
 */
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using QuateRel.Game.UI.StorageNetworking;

namespace QuateRel.Game.UI
{
  public class LabWindow : TabbedRichWindow
  {
    private LabWindowOverviewTab _overviewTab;
    private SolidStatsView _statsTab;
    private StorageNetworkTab _storageNetworkTab;

    public Lab Lab { get; private set; }

    public static LabWindow ShowUnique(Lab lab)
    {
      // An existing window for the same lab is reused and only shown or highlighted. A new one is
      // tiled and bound to the lab before it is shown.
      LabWindow labWindow = UIManager.Current.FindWindow<LabWindow>((System.Func<LabWindow, bool>) (x => (Object) x.Lab == (Object) lab));
      if ((Object) labWindow == (Object) null)
      {
        labWindow = UIManager.Current.CreateWindow<LabWindow>(FitWindowStrategy.Tile);
        labWindow.Initialize(lab);
      }
      labWindow.ShowOrHighlight();
      return labWindow;
    }

    protected internal override void InitializeFrame()
    {
      base.InitializeFrame();
      this._overviewTab = UnityEngine.Object.Instantiate<LabWindowOverviewTab>(R.Game.UI.LabWindow.LabWindowOverviewTab);
      this.AddTab((string) S.Overview, this._overviewTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
      this._storageNetworkTab = StorageNetworkTab.Create();
      this.AddTab((string) S.Logistics, this._storageNetworkTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
      this._statsTab = UnityEngine.Object.Instantiate<SolidStatsView>(R.Game.UI.Stats.SolidStatsView);
      this.AddTab((string) S.Stats, this._statsTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
      // Shares the remembered selected tab with storage-network building windows.
      this.RestoreSelectedTabGroup = LazyManager<RestoreSelectedTabGroupManager>.Current.StorageNetworkBuildingWindows;
      WindowControlsHelper.AddLocateButton(this.TitleElement.transform, new System.Action(this.Locate)).transform.SetAsFirstSibling();
      this.TitleElement.color = Color.white;
      // The title reads and writes Lab.Name directly, so an edit renames the lab itself.
      WindowControlsHelper.MakeTextEditable(this.TitleElement, (System.Func<string>) (() => this.Lab.Name), (System.Action<string>) (s => this.Lab.Name = s));
      Tooltip.For(this.TitleElement, (string) S.ClickToRename);
    }

    protected override void Prepare()
    {
      base.Prepare();
      this.Title = this.Lab.Name;
      this._overviewTab.Initialize(this.Lab);
      this._storageNetworkTab.Initialize(this.Lab);
      this.InitializeStatsTab();
    }

    private void Initialize(Lab lab) => this.Lab = lab;

    private void InitializeStatsTab()
    {
      this._statsTab.Initialize(S.LeadingResearcher, this.Lab.LeadingResearcher);
      this._statsTab.AddCount((string) S.ResearchDaysCompleted, this.Lab.DaysCompletedCounter);
      this._statsTab.AddCount((string) S.ResourcesUsed, this.Lab.ItemsSpentCounter);
      this._statsTab.AddMoney((string) S.MoneySpent, this.Lab.MoneySpentCounter);
      this._statsTab.AddMoney((string) S.RunningCost, this.Lab.RunningCostsCounter);
    }

    private void Locate() => GameCameraViewHelper.TryGoTo(this.Lab, 70f);

    private void Update()
    {
      // Unity's overloaded == treats a destroyed lab as null, so the window closes once its lab is
      // removed.
      if (!((Object) this.Lab == (Object) null))
        return;
      this.Close();
    }
  }
}
