/*
 * Holds the Cargo of one Item type that is waiting at a VehicleStation. Cargo arrives in three
 * ways: TrySpawnCargo picks a random destination and route, TryAcceptTransaction unloads it from a
 * vehicle, or another storage moves it in from a mutual warehouse station. Cargo whose target is
 * this station finishes its route instead of being stored. Vehicles load cargo in two steps:
 * CreateTransaction remembers which cargo was chosen and for which vehicle, and CommitTransaction
 * then removes that cargo, so the list must not change between the two calls. Saving goes through
 * surrogates: Read keeps them and OnRestored turns them back into cargo. Subclasses react through
 * the Expired, FinishRoute, SpawnCargoFailed and SpawnedCargo hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.Tracks;

namespace QuateRel
{
    public class VirtualCargoStorage :
        IVirtualStorage,
        IStorage,
        IStateSerializable
    {
        /// <summary>
        /// This and _commitedToVehicle hold the choice made by CreateTransaction until
        /// CommitTransaction uses it.
        /// </summary>
        private int _cargoIndex;
        /// <summary>
        /// Filled by Read, then turned into cargo and set to null by OnRestored.
        /// </summary>
        private List<CargoSurrogate> _cargoSurrogates;
        private Vehicle _commitedToVehicle;
        private readonly List<Cargo> _cargos = new List<Cargo>();
        /// <summary>
        /// World time before which TryMoveToMutualStation does nothing.
        /// </summary>
        private float _nextMoveTime;

        public VirtualCargoStorage(StorageNetworkBuilding building, Item item)
        {
            if (building == null)
            {
                throw new ArgumentNullException(nameof(building));
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            Building = building;
            Item = item;
            // This is a direct cast, so a building that is not a VehicleStation throws
            // InvalidCastException.
            VehicleStation = (VehicleStation)building;
        }

        public event Action<IVirtualStorage, int> CountChanged;

        public StorageNetworkBuilding Building { get; private set; }

        public int Count => _cargos.Count;

        /// <summary>
        /// The base storage never reports full. VirtualPassengerStorage overrides this.
        /// </summary>
        public virtual bool IsFull => false;

        public Item Item { get; }

        public int StorageId { get; private set; }

        public Transform transform => Building.transform;

        public VehicleStation VehicleStation { get; }

        public void AddCargo(Cargo cargo)
        {
            // SpawnTime is restamped on every arrival. It feeds wait time, expiry and the group
            // ages built in GetAvailableItems.
            cargo.SpawnTime = LazyManager<TimeManager>.Current.WorldTime;

            if (cargo.TargetStation == VehicleStation)
            {
                FinishRoute(cargo);
            }
            else
            {
                _cargos.Add(cargo);
            }

            // CountChanged is raised here only when no move happened, because a successful move
            // raises it itself.
            if (!TryMoveToMutualStation())
            {
                CountChangedInvoke();
            }
        }

        public void CommitTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction)
        {
            // Uses the index stored by the matching CreateTransaction, so the list must not have
            // changed since that call.
            var cargo = _cargos[_cargoIndex];

            LazyManager<RoutePathNodeManager>.Current.UpdateCargoWaitTime(
                cargo.Item,
                _commitedToVehicle,
                cargo.SpawnTime);

            // The cargo leaves the list only now; CreateTransaction just returned a Take
            // transaction for it.
            _cargos.RemoveAt(_cargoIndex);

            _commitedToVehicle = null;

            CountChangedInvoke();
        }

        public IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target)
        {
            // Cargo is only offered to vehicle-unit storages at a vehicle station.
            if (Count > 0 && target.Node is VehicleStation)
            {
                switch (target.Storage)
                {
                    case VehicleUnit vehicleUnit:
                        // This runs before the loop below reads each cargo's route.
                        LazyManager<CachedRoutePathfinder>.Current.TryInvalidateStationDirtyRoutes(VehicleStation);

                        // The first cargo in list order that passes every check wins. For example,
                        // if cargo 0 fails and cargo 1 passes, index 1 is stored. The list is in
                        // arrival order.
                        for (int i = 0; i < _cargos.Count; i++)
                        {
                            var cargo = _cargos[i];
                            var nextStation = cargo.Route.GetNextStation(cargo.RouteIndex);

                            if (IsValid(cargo) &&
                                nextStation != null &&
                                CargoHelper.CanTransferTo(vehicleUnit.Vehicle, nextStation, vehicleUnit) &&
                                CargoHelper.IsLastBoardingStation(vehicleUnit.Vehicle, VehicleStation, nextStation))
                            {
                                _cargoIndex = i;
                                _commitedToVehicle = vehicleUnit.Vehicle;

                                return ItemTransaction.Take(cargo);
                            }
                        }

                        break;
                }
            }

            return null;
        }

        public void GetAvailableItems(List<CargoGroup> result)
        {
            if (Count > 0)
            {
                // Cargo is grouped by route, with a count and the earliest spawn time for each.
                // Three cargos on one route spawned at 5, 3 and 8 become one group of (3, 3). The
                // using block hands the pooled dictionary back.
                using (var cargoGroups = PooledListDictionary<CargoRoute, (int Count, float SpawnTime)>.Take())
                {
                    for (int i = 0; i < _cargos.Count; i++)
                    {
                        var cargo = _cargos[i];
                        var route = cargo.Route;
                        var spawnTime = cargo.SpawnTime;

                        cargoGroups[route] = cargoGroups.TryGetValue(cargo.Route, out var cargoGroup)
                            ? (cargoGroup.Count + 1, Mathf.Min(cargoGroup.SpawnTime, spawnTime))
                            : (1, spawnTime);
                    }

                    // One CargoGroup per route is appended to result, which is not cleared first.
                    var keys = cargoGroups.GetKeys();
                    for (int i = 0; i < keys.Count; i++)
                    {
                        var route = keys[i];
                        var group = cargoGroups[route];

                        result.Add(new CargoGroup(Item, route, group.Count, group.SpawnTime));
                    }
                }
            }
        }

        public void InvalidateItems()
        {
            // A Lifetime of 0 or less turns expiry off. Only the first cargo is checked, and it
            // has the earliest stamp because cargo is appended with the current time. At most one
            // cargo expires per call. With Lifetime 30 and WorldTime 100, a first cargo spawned at
            // 65 is 35 old and expires.
            if (Item.Lifetime > 0f && _cargos.Count > 0)
            {
                if (LazyManager<TimeManager>.Current.WorldTime - _cargos[0].SpawnTime > Item.Lifetime)
                {
                    Expired(_cargos[0]);
                    _cargos.RemoveAt(0);

                    CountChangedInvoke();
                }
            }
        }

        public void OnDrawGizmos()
        {
            if (DebugSettings.Cargoes)
            {
                Gizmos.color = this.FromObject();
                foreach (var cargo in _cargos)
                {
                    if (cargo.SourceStation != null && cargo.TargetStation != null)
                    {
                        GizmosUtils.DrawArrow(cargo.SourceStation.transform.position, cargo.TargetStation.transform.position);
                    }
                }
            }
        }

        public void OnRestored()
        {
            if (_cargoSurrogates != null)
            {
                for (int i = 0; i < _cargoSurrogates.Count; i++)
                {
                    // Surrogates are turned into cargo in the order they were written.
                    _cargos.Add(_cargoSurrogates[i].ToCargo());
                }

                _cargoSurrogates = null;
            }
        }

        public void Read(StateBinaryReader reader)
        {
            StorageId = reader.ReadInt();

            var count = reader.ReadInt();
            _cargoSurrogates = new List<CargoSurrogate>();
            for (int i = 0; i < count; i++)
            {
                _cargoSurrogates.Add(reader.ReadCargoSurrogate());
            }
        }

        public void Register()
        {
            // An id of 0 means none has been given yet. Ids restored by Read are kept.
            if (StorageId == 0)
            {
                StorageId = LazyManager<StorageNetworkManager>.Current.GenerateStorageId();
            }

            LazyManager<StorageNetworkManager>.Current.RegisterStorage(this);
        }

        public bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview)
        {
            // Only item transactions coming from a vehicle unit at a station are handled.
            if (transaction is ItemTransaction itemTransaction &&
                source.Node is VehicleStation &&
                source.Storage is VehicleUnit vehicle)
            {
                var cargo = itemTransaction.Cargo;

                if (cargo.Item != Item)
                {
                    return false;
                }

                var route = cargo.Route;

                // prevStation is the route entry before the current index. The next line advances
                // the cargo's own RouteIndex before any checks, so fromStation is the stop after
                // this one.
                var prevStation = route.GetNextStation(cargo.RouteIndex - 1);
                var fromStation = route.GetNextStation(++cargo.RouteIndex);
                var mutualStations = VehicleStation.MutualWarehouseStations;

                // Invalid cargo, or cargo whose route ended somewhere other than its target, is
                // expired. The transaction still returns true, so the vehicle unloads it.
                if (!IsValid(cargo) || (fromStation == null && cargo.TargetStation != VehicleStation))
                {
                    Expired(cargo);

                    return true;
                }

                // A fare is charged only when the cargo arrives from a station outside this
                // station's mutual warehouse set.
                if (prevStation != null && route.PathExist && !mutualStations.Contains(prevStation))
                {
                    if (route.PathDistance > 0f)
                    {
                        // The fare adds ceil(0.625 × straight source-to-target distance ×
                        // PriceMultiplier × this leg's length / PathDistance) to the existing
                        // price. With a straight distance of 100, a multiplier of 1, a leg of 40
                        // and a path of 200, that is ceil(62.5 × 40 / 200) = 13.
                        var lineDistance = Vector3.Distance(cargo.SourceStation.transform.position, cargo.TargetStation.transform.position) * 0.625f;
                        var fromDistance = Vector3.Distance(prevStation.transform.position, VehicleStation.transform.position);

                        transaction.Price += Mathf.CeilToInt(lineDistance * Item.PriceMultiplier * fromDistance / route.PathDistance);
                    }

                    // A preview only prices the transaction; money is credited only on a real
                    // transfer.
                    if (!preview)
                    {
                        Company.Current.AddMoney(transaction.Price, BudgetItem.PassengerTransportation);
                    }
                }

                // If the next stop is a mutual station, the cargo is handed to that station's
                // warehouse storage for the item, and that storage decides the result. A missing
                // storage gives false.
                if (mutualStations.Contains(fromStation))
                {
                    itemTransaction.Cargo = cargo;

                    var storage = fromStation.VirtualWarehouse?.GetStorage(transaction.Item);

                    return storage != null && storage.TryAcceptTransaction(source, target, transaction, preview);
                }

                if (cargo.TargetStation == VehicleStation)
                {
                    FinishRoute(cargo);
                }
                else
                {
                    // Arrival time is restamped for waiting, expiry and grouping.
                    cargo.SpawnTime = LazyManager<TimeManager>.Current.WorldTime;
                    _cargos.Add(cargo);

                    CountChangedInvoke();
                }

                return true;
            }

            return false;
        }

        public virtual bool TrySpawnCargo(Cargo сargo)
        {
            // TrySetRoute picks a random target station and a delayed route. Failing to find one
            // reports EmptyTargetStation.
            if (!TrySetRoute(сargo, out сargo))
            {
                SpawnCargoFailed(SpawnCargoFailCode.EmptyTargetStation);
                return false;
            }

            var targetStation = сargo.TargetStation;
            var sourceStation = сargo.SourceStation;

            if (targetStation == sourceStation)
            {
                SpawnCargoFailed(SpawnCargoFailCode.TargetIsSame);
                return false;
            }

            // The target must not be one of the source's mutual warehouse stations and must be at
            // least 15 units away. A target 12 units away fails.
            if (sourceStation.MutualWarehouseStations.Contains(targetStation) ||
                Vector3.Distance(sourceStation.transform.position, targetStation.transform.position) < 15f)
            {
                SpawnCargoFailed(SpawnCargoFailCode.TargetIsCloseToSource);
                return false;
            }

            // AddCargo may finish the cargo at once or move it on to a mutual station.
            AddCargo(сargo);
            SpawnedCargo(сargo);

            return true;
        }

        public void Write(StateBinaryWriter writer)
        {
            // The layout is StorageId, then a count, then one surrogate per cargo. Read expects
            // the same order.
            writer.WriteInt(StorageId);

            var count = _cargos.Count;
            writer.WriteInt(count);
            for (int i = 0; i < count; i++)
            {
                writer.WriteCargoSurrogate(_cargos[i].ToCargoSurrogate());
            }
        }

        /// <summary>
        /// Empty hook; VirtualPassengerStorage counts expiries here.
        /// </summary>
        protected virtual void Expired(Cargo cargo)
        {
        }

        protected virtual void FinishRoute(Cargo cargo)
        {
        }

        protected void ShowDebugInfo(string text, Color color)
        {
            var message = $"Spawn [{Item.DisplayName}]: {text}";
            // The message is shown as a hint above the building and also written to the log.
            FloatingHint.ShowHint(message, Building.HintPosition, color, new PanelColor(Color.black, 0.4f));
            Debug.Log(message);
        }

        protected virtual void SpawnCargoFailed(SpawnCargoFailCode code)
        {
            if (DebugSettings.CargoGeneration)
            {
                switch (code)
                {
                    case SpawnCargoFailCode.EmptyTargetStation:
                        ShowDebugInfo("no target", Color.red);
                        break;
                    case SpawnCargoFailCode.TargetIsSame:
                        ShowDebugInfo("target = source", Color.yellow);
                        break;
                    case SpawnCargoFailCode.TargetIsCloseToSource:
                        ShowDebugInfo("target is close", Color.yellow);
                        break;
                }
            }
        }

        protected virtual void SpawnedCargo(Cargo cargo)
        {
            if (DebugSettings.CargoGeneration)
            {
                ShowDebugInfo("+1", Color.green);
            }
        }

        private void CountChangedInvoke()
        {
            CountChanged?.Invoke(this, _cargos.Count);
        }

        private VehicleStation GetConnectedVehicleStation(StorageNetworkBuilding building)
        {
            // Starting at a random offset and wrapping visits each node once. With 4 nodes and
            // offset 2, the order is 2, 3, 0, 1. The first VehicleStation that supports routed
            // items is returned, and an empty list returns null.
            var nodes = LazyManager<StorageNetworkManager>.Current.GetTargetNodes(building);
            var offset = UnityEngine.Random.Range(0, nodes.Count);

            for (var i = 0; i < nodes.Count; i++)
            {
                if (nodes[(i + offset) % nodes.Count].Building is VehicleStation vehicleStation &&
                    vehicleStation.IsSupportedRoutedItems)
                {
                    return vehicleStation;
                }
            }

            return null;
        }

        private House GetRandomGlobalHouse(Cities.City exceptCity)
        {
            var regions = Manager<RegionManager>.Current.Regions;
            // Regions and cities are rotated the same way. Only unlocked regions and cities other
            // than exceptCity are tried, and the first city that has a house wins.
            var offset = UnityEngine.Random.Range(0, regions.Count);
            for (var i = 0; i < regions.Count; i++)
            {
                var region = regions[(i + offset) % regions.Count];
                if (region.State == RegionState.Unlocked)
                {
                    var cities = region.Cities;
                    var offset2 = UnityEngine.Random.Range(0, cities.Count);
                    for (var j = 0; j < cities.Count; j++)
                    {
                        var city = cities[(j + offset2) % cities.Count];
                        if (city != exceptCity)
                        {
                            var house = GetRandomLocalHouse(city);
                            if (house != null)
                            {
                                return house;
                            }
                        }
                    }
                }
            }

            return null;
        }

        private House GetRandomLocalHouse(Cities.City fromCity)
        {
            var buildings = fromCity.GetBuildings();
            // Returns the first House found from a random start, or null if there is none.
            var offset = UnityEngine.Random.Range(0, buildings.Count);
            for (int i = 0; i < buildings.Count; i++)
            {
                if (buildings[(i + offset) % buildings.Count] is House house)
                {
                    return house;
                }
            }

            return null;
        }

        private bool IsValid(Cargo cargo)
        {
            // Both stations must exist and be built.
            return cargo.SourceStation != null &&
                   cargo.TargetStation != null &&
                   cargo.SourceStation.IsBuilt &&
                   cargo.TargetStation.IsBuilt;
        }

        private bool TryGetRandomStation(Cities.City city, out VehicleStation station)
        {
            // Half the time a house in the station's own city is tried first. The search then
            // falls back to a house in any other unlocked city.
            if (UnityEngine.Random.value < 0.5f && TryGetStationFromHouse(GetRandomLocalHouse(city), out station))
            {
                return true;
            }

            if (TryGetStationFromHouse(GetRandomGlobalHouse(city), out station))
            {
                return true;
            }

            station = null;

            return false;
        }

        private bool TryMoveToMutualStation()
        {
            // Runs at most once every 10 to 20 seconds of world time. The timer is reset even when
            // nothing moves.
            if (_nextMoveTime > LazyManager<TimeManager>.Current.WorldTime)
            {
                return false;
            }

            _nextMoveTime = LazyManager<TimeManager>.Current.WorldTime + UnityEngine.Random.Range(10f, 20f);

            var mutualStations = VehicleStation.MutualWarehouseStations;

            // Scanning from the end lets RemoveAt skip no cargo, and at most one cargo moves per
            // call.
            for (int i = _cargos.Count - 1; i >= 0; i--)
            {
                var cargo = _cargos[i];
                var nextStation = cargo.NextStation;
                if (nextStation != null && mutualStations.Contains(nextStation))
                {
                    var target = nextStation.VirtualWarehouse?.GetStorage(cargo.Item);
                    if (target != null)
                    {
                        // RouteIndex is advanced before the hand-over, because the receiving
                        // station is the cargo's next stop.
                        cargo.RouteIndex++;
                        target.AddCargo(cargo);
                        _cargos.RemoveAt(i);
                        CountChangedInvoke();

                        return true;
                    }
                }
            }

            return false;
        }

        private bool TrySetRoute(Cargo cargoIn, out Cargo cargoOut)
        {
            cargoOut = cargoIn;
            VehicleStation targetStation;

            if (TryGetRandomStation(VehicleStation.ClosestCity, out targetStation))
            {
                // A found target gets a fresh route starting at RouteIndex 1. With no target, the
                // cargo is left unchanged and false is returned.
                cargoOut.RouteIndex = 1;
                cargoOut.Route = LazyManager<CachedRoutePathfinder>.Current.GetDelayedRoute(Item, VehicleStation, targetStation);
            }

            return VehicleStation != null && targetStation != null;
        }

        private bool TryGetStationFromHouse(House house, out VehicleStation station)
        {
            if (house != null)
            {
                // The station comes from the vehicle stations linked to the house in the storage
                // network.
                station = GetConnectedVehicleStation(house);

                if (station != null)
                {
                    return true;
                }
            }

            station = null;

            return false;
        }
    }
}
