/*
 * Window for a single warehouse with overview, logistics and stats tabs. ShowUnique either reuses
 * the open window for that warehouse or creates one and stores the warehouse through Initialize.
 * Prepare reads Warehouse to set the title and initialize every tab, so it depends on Initialize
 * having set it. The window closes itself once its Warehouse compares equal to null.
 */
using QuateRel.Buildings;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class WarehouseWindow : TabbedRichWindow
    {
        public Warehouse Warehouse { get; private set; }

        /// <summary>
        /// Looks up an open window whose Warehouse is this one. Only when none is found is a new
        /// tiled window created and bound; either way the window is shown or highlighted and
        /// returned.
        /// </summary>
        public static WarehouseWindow ShowUnique(Warehouse warehouse)
        {
            WarehouseWindow window = UIManager.Current.FindWindow<WarehouseWindow>(x => x.Warehouse == warehouse);
            if (window == null)
            {
                window = UIManager.Current.CreateWindow<WarehouseWindow>(FitWindowStrategy.Tile);
                window.Initialize(warehouse);
            }
            window.ShowOrHighlight();
            return window;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            // The three tabs are created here without data; Prepare later hands each of them the
            // warehouse.
            _overviewTab = Instantiate(R.Game.UI.WarehouseWindow.WarehouseWindowOverviewTab);
            AddTab(S.Overview, _overviewTab.transform, UIColors.Solid.ContentBackground, TabContentHideMode.Deactivate);

            _storageNetworkTab = StorageNetworkTab.Create();
            AddTab(S.Logistics, _storageNetworkTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);

            _statsTab = Instantiate(R.Game.UI.Stats.SolidStatsView);
            AddTab(S.Stats, _statsTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);

            RestoreSelectedTabGroup = LazyManager<RestoreSelectedTabGroupManager>.Current.StorageNetworkBuildingWindows;

            WindowControlsHelper.AddLocateButton(TitleElement.transform, () => Locate()).transform.SetAsFirstSibling();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Checked on every update, so the window closes itself as soon as Warehouse compares
            // equal to null.
            if (Warehouse == null)
            {
                Close();
            }
        }

        protected override void Prepare()
        {
            base.Prepare();
            Title = Warehouse.SharedData.DisplayName;
            _overviewTab.Initialize(Warehouse);
            _storageNetworkTab.Initialize(Warehouse);
            InitializeStatsTab();
        }

        private WarehouseWindowOverviewTab _overviewTab;
        private SolidStatsView _statsTab;
        private StorageNetworkTab _storageNetworkTab;

        private void Initialize(Warehouse warehouse)
        {
            Warehouse = warehouse;
        }

        private void InitializeStatsTab()
        {
            _statsTab.Initialize(S.Manager, Warehouse.Manager);
            _statsTab.AddCount(S.ItemsStored, Warehouse.ItemsStoredCounter);
            _statsTab.AddMoney(S.RunningCost, Warehouse.RunningCostsCounter);
        }

        private void Locate()
        {
            GameCameraViewHelper.TryGoTo(Warehouse, 70f);
        }
    }
}
