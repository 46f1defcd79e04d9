/*
 * Shows a per-vehicle window with schedule, details and stats tabs, and reuses an open window for
 * the same vehicle instead of making a second one. InitializeFrame builds the header view and the
 * three tab views, and Initialize then binds them to a vehicle, so the frame must be built before
 * Initialize runs. The vehicle's Debug flag is set while the window is bound and cleared on close.
 * Each update closes the window once Vehicle reads as null.
 */
using System.Collections;
using UnityEngine.EventSystems;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Represents a vehicle window UI.
    /// </summary>
    public class VehicleWindow : TabbedRichWindow, IVehiclePickerToolTarget, IEventSystemHandler
    {
        private VehicleWindowDetailsTab _detailsTab;
        private VehicleWindowHeaderView _headerView;
        private VehicleWindowScheduleTab _scheduleTab;
        private SolidStatsView _statsView;

        /// <summary>Gets the vehicle.</summary>
        public Vehicle Vehicle { get; private set; }

        /// <summary>Shows the window for the specified vehicle.</summary>
        /// <param name="vehicle">The vehicle.</param>
        public static VehicleWindow ShowFor(Vehicle vehicle)
        {
            // Matches by vehicle, so asking twice for the same vehicle brings the existing window
            // forward rather than tiling a duplicate.
            var window = UIManager.Current.FindWindow<VehicleWindow>(x => x.Vehicle == vehicle);
            if (window == null)
            {
                window = UIManager.Current.CreateWindow<VehicleWindow>(FitWindowStrategy.Tile);
                // Only a freshly created window is bound here; a found window already holds this
                // vehicle.
                window.Initialize(vehicle);
            }

            window.ShowOrHighlight();
            return window;
        }

        /// <summary>Initializes the specified vehicle.</summary>
        /// <param name="vehicle">The vehicle.</param>
        public void Initialize(Vehicle vehicle)
        {
            Vehicle = vehicle;
            Vehicle.Debug = true;

            _headerView.Initialize(this);
            _scheduleTab.Initialize(this);
            _detailsTab.Initialize(this);

            // The stats view's title depends on whether the vehicle is a Train, and each following
            // line adds one counter row read from the vehicle.
            _statsView.Initialize(Vehicle is Train ? S.TrainDriver : S.CarDriver, Vehicle.Driver);
            _statsView.AddCount(S.ItemsTransferred, Vehicle.ItemsTransferredCounter);
            _statsView.AddMoney(S.MoneyEarned, Vehicle.MoneyEarnedCounter);
            _statsView.AddMoney(S.RunningCost, Vehicle.RunningCostsCounter);
            _statsView.AddWorldDistance(S.DistanceTraveled, Vehicle.WorldTraveledDistanceCounter);
        }

        /// <summary>
        /// While Alt is held, no show animation enumerator is supplied.
        /// </summary>
        protected internal override IEnumerator AnimateShow() => InputHelper.Alt ? null : base.AnimateShow();

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            _headerView = Instantiate(R.Game.UI.VehicleWindow.VehicleWindowHeaderView, ToolbarContainer);

            _scheduleTab = Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTab);
            AddTab(S.Schedule, _scheduleTab.transform, UIColors.Solid.ContentBackground, TabContentHideMode.Deactivate);

            _detailsTab = Instantiate(R.Game.UI.VehicleWindow.DetailsTab.VehicleWindowDetailsTab);
            AddTab(S.Details, _detailsTab.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);

            _statsView = Instantiate(R.Game.UI.Stats.SolidStatsView);
            AddTab(S.Stats, _statsView.transform, UIColors.Solid.HeroBackground, TabContentHideMode.Deactivate);
        }

        protected internal override void OnClose()
        {
            base.OnClose();

            // Undoes the Debug flag set in Initialize; the guard covers a window closed before it
            // was ever bound to a vehicle.
            if (Vehicle != null) Vehicle.Debug = false;

            if (_headerView != null) _headerView.OnWindowClose();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // This also closes a window that was never initialized, since Vehicle starts out null.
            if (Vehicle == null) Close();
        }
    }
}
