/*
 * Provides one building window per mine, with Overview, Logistics and Stats tabs. ShowUnique
 * reuses an open window for the same mine, or creates a tiled one and stores the mine before
 * showing it. That order matters because Prepare reads Mine to set the title and initialize all
 * three tabs. The window closes itself on update once Mine reads as null.
 */
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
    public class MineWindow : TabbedRichWindow {
        private MineWindowOverviewTab _overviewTab;
        private SolidStatsView _statsTab;
        private StorageNetworkTab _storageNetworkTab;

        public Mine Mine { get; private set; }

        public static MineWindow ShowUnique(Mine mine) {
            // Looking windows up by mine keeps at most one window per mine.
            var window = UIManager.Current.FindWindow<MineWindow>(x => x.Mine == mine);
            if (window == null) {
                window = UIManager.Current.CreateWindow<MineWindow>(FitWindowStrategy.Tile);
                window.Initialize(mine);
            }

            // An existing window is shown or highlighted rather than duplicated.
            window.ShowOrHighlight();

            return window;
        }

        protected internal override void InitializeFrame() {
            base.InitializeFrame();

            _overviewTab = Instantiate(R.Game.UI.MineWindow.MineWindowOverviewTab);
            AddTab(S.Overview, _overviewTab.transform, UIColors.Solid.HeroBackground);

            _storageNetworkTab = StorageNetworkTab.Create();
            AddTab(S.Logistics, _storageNetworkTab.transform, UIColors.Solid.HeroBackground);

            _statsTab = Instantiate(R.Game.UI.Stats.SolidStatsView);
            AddTab(S.Stats, _statsTab.transform, UIColors.Solid.HeroBackground);

            // Shares the remembered tab selection with the other storage network building windows.
            RestoreSelectedTabGroup = LazyManager<RestoreSelectedTabGroupManager>.Current.StorageNetworkBuildingWindows;

            // The locate button is moved to be the first child of the title element.
            WindowControlsHelper.AddLocateButton(TitleElement.transform, Locate).transform.SetAsFirstSibling();
        }

        protected override void OnUpdate() {
            base.OnUpdate();

            // When Mine reads as null, the window closes on this update.
            if (Mine == null) {
                Close();
            }
        }

        protected override void Prepare() {
            base.Prepare();
            Title = Mine.SharedData.DisplayName;

            _overviewTab.Initialize(Mine);
            _storageNetworkTab.Initialize(Mine);
            InitializeStatsTab();
        }

        private void Initialize(Mine mine) {
            Mine = mine;
        }

        private void InitializeStatsTab() {
            // The stats list starts with the supervisor, then the counters for mined resources and
            // running cost.
            _statsTab.Initialize(S.Supervisor, Mine.Supervisor);

            _statsTab.AddCount(S.ResourcesMined, Mine.ResourcesMinedCounter);
            _statsTab.AddMoney(S.RunningCost, Mine.RunningCostsCounter);
        }

        private void Locate() {
            GameCameraViewHelper.TryGoTo(Mine, 70f);
        }
    }
}
