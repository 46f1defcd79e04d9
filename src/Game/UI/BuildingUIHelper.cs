/*
 * Defines what opens when a building is clicked (RegisterHandlers) or alt-clicked
 * (RegisterAltHandlers), by registering per-type handlers with BuildingUIManager. Each handler
 * returns whether it showed something. Poles, houses, city halls and decorations open their city's
 * window, and only report that they can when they belong to a city. Devices and warehouses that
 * are not yet configured open their setup picker on a normal click instead of their own window,
 * while an alt click always opens the picker. Conveyor connectors and filters open the same item
 * picker on either click.
 */
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Electricity;
using QuateRel.Researches;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;

namespace QuateRel.Game.UI
{
    public static class BuildingUIHelper
    {
        public static void RegisterAltHandlers(BuildingUIManager manager)
        {
            manager.RegisterAltHandler<Device>(delegate(Device x)
            {
                // An alt click opens the recipe picker even for a device that is already
                // configured.
                RecipePickerWindow.ShowUnique(x);
                return true;
            });
            manager.RegisterAltHandler<Warehouse>(delegate(Warehouse x)
            {
                GridPickerHelper.PickStorage(x);
                return true;
            });
            manager.RegisterAltHandler<ConveyorConnector>(ShowConveyorConnectorWindow);
            manager.RegisterAltHandler<ConveyorFilter>(ShowConveyorFilterWindow);
        }

        public static void RegisterHandlers(BuildingUIManager manager)
        {
            // The clicked building is ignored; the window always shows the current company.
            manager.RegisterHandler<Headquarters>(delegate
            {
                CompanyWindow.ShowUnique(Company.Current);
                return true;
            });

            manager.RegisterHandler<RailDepot>(delegate(RailDepot x)
            {
                // Depot and station windows are opened by location rather than by building object.
                DepotWindow.ShowFor(x.Location);
                return true;
            });

            manager.RegisterHandler<RoadDepot>(delegate(RoadDepot x)
            {
                DepotWindow.ShowFor(x.Location);
                return true;
            });

            manager.RegisterHandler<Lab>(delegate(Lab x)
            {
                LabWindow.ShowUnique(x);
                return true;
            });

            manager.RegisterHandler<Mine>(delegate(Mine x)
            {
                MineWindow.ShowUnique(x);
                return true;
            });

            manager.RegisterHandler<VehicleStation>(delegate(VehicleStation x)
            {
                StationWindow.ShowFor(x.Location);
                return true;
            });

            // The second delegate lets CanShowWindow report false for a building without a city,
            // so nothing is offered for it.
            manager.RegisterHandler<Pole>(ShowCityWindow, CanShowCityWindow);
            manager.RegisterHandler<Store>(delegate(Store x)
            {
                StoreWindow.ShowUnique(x.Demand);
                return true;
            });
            manager.RegisterHandler<House>(ShowCityWindow, CanShowCityWindow);
            manager.RegisterHandler<CityHall>(ShowCityWindow, CanShowCityWindow);
            manager.RegisterHandler<Decoration>(ShowCityWindow, CanShowCityWindow);

            manager.RegisterHandler<Device>(delegate(Device x)
            {
                // An unconfigured device gets the recipe picker first; once configured, the normal
                // click opens its device window.
                if (!x.IsConfigured)
                {
                    RecipePickerWindow.ShowUnique(x);
                    return true;
                }

                DeviceWindow.ShowUnique(x);
                return true;
            });
            manager.RegisterHandler<Warehouse>(delegate(Warehouse x)
            {
                if (!x.IsConfigured)
                {
                    GridPickerHelper.PickStorage(x);
                    return true;
                }

                WarehouseWindow.ShowUnique(x);
                return true;
            });

            manager.RegisterHandler<ConveyorConnector>(ShowConveyorConnectorWindow);
            manager.RegisterHandler<ConveyorFilter>(ShowConveyorFilterWindow);
        }

        private static bool CanShowCityWindow(Building building)
        {
            return building.City != null;
        }

        private static bool ShowCityWindow(Building building)
        {
            // City is checked again here because the manager's ShowWindow calls only the show
            // delegate, not the canShow one.
            if (building.City != null)
            {
                GameUIHelper.ShowCityWindow(building.City);
                return true;
            }

            return false;
        }

        private static bool ShowConveyorConnectorWindow(ConveyorConnector conveyorConnector)
        {
            // The passenger item is excluded from the choices. The picked item is written straight
            // into the connector's Filter, and the current Filter is passed as the third argument.
            GridPickerHelper.PickItem(x => x.AssetUri != "base/passenger.item",
                x => { conveyorConnector.Filter = x; }, conveyorConnector.Filter);
            return true;
        }

        private static bool ShowConveyorFilterWindow(ConveyorFilter conveyorFilter)
        {
            GridPickerHelper.PickItem(x => x.AssetUri != "base/passenger.item",
                x => { conveyorFilter.Filter = x; }, conveyorFilter.Filter);
            return true;
        }
    }
}
