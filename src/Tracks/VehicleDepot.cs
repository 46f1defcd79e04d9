using System;
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.UI;
using QuateRel.Serialization;

namespace QuateRel.Tracks
{
    /// <summary>
    /// A depot that keeps vehicles off the tracks. Vehicles enter at the end of the despawn
    /// connection, are serviced and sold here, and leave through the spawn connection once they
    /// are enabled and the subclass says the way out is clear. The track pieces inside are child
    /// buildings; the connections are saved as surrogates and found again on restore.
    /// </summary>
    public abstract class VehicleDepot : Building, IDespawnConnectionProvider, IPrimaryIndicatorProvider
    {
        private readonly List<Vehicle> _vehicles = new List<Vehicle>();
        private TrackConnection _despawnConnection;
        private TrackConnectionSurrogate _despawnConnectionSurrogate;
        private TrackConnectionSurrogate _spawnConnectionSurrogate;

        public event Action VehiclesChanged;

        /// <summary>
        /// Where vehicles end their way into the depot; falls back to GetFallbackDespawnConnection
        /// when the recipe names none.
        /// </summary>
        public TrackConnection DespawnConnection
        {
            get => _despawnConnection ?? GetFallbackDespawnConnection();
            set => _despawnConnection = value;
        }

        public VehicleDepotLocation Location { get; private set; }

        WorldIndicator IPrimaryIndicatorProvider.PrimaryIndicator => Location?.Indicator;

        public new VehicleDepotSharedData SharedData
        {
            get => (VehicleDepotSharedData)base.SharedData;
            set => base.SharedData = value;
        }

        public TrackConnection SpawnConnection { get; set; }

        public abstract VehicleType VehicleType { get; }

        /// <summary>
        /// True while any vehicle in the depot is enabled and waiting to leave.
        /// </summary>
        public bool VehiclesPending
        {
            get
            {
                for (var i = 0; i < _vehicles.Count; i++)
                {
                    if (_vehicles[i].PendingReleaseFromDepot)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Takes in a vehicle that was prepared for the depot (disabled, detached, hidden). A
        /// vehicle that came in with its task done carries on with its schedule; a service is
        /// bought first when asked for.
        /// </summary>
        public void AddVehicle(Vehicle vehicle, bool service, bool taskCompleted)
        {
            if (vehicle == null)
            {
                throw new ArgumentNullException(nameof(vehicle));
            }

            if (_vehicles.Contains(vehicle))
            {
                throw new InvalidOperationException("Vehicle is already in the depot.");
            }

            _vehicles.Add(vehicle);
            vehicle.OnAddedToDepot(this);

            if (service)
            {
                vehicle.TryService(this, true);
            }

            if (taskCompleted && !vehicle.Schedule.IsEmpty)
            {
                vehicle.IsEnabled = true;
            }

            VehiclesChanged?.Invoke();
        }

        public bool CanServeVehicle(VehicleConsist consist)
        {
            if (consist == null)
            {
                return false;
            }

            var items = consist.Items;
            for (var i = 0; i < items.Count; i++)
            {
                if (!CanServeVehicleRecipe(items[i].Original))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A recipe of the depot's vehicle type is served when neither side has tags, or when
        /// they share at least one tag.
        /// </summary>
        public bool CanServeVehicleRecipe(VehicleRecipe recipe)
        {
            if (recipe == null || recipe.VehicleType != VehicleType)
            {
                return false;
            }

            if (DebugSettings.IgnoreDepotMatching)
            {
                return true;
            }

            var depotTags = SharedData.Tags;
            var recipeTags = recipe.Tags;
            if (depotTags.Count == 0 && recipeTags.Count == 0)
            {
                return true;
            }

            for (var i = 0; i < recipeTags.Count; i++)
            {
                if (depotTags.Contains(recipeTags[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes a new, empty vehicle of the depot's type. It is not in the depot yet: callers add
        /// it with AddVehicle once it is configured and paid for.
        /// </summary>
        public Vehicle CreateVehicle()
        {
            var vehicle = CreateVehicleInternal();
            vehicle.gameObject.SetActive(false);
            return vehicle;
        }

        public ImmutableList<Vehicle> GetAllVehicles()
        {
            return _vehicles.ToImmutableList();
        }

        public abstract string GetDefaultName();

        /// <summary>
        /// Sells a vehicle standing in the depot for its current value.
        /// </summary>
        public void SellVehicle(Vehicle vehicle)
        {
            if (!_vehicles.Remove(vehicle))
            {
                throw new InvalidOperationException("Vehicle is not in the depot.");
            }

            var price = vehicle.GetPrice(true);
            vehicle.OnReleasedFromDepot();
            vehicle.Company?.AddMoney(price, BudgetItem.Vehicles, true);
            vehicle.Remove();
            VehiclesChanged?.Invoke();
        }

        internal void SetLocation(VehicleDestinationLocation location)
        {
            Location = (VehicleDepotLocation)location;
        }

        protected abstract bool CanReleaseVehicle(Vehicle vehicle);

        protected abstract Vehicle CreateVehicleInternal();

        /// <summary>
        /// Without a recipe despawn connection vehicles come back in along the spawn track, in the
        /// opposite direction.
        /// </summary>
        protected virtual TrackConnection GetFallbackDespawnConnection()
        {
            return SpawnConnection?.InnerConnection;
        }

        protected internal override void OnRestored()
        {
            base.OnRestored();
            if (_spawnConnectionSurrogate != null)
            {
                SpawnConnection = TrackConnectionSurrogate.FindTrackConnection(_spawnConnectionSurrogate, false);
            }

            if (_despawnConnectionSurrogate != null)
            {
                _despawnConnection = TrackConnectionSurrogate.FindTrackConnection(_despawnConnectionSurrogate, false);
            }

            _spawnConnectionSurrogate = null;
            _despawnConnectionSurrogate = null;
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            _spawnConnectionSurrogate = reader.ReadBool() ? reader.ReadTrackConnectionSurrogate() : null;
            _despawnConnectionSurrogate = reader.ReadBool() ? reader.ReadTrackConnectionSurrogate() : null;
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            WriteConnection(writer, SpawnConnection);
            WriteConnection(writer, _despawnConnection);
        }

        /// <summary>
        /// Vehicles still inside a removed depot are sold.
        /// </summary>
        protected override void OnRemoved()
        {
            base.OnRemoved();
            for (var i = _vehicles.Count - 1; i >= 0; i--)
            {
                SellVehicle(_vehicles[i]);
            }
        }

        protected abstract void Spawn(Vehicle vehicle);

        /// <summary>
        /// Releases at most one waiting vehicle per frame, the one that has waited longest.
        /// </summary>
        protected virtual void Update()
        {
            if (!IsBuilt || SpawnConnection == null)
            {
                return;
            }

            for (var i = 0; i < _vehicles.Count; i++)
            {
                var vehicle = _vehicles[i];
                if (vehicle.PendingReleaseFromDepot && CanReleaseVehicle(vehicle))
                {
                    _vehicles.RemoveAt(i);
                    vehicle.OnReleasedFromDepot();
                    Spawn(vehicle);
                    VehiclesChanged?.Invoke();
                    return;
                }
            }
        }

        private static void WriteConnection(StateBinaryWriter writer, TrackConnection connection)
        {
            writer.WriteBool(connection != null);
            if (connection != null)
            {
                writer.WriteTrackConnectionSurrogate(TrackConnectionSurrogate.FromTrackConnection(connection));
            }
        }
    }
}
