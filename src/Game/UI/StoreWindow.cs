/*
 * Shows the window for one city demand's store, with overview, logistics and stats tabs.
 * ShowUnique reuses an open window for the same demand, or creates one and calls Initialize to set
 * Demand and the title, and then shows it. InitializeFrame builds the tabs and a cheat context
 * menu. Prepare hands Demand to the tabs, so it relies on Demand already being set. The demand's
 * Debug flag is on while the window is shown and off after it closes.
 */
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class StoreWindow : TabbedRichWindow
	{
		private ContextMenuTarget _cheatMenu;

		private StoreWindowOverviewTab _overviewTab;

		private SolidStatsView _statsView;

		private StorageNetworkTab _storageNetworkTab;

		public CityDemand Demand { get; private set; }

		public static StoreWindow ShowUnique(CityDemand demand)
		{
			// Repeated calls for the same demand find the existing window instead of opening a
			// second one.
			var storeWindow = UIManager.Current.FindWindow<StoreWindow>(delegate(StoreWindow x)
			{
				return x.Demand == demand;
			});
			if (storeWindow == null)
			{
				storeWindow = UIManager.Current.CreateWindow<StoreWindow>(FitWindowStrategy.Tile);
				storeWindow.Initialize(demand);
			}

			storeWindow.ShowOrHighlight();
			return storeWindow;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			_overviewTab = Instantiate(R.Game.UI.StoreWindow.OverviewTab.StoreWindowOverviewTab);
			AddTab(S.Overview, _overviewTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
			_storageNetworkTab = StorageNetworkTab.Create();
			AddTab(S.Logistics, _storageNetworkTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
			_statsView = Instantiate(R.Game.UI.Stats.SolidStatsView);
			AddTab(S.Stats, _statsView.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
			RestoreSelectedTabGroup = LazyManager<RestoreSelectedTabGroupManager>.Current.StorageNetworkBuildingWindows;
			TitleElement.transform.AddLocateButton(Locate).transform.SetAsFirstSibling();
			// The two cheat items level the demand up or down. Update enables the menu only while
			// the cheats setting is on.
			_cheatMenu = ContextMenu.For(HeaderContainer, delegate(ContextMenu menu)
			{
				menu.AddItem("Level up", delegate
				{
					Demand.TryLevelUp();
				});
				menu.AddItem("Level down", delegate
				{
					Demand.TryLevelDown();
				});
			});
		}

		protected internal override void OnClose()
		{
			base.OnClose();
			Demand.Debug = false;
		}

		protected override void OnShow()
		{
			base.OnShow();
			Demand.Debug = true;
		}

		protected override void Prepare()
		{
			base.Prepare();
			_overviewTab.Initialize(this);
			_storageNetworkTab.Initialize(Demand.Store);
			_statsView.Initialize(S.Owner, Demand.Owner);
			_statsView.AddCount(S.ItemsTransferred, Demand.DeliveredCounter);
			_statsView.AddMoney(S.MoneyEarned, Demand.MoneyEarnedCounter);
		}

		private void Initialize(CityDemand demand)
		{
			Demand = demand;
			Title = demand.Store.DisplayName;
		}

		private void Locate()
		{
			GameCameraViewHelper.TryGoTo(Demand.Store, 70f);
		}

		private void Update()
		{
			// Once the demand's store is gone, the window closes itself. Otherwise the cheat menu
			// follows the cheats setting every frame.
			if (Demand.Store == null)
			{
				Close();
			}
			else
			{
				_cheatMenu.enabled = Settings.Current.Cheats.Value;
			}
		}
	}
}
