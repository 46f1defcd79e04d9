/*
 * Owns every route: it creates them with an id and color, looks them up, suggests names, removes
 * empty ones and saves them. Creation and removal raise RouteCreated and RouteRemoved here, while
 * RouteSet and RouteChanged are raised only through the internal Raise methods. Routes are written
 * in two blocks, cars first and then trains, and read back in the same order. Each route takes the
 * vehicle type of the block it is read from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Storages;

namespace QuateRel.Tracks.Tasks
{
    public class VehicleRouteManager : LazyManager<VehicleRouteManager>, IStateSerializable
    {
        public event Action<VehicleRoute> RouteCreated;
        public event Action<VehicleRoute> RouteRemoved;
        public event Action<Vehicle, VehicleRoute> RouteSet;
        public event Action<Vehicle, VehicleRoute> RouteChanged;

        private readonly List<VehicleRoute> _routes = new List<VehicleRoute>();
        public ImmutableList<VehicleRoute> Routes { get; private set; }

        public VehicleRoute Create(string name, Vehicle vehicle)
        {
            // The color is derived from the id, so routes with the same id get the same color.
            int id = GetNextId();
            var result = new VehicleRoute(id, GetNextColor(id), name, vehicle);
            _routes.Add(result);
            RouteCreated?.Invoke(result);
            return result;
        }

        public VehicleRoute FindById(int id)
        {
            foreach (VehicleRoute route in _routes)
            {
                if (route.Id == id)
                {
                    return route;
                }
            }

            // An unknown id throws rather than returning null.
            throw new ArgumentException($"Route with id = {id} not found");
        }

        public string GetSuggestedName(Vehicle vehicle)
        {
            // Returns the display name of the first item found in any unit's storage, or null if
            // none hold one.
            string What(Vehicle v)
            {
                var units = v.Units;
                for (int i = 0; i < units.Count; i++)
                {
                    if (units[i].Storage?.Item.DisplayName is {} name)
                    {
                        return name;
                    }
                }

                return null;
            }

            // When the vehicle is empty, finds what it would load. For each load task at a
            // station, it tries enabled source nodes and their storages against the target units,
            // and returns the item of the first transaction the unit accepts in preview mode.
            string What2(Vehicle v)
            {
                var tasks = v.Schedule.GetTasks();
                for (int i = 0; i < tasks.Count; i++)
                {
                    if (tasks[i] is VehicleStationTask vehicleStationTask)
                    {
                        var subTasks = vehicleStationTask.GetSubTasks();
                        for (int j = 0; j < subTasks.Count; j++)
                        {
                            if (subTasks[j] is LoadTask loadTask)
                            {
                                // Load tasks whose destination has no vehicle station are skipped.
                                if (loadTask.ParentTask.Destination.Location.VehicleStation is {} place)
                                {
                                    var units = loadTask.GetTargetUnits();
                                    var sourceNodes = LazyManager<StorageNetworkManager>.Current
                                        .GetSourceNodes(place);
                                    for (int k = 0; k < sourceNodes.Count; k++)
                                    {
                                        IStorageNetworkNode node = sourceNodes[k];
                                        if (LazyManager<StorageNetworkManager>.Current
                                            .GetIsEnabled(node, place))
                                        {
                                            // The pooled list is disposed at the end of each
                                            // node's block.
                                            using (var storages = PooledList<IStorage>.Take())
                                            {
                                                node.GetStorages(storages);
                                                for (int l = 0; l < storages.Count; l++)
                                                {
                                                    IStorage storage = storages[l];
                                                    var source = new NodeStoragePair(node, storage);
                                                    for (int m = 0; m < units.Count; m++)
                                                    {
                                                        var unit = units[m];
                                                        var target = new NodeStoragePair(place, unit);
                                                        if (storage.CreateTransaction(source, target) is
                                                            {} transaction &&
                                                            StorageHelper.TryAcceptTransaction(unit,
                                                                source,
                                                                target,
                                                                transaction,
                                                                true))
                                                        {
                                                            return transaction.Item.DisplayName;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return null;
            }

            // Returns the location name of the first unload task in schedule order, or null.
            string Where(Vehicle v)
            {
                var tasks = v.Schedule.GetTasks();
                for (int i = 0; i < tasks.Count; i++)
                {
                    if (tasks[i] is VehicleStationTask vehicleStationTask)
                    {
                        var subTasks = vehicleStationTask.GetSubTasks();
                        for (int j = 0; j < subTasks.Count; j++)
                        {
                            if (subTasks[j] is UnloadTask transferTask)
                            {
                                return transferTask.ParentTask.Destination.Location.Name;
                            }
                        }
                    }
                }

                return null;
            }
            
            // A descriptive name needs both an item and an unload location. Otherwise the fallback
            // uses the next id, e.g. "Route 3" when routes 1 and 2 exist.
            string what = What(vehicle) ?? What2(vehicle);
            if (what is not null)
            {
                if (Where(vehicle) is { } location)
                {
                    return string.Format(S.RouteSuggestedNameFormat, what, location);
                }
            }

            return string.Format(S.RouteN, GetNextId());
        }

        public void Read(StateBinaryReader reader)
        {
            Read(reader, VehicleType.Car);
            Read(reader, VehicleType.Train);
        }

        public void Remove(VehicleRoute route)
        {
            // Only routes without vehicles can be removed.
            if (route.Vehicles.Count > 0)
            {
                throw new InvalidOperationException("Can't remove a route with vehicles assigned to it.");
            }

            // OnRemove runs first so a dead route releases its stashed tasks and its dead-route
            // registration.
            route.OnRemove();
            _routes.Remove(route);
            RouteRemoved?.Invoke(route);
        }

        public void Write(StateBinaryWriter writer)
        {
            Write(writer, VehicleType.Car);
            Write(writer, VehicleType.Train);
        }

        internal void RaiseRouteChangedEvent(Vehicle vehicle, VehicleRoute route)
        {
            RouteChanged?.Invoke(vehicle, route);
        }

        internal void RaiseRouteSetEvent(Vehicle vehicle, VehicleRoute route)
        {
            RouteSet?.Invoke(vehicle, route);
        }

        protected override void OnInitialize()
        {
            Routes = new ImmutableList<VehicleRoute>(_routes);
        }

        Color GetNextColor(int id)
        {
            // The hue steps by 0.29 per id and wraps, e.g. id 1 gives 0.29 and id 4 gives 1.16,
            // which wraps to 0.16. Saturation and value stay fixed.
            return new HSV(id * 0.29f % 1, 0.66f, 0.7f).ToColor();
        }

        int GetNextId()
        {
            // One more than the highest id, e.g. ids 1 and 4 give 5. Removing the highest-id route
            // lets its id be handed out again.
            return _routes.Count == 0 ? 1 : _routes.Max(x => x.Id + 1);
        }

        void Read(
            StateBinaryReader reader,
            VehicleType vehicleType)
        {
            int count = reader.ReadInt();
            // Routes are appended to the existing list, which is not cleared first.
            for (int i = 0; i < count; i++)
            {
                _routes.Add(new VehicleRoute(reader, vehicleType));
            }
        }

        void Write(
            StateBinaryWriter writer,
            VehicleType vehicleType)
        {
            // Only routes of the given type are counted and written, so the count matches what
            // Read loops over.
            var filteredRoutes = _routes.Where(x => x.VehicleType == vehicleType).ToList();
            writer.WriteInt(filteredRoutes.Count);
            foreach (var route in filteredRoutes)
            {
                route.Write(writer);
            }
        }
    }
}
