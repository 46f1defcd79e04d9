/*
 * Shows the player's vehicles with one tab per vehicle type, built here for cars and trains.
 * ShowUnique reuses an open window or creates one and runs Initialize. Initialize adds the pages,
 * puts a timespan picker in the header and subscribes to VehicleManager.Changed, and OnClose
 * unsubscribes. The picker callback stores Timespan and then tells both pages. Vehicle changes go
 * only to the page for that vehicle's type, and FilterByRoute switches to the tab for a route's
 * vehicle type before filtering it.
 */
using System.Collections.Generic;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class FleetWindow : TabbedRichWindow
    {
        /// <summary>
        /// AddPage adds the tab and the list entry together, so a page's index here is its tab
        /// index, which FilterByRoute assigns to SelectedTab.
        /// </summary>
        private readonly List<FleetWindowContent.FleetWindowPage> _pages = new List<FleetWindowContent.FleetWindowPage>();

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each vehicle type can have only one page.
        /// </summary>
        private readonly Dictionary<VehicleType, FleetWindowContent.FleetWindowPage> _vehicleTypeToPage =
            new Dictionary<VehicleType, FleetWindowContent.FleetWindowPage>();

        public StatsTimespan Timespan { get; private set; }

        protected override bool UseCompactTabs => true;

        /// <summary>
        /// Initialize runs only for a newly created window, so pages and the Changed subscription
        /// are set up once per window.
        /// </summary>
        public static FleetWindow ShowUnique()
        {
            var frame = UIManager.Current.FindWindow<FleetWindow>();
            if (frame == null)
            {
                frame = UIManager.Current.CreateWindow<FleetWindow>(FitWindowStrategy.Cascade);
                frame.Initialize();
            }

            frame.ShowOrHighlight();
            return frame;
        }

        public void FilterByRoute(VehicleRoute route)
        {
            // The indexer throws KeyNotFoundException when no page exists for the route's vehicle
            // type; only Car and Train pages are created.
            var page = _vehicleTypeToPage[route.VehicleType];
            SelectedTab = _pages.IndexOf(page);
            page.FilterByRoute(route);
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Title = S.Fleet;
            Width = 800f;
            Height = 800f;
        }

        protected internal override void OnClose()
        {
            // Undoes the subscription made in Initialize, so a closed window stops getting vehicle
            // events.
            LazyManager<VehicleManager>.Current.Changed -= VehiclesChanged;
            base.OnClose();
        }

        private FleetWindowContent.FleetWindowPage AddPage(string icon, VehicleType vehicleType, int thumbScale,
            int thumbViewWidthOffset)
        {
            // The page prefab is instantiated first, then its transform becomes the content of a
            // new tab that is deactivated while hidden.
            var fleetWindowPage = Instantiate(R.Game.UI.FleetWindow.FleetWindowPageContent);
            AddTab(FontIcon.Ketizoloto(icon), null, fleetWindowPage.transform, UIColors.Solid.HeroBackground,
                TabContentHideMode.Deactivate);
            fleetWindowPage.Initialize(this, vehicleType, thumbScale, thumbViewWidthOffset);
            _pages.Add(fleetWindowPage);
            _vehicleTypeToPage.Add(vehicleType, fleetWindowPage);
            return fleetWindowPage;
        }

        private void Initialize()
        {
            var fleetWindowPage1 = AddPage(I.Icon1, VehicleType.Car, 14, -80);
            var fleetWindowPage2 = AddPage(I.Icon3, VehicleType.Train, 9, 0);
            // Timespan is set before the pages are notified, so a page that reads Timespan during
            // OnTimespanChanged sees the new value.
            Instantiate(R.Game.UI.FleetWindow.FleetWindowTimespanPicker, HeaderContainer).Initialize(timespan =>
            {
                Timespan = timespan;
                fleetWindowPage1.OnTimespanChanged();
                fleetWindowPage2.OnTimespanChanged();
            }, PickerBehavior.DropdownToLeft);
            LazyManager<VehicleManager>.Current.Changed += VehiclesChanged;
        }

        private void VehiclesChanged(Vehicle vehicle, VehicleManagerChangedEventType eventType)
        {
            // Only Added, Edited and Removed are handled, and any other event type does nothing.
            switch (eventType)
            {
                case VehicleManagerChangedEventType.Added:
                case VehicleManagerChangedEventType.Edited:
                case VehicleManagerChangedEventType.Removed:
                    // Vehicles whose IsReal is false never reach a page.
                    if (!vehicle.IsReal)
                        break;
                    _vehicleTypeToPage[vehicle.Type].OnVehiclesChanged();
                    break;
            }
        }
    }
}
