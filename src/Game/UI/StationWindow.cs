/*
 * A tabbed window for one vehicle station, with overview, logistics and stats tabs. ShowFor reuses
 * the open window for the same location, or creates and initializes a new one. The title shows the
 * station name, which can be edited to rename the station, and a button that moves the camera to
 * it. The window closes itself once the location is dead.
 */
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
namespace QuateRel.Game.UI
{
    public class StationWindow : TabbedRichWindow
    {
        public VehicleStationLocation Location { get; private set; }
        /// <summary>
        /// Windows are matched by location, so a station gets at most one window through this
        /// method. A new window is tiled and given its location before it is shown or highlighted.
        /// </summary>
        public static StationWindow ShowFor(VehicleStationLocation location)
        {
            StationWindow window = UIManager.Current.FindWindow<StationWindow>(x => x.Location == location);
            if (!window)
            {
                window = UIManager.Current.CreateWindow<StationWindow>(FitWindowStrategy.Tile);
                window.Initialize(location);
            }
            window.ShowOrHighlight();
            return window;
        }
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            ((WindowControlsHelper.AddLocateButton(TitleElement.transform, Locate)).transform).transform.SetAsFirstSibling();
            TitleElement.color = UnityEngine.Color.white;
            // Editing the title writes the new name straight to the location.
            TitleElement.MakeTextEditable(() => Location.Name, delegate (string s)
            {
                Location.Name = s;
            });
            Tooltip.For(TitleElement, S.ClickToRename);
        }
        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Checked every update, so the window closes soon after its station is removed.
            if (Location.IsDead)
            {
                Close();
            }
        }
        protected override void Prepare()
        {
            base.Prepare();
            StationWindowOverviewTab tab = UnityEngine.Object.Instantiate(R.Game.UI.StationWindow.StationWindowOverviewTab);
            // The overview tab gets an empty title when the location is already dead.
            AddTab(Location.IsDead ? string.Empty : (string)S.Overview, tab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
            tab.Initialize(this);
            StationWindowStorageNetworkTab storageTab = StorageNetworkTab.Create<StationWindowStorageNetworkTab>();
            AddTab(S.Logistics, storageTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
            storageTab.Initialize(Location.VehicleStation);
            var statsTab = UnityEngine.Object.Instantiate(R.Game.UI.Stats.SolidStatsView);
            AddTab(S.Stats, statsTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
            // The stats tab is labelled as the dispatcher's, then gets two count rows and two
            // money rows for the station's counters.
            statsTab.Initialize(S.Dispatcher, Location.VehicleStation.Dispatcher);
            statsTab.AddCount(S.VehicleStationStatsVehiclesServiced, Location.VehicleStation.VehiclesServicedCounter);
            statsTab.AddCount(S.VehicleStationStatsItemsProcessed, Location.VehicleStation.ItemsProcessedCounter);
            statsTab.AddMoney(S.MoneyEarned, Location.VehicleStation.MoneyEarnedCounter);
            statsTab.AddMoney(S.RunningCost, Location.VehicleStation.RunningCostsCounter);

            // The selected tab is remembered in the same group as storage network building
            // windows.
            RestoreSelectedTabGroup = LazyManager<RestoreSelectedTabGroupManager>.Current.StorageNetworkBuildingWindows;
        }
        private void Initialize(VehicleStationLocation location)
        {
            Location = location;
            Title = Location.Name;
        }
        private void Locate()
        {
            // The camera move is attempted, and it may not happen.
            GameCameraViewHelper.TryGoTo(Location, 70);
        }
    }
}
