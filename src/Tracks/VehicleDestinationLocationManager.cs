/*
 * Registry of all vehicle destination locations, indexed by id, which also decides when a location
 * may be dropped. A location is removed only if it is dead, or its building is being removed, and
 * no vehicle is registered as serviced there and no registered dead route has a task pointing at
 * it. Unregistering a serviced vehicle or a dead route retries removal. Saves hold a count, then a
 * type byte and each location's own fields. Read rebuilds through AddLocation, which hooks
 * building removal and creates the indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Tracks
{
    public class VehicleDestinationLocationManager : LazyManager<VehicleDestinationLocationManager>, IStateSerializable
    {
        /// <summary>
        /// Registered dead routes; their tasks keep their destination locations from being removed.
        /// </summary>
        private readonly UniqueList<VehicleRoute> _deadRoutes = new UniqueList<VehicleRoute>();
        private readonly Dictionary<int, VehicleDestinationLocation> _idToLocation = new Dictionary<int, VehicleDestinationLocation>();
        private readonly UniqueList<VehicleDestinationLocation> _locations = new UniqueList<VehicleDestinationLocation>();
        /// <summary>
        /// Vehicles serviced at each location; OnInitialize supplies the factory that creates each
        /// list.
        /// </summary>
        private readonly LazyDictionary<VehicleDestinationLocation, UniqueList<Vehicle>> _vehicles = new LazyDictionary<VehicleDestinationLocation, UniqueList<Vehicle>>();

        public event Action<VehicleDestinationLocation> DestinationBuildingChanged;
        public event Action<VehicleDestinationLocation> LocationRemoving;
        public event Action<VehicleDestinationLocation> ServicedVehiclesChanged;

        public VehicleDepotLocation CreateLocation([NotNull] VehicleDepot vehicleDepot, [NotNull] string name)
        {
            if (vehicleDepot == null)
            {
                throw new ArgumentNullException(nameof(vehicleDepot));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // GetNextId returns one above the current highest id. The constructor attaches the
            // depot before AddLocation registers the location.
            var location = new VehicleDepotLocation(GetNextId(), name, vehicleDepot, vehicleDepot.VehicleType);
            AddLocation(location);
            return location;
        }

        public VehicleStationLocation CreateLocation([NotNull] VehicleStation vehicleStation, [NotNull] string name)
        {
            if (vehicleStation == null)
            {
                throw new ArgumentNullException(nameof(vehicleStation));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            var location = new VehicleStationLocation(GetNextId(), name, vehicleStation, vehicleStation.VehicleType);
            AddLocation(location);
            return location;
        }

        /// <summary>
        /// Scans in list order and returns the first dead location of type T with the same vehicle
        /// type whose cached ground rectangle overlaps the building's, or null if there is none.
        /// For example, a location at x=10, z=20 with size 4×8 covers x 10–14 and z 20–28, so a
        /// building starting at (12,25) overlaps it. Rectangles that only touch at an edge do not
        /// overlap.
        /// </summary>
        public T FindOverlappingDeadLocation<T>(Building building, VehicleType vehicleType) where T : VehicleDestinationLocation
        {
            for (var i = 0; i < _locations.Count; i++)
            {
                if (_locations[i] is T location && location.IsDead && location.VehicleType == vehicleType)
                {
                    var locationRect = new Rect(location.Position.ToXz(), location.Size.ToXz());
                    var buildingRect = new Rect(building.Position.ToXz(), building.Size.ToXz());
                    if (locationRect.Overlaps(buildingRect))
                    {
                        return location;
                    }
                }
            }

            return default;
        }

        public VehicleDestinationLocation Get(int id)
        {
            // An unknown or already removed id throws KeyNotFoundException.
            return _idToLocation[id];
        }

        public ImmutableList<VehicleDestinationLocation> GetAll()
        {
            return _locations.ToImmutableList();
        }

        public string GetNextName(VehicleDepot vehicleDepot)
        {
            // Only depots of the same vehicle type count as taken names; GetNextAvailableName
            // derives a free name from the depot's default.
            var locations = _locations.ToList().OfType<VehicleDepotLocation>().Where(x => x.VehicleType == vehicleDepot.VehicleType);
            var names = locations.Select(x => x.Name).ToHashSet();
            return Helper.GetNextAvailableName(names, vehicleDepot.GetDefaultName());
        }

        /// <summary>
        /// Candidates are tried in order: the nearest city plus a direction suffix, then the city
        /// plus each configured station suffix, then a free variant of the bare city name. Only
        /// stations of the same vehicle type count as taken. Setting useSimpleNames jumps straight
        /// to the last step.
        /// </summary>
        public string GetNextName(VehicleStation vehicleStation, bool useSimpleNames = false)
        {
            var locations = _locations.ToList().OfType<VehicleStationLocation>().Where(x => x.VehicleType == vehicleStation.VehicleType);
            var names = locations.Select(x => x.Name).ToHashSet();
            var terminalPosition = vehicleStation.transform.position;
            var city = Manager<RegionManager>.Current.GetClosestCity(terminalPosition.ToXz());
            if (!useSimpleNames)
            {
                var direction = GetWorldDirection(terminalPosition, city);
                var directionSuffix = $"{city.Name} {direction}";
                if (!names.Contains(directionSuffix))
                {
                    return directionSuffix;
                }

                var suffixes = LazyManager<NamesProvider>.Current.GetStationSuffixes().ToList();
                for (var i = 0; i < suffixes.Count; i++)
                {
                    var suffix = suffixes[i];
                    directionSuffix = $"{city.Name} {suffix}";
                    if (!names.Contains(directionSuffix))
                    {
                        return directionSuffix;
                    }
                }
            }

            return Helper.GetNextAvailableName(names, city.Name);
        }

        public ImmutableList<Vehicle> GetServicedVehicles(VehicleDestinationLocation location)
        {
            // Looking up a location that has never been registered goes through the lazy
            // dictionary's factory.
            return _vehicles[location].ToImmutableList();
        }

        public void Read(StateBinaryReader reader)
        {
            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                // Saves before schema 2 held only stations and no type byte, so every entry is
                // read as a station. Newer saves put the byte from Write before each entry.
                var surrogate = SchemaVersion<VehicleStationLocationManager>.OlderThan(2) ? (int)LocationTypeSurrogate.VehicleStation : reader.ReadByte();
                switch ((LocationTypeSurrogate)surrogate)
                {
                    case LocationTypeSurrogate.VehicleStation:
                        AddLocation(new VehicleStationLocation(reader));
                        break;
                    case LocationTypeSurrogate.VehicleDepot:
                        AddLocation(new VehicleDepotLocation(reader));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Old saves may hold dead, unused locations. These are pruned in OnItemReadCompleted
            // once the track units have been read.
            if (SchemaVersion<VehicleStationLocationManager>.OlderThan(1))
            {
                SaveSerializer.Current.ItemReadCompleted += OnItemReadCompleted;
            }
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_locations.Count);

            var destinationLocations = _locations.ToList();
            for (var i = 0; i < destinationLocations.Count; i++)
            {
                var location = destinationLocations[i];
                // The byte is a LocationTypeSurrogate value, which Read maps back to the matching
                // constructor.
                writer.WriteByte((byte)GetLocationType(location));
                location.Write(writer);
            }
        }

        internal void OnDestinationBuildingSet(VehicleDestinationLocation location)
        {
            DestinationBuildingChanged?.Invoke(location);
        }

        internal void RegisterDeadRoute(VehicleRoute route)
        {
            if (!route.IsDead)
            {
                throw new InvalidOperationException("Route is not dead.");
            }

            // Registering the same route twice throws.
            if (!_deadRoutes.Add(route))
            {
                throw new InvalidOperationException("Can't register dead route.");
            }
        }

        internal void RegisterVehicleServiced(VehicleDestinationLocation location, Vehicle vehicle)
        {
            if (_vehicles[location].Add(vehicle))
            {
                ServicedVehiclesChanged?.Invoke(location);
            }
        }

        internal void Resurrect([NotNull] VehicleDestinationLocation location, [NotNull] Building building)
        {
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }

            if (building == null)
            {
                throw new ArgumentNullException(nameof(building));
            }

            location.Resurrect(building);
            // Removing the new building also removes the location. Passing true lets removal go
            // ahead even though the location is not dead.
            building.Removing += _ => TryRemoveLocation(location, true);
        }

        internal void UnregisterDeadRoute(VehicleRoute route)
        {
            if (!route.IsDead)
            {
                throw new InvalidOperationException("Route is not dead.");
            }

            if (!_deadRoutes.QuickRemove(route))
            {
                throw new InvalidOperationException("Can't unregister this dead route.");
            }

            // With the route gone, its task destinations are no longer held by it, so each is
            // retried. TryRemoveLocation still keeps any location that is live or used elsewhere.
            route.TryGetDeadTasks(out var tasks);
            for (var i = 0; i < tasks.Count; i++)
            {
                TryRemoveLocation(tasks[i].Destination.Location);
            }
        }

        internal void UnregisterVehicleServiced(VehicleDestinationLocation location, Vehicle vehicle)
        {
            // Removing a vehicle that was never registered throws. Otherwise listeners are
            // notified and a dead location that is now unused is dropped.
            if (!_vehicles[location].QuickRemove(vehicle))
            {
                throw new InvalidOperationException("This vehicle was not added or is already removed.");
            }

            ServicedVehiclesChanged?.Invoke(location);

            TryRemoveLocation(location);
        }

        protected override void OnInitialize()
        {
            _vehicles.ValueFactory = _ => new UniqueList<Vehicle>();
        }

        private static string GetWorldDirection(Vector3 terminalPosition, City city)
        {
            // Flattened direction from the city centre to the station, rounded per axis. For
            // example, (0.8,0,0.6) becomes (1,0,1), so each component is -1, 0 or 1 when the
            // suffix is looked up.
            var direction = (terminalPosition - city.Position).WithY(0).normalized;
            var xz = Xyz.Round(direction).ToXz();
            return LazyManager<NamesProvider>.Current.GetStationDirectionSuffix(xz);
        }

        private void AddLocation(VehicleDestinationLocation location)
        {
            // A duplicate throws before the id map is touched; Dictionary.Add also throws if the
            // id is already in use.
            if (!_locations.Add(location))
            {
                throw new InvalidOperationException("Can't register vehicle destination location, because it's already registered.");
            }

            _idToLocation.Add(location.Id, location);
            // A dead location has no building to watch, so it leaves only through the
            // serviced-vehicle, dead-route or old-save paths.
            if (!location.IsDead)
            {
                location.Building.Removing += _ => TryRemoveLocation(location, true);
            }
            location.Indicator = VehicleDestinationLocationIndicator.For(location);
        }

        private bool AnyDeadRouteHasLocation(VehicleDestinationLocation location)
        {
            for (var i = 0; i < _deadRoutes.Count; i++)
            {
                _deadRoutes[i].TryGetDeadTasks(out var tasks);
                for (var j = 0; j < tasks.Count; j++)
                {
                    if (tasks[j].Destination.Location == location)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private LocationTypeSurrogate GetLocationType(VehicleDestinationLocation location)
        {
            switch (location)
            {
                case VehicleStationLocation _:
                    return LocationTypeSurrogate.VehicleStation;
                case VehicleDepotLocation _:
                    return LocationTypeSurrogate.VehicleDepot;
                default:
                    throw new ArgumentOutOfRangeException(nameof(location));
            }
        }

        /// <summary>
        /// One above the highest id, or 1 when there are none: ids 3, 7 and 5 give 8. Removing the
        /// location with the highest id lets that id be handed out again.
        /// </summary>
        private int GetNextId()
        {
            var id = 0;
            for (var i = 0; i < _locations.Count; i++)
            {
                id = Mathf.Max(id, _locations[i].Id);
            }

            return ++id;
        }

        private bool LocationCanBeRemoved(VehicleDestinationLocation location)
        {
            // Both conditions must hold: no serviced vehicle is registered, and no registered dead
            // route has a task targeting this location.
            return _vehicles[location].Count == 0 && !AnyDeadRouteHasLocation(location);
        }

        private void OnItemReadCompleted(string name)
        {
            if (name == nameof(TrackUnitManager))
            {
                // Iterates from the end so that removing the current entry does not disturb
                // entries still to be checked.
                for (var i = _locations.Count - 1; i >= 0; i--)
                {
                    var location = _locations[i];
                    // This pruning checks only the serviced vehicles, not dead routes.
                    if (location.IsDead && _vehicles[location].Count == 0)
                    {
                        RemoveLocation(location);
                    }
                }
            }
        }

        private void RemoveLocation(VehicleDestinationLocation location)
        {
            _locations.QuickRemove(location);
            _idToLocation.Remove(location.Id);
            // Clears the location from all three collections, then removes its indicator and drops
            // the reference.
            _vehicles.Remove(location);
            if (location.Indicator != null)
            {
                location.Indicator.Remove();
                location.Indicator = null;
            }
        }

        private void TryRemoveLocation(VehicleDestinationLocation location, bool bypassDeadCheck = false)
        {
            if (!bypassDeadCheck && !location.IsDead)
            {
                return;
            }

            if (LocationCanBeRemoved(location))
            {
                // Listeners are notified while the location is still registered and can still be
                // looked up.
                LocationRemoving?.Invoke(location);
                RemoveLocation(location);
            }
        }

        private enum LocationTypeSurrogate
        {
            /// <summary>
            /// These numbers are stored in saves and must stay fixed. The value 0 is unused, and
            /// Read throws on it.
            /// </summary>
            VehicleStation = 1,
            VehicleDepot
        }
    }
}
