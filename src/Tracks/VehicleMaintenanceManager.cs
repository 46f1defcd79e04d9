/*
 * Plans depot visits for vehicles and carries them out. Each second of unpaused time, OnUpdate
 * first drops planned visits whose vehicle no longer heads to a depot or has idled too long. It
 * then walks all vehicles: those in a depot go through TryDoMaintenance, and idle ones may be sent
 * off by TrySendToDepot. A planned visit records its kind (service or replacement) and the money
 * set aside for it, so later planning counts earlier reservations against the company balance.
 * Planned visits and the shared excessive-wear deadline are saved and restored through Read/Write.
 * Nothing runs until Start has been called.
 */
namespace QuateRel.Tracks
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using UnityEngine;
    using QuateRel;
    using QuateRel.Diagnostics;
    using QuateRel.Game.UI;
    using QuateRel.Notifications;
    using QuateRel.Serialization;
    using QuateRel.Tracks.Tasks;
    using QuateRel.UI;

    [SchemaVersion(5)]
    public class VehicleMaintenanceManager : Manager<VehicleMaintenanceManager>, IStateSerializable
    {
        /// <summary>
        /// Per-vehicle-id cooldown on the "can't find depot" warning, timed on unscaled, unpaused
        /// session time.
        /// </summary>
        private readonly CooldownCollection<int> _cantFindDepotNotificationCooldowns =
            new CooldownCollection<int>(300f, () => TimeManager.Current.UnscaledUnpausedSessionTime);

        /// <summary>
        /// Failed depot searches per vehicle id since the last warning or success;
        /// TryPushCantFindDepotNotification compares it with the schedule's task count.
        /// </summary>
        private readonly Dictionary<int, int> _cantFindDepotNotificationVehicleIdToCount = new Dictionary<int, int>();
        private readonly Logger<VehicleMaintenanceManager> _logger = new Logger<VehicleMaintenanceManager>();
        private readonly CooldownCollection<int> _notEnoughMoneyNotificationCooldowns =
            new CooldownCollection<int>(300f, () => TimeManager.Current.UnscaledUnpausedSessionTime);

        /// <summary>
        /// Vehicles currently sent to a depot, with the kind of visit and the money reserved for
        /// it; entries are added by TrySendToDepot and taken out on arrival, cancellation or
        /// vehicle removal.
        /// </summary>
        private readonly MaintenanceInfoCollection _plannedMaintenances = new MaintenanceInfoCollection();

        /// <summary>
        /// Reused buffer for UpdatePlannedMaintenances, so entries are removed only after the live
        /// dictionary has been enumerated.
        /// </summary>
        private readonly List<Vehicle> _tempVehiclesToRemove = new List<Vehicle>();
        private readonly CooldownCollection<int> _trySendToDepotCooldowns =
            new CooldownCollection<int>(30f, () => TimeManager.Current.UnscaledUnpausedSessionTime);

        /// <summary>
        /// Destination location id (-1 for none) seen at each vehicle's last send attempt; a change
        /// clears that vehicle's send cooldown.
        /// </summary>
        private readonly Dictionary<int, int> _trySendToDepotVehicleIdToDestinationId = new Dictionary<int, int>();
        private readonly Stopwatch _updateStopwatch = new Stopwatch();
        /// <summary>
        /// World-time deadline shared by every vehicle: one excessive-wear warning per window for
        /// the whole fleet, kept across save and load.
        /// </summary>
        private float _excessiveWearNotificationCooldown;
        /// <summary>
        /// Set only around VehicleReplacementManager.Replace, so removal events raised during a
        /// replacement leave _plannedMaintenances alone.
        /// </summary>
        private bool _ignoreVehicleRemovedEvent;
        private bool _started;
        /// <summary>
        /// Loop index at which the next UpdateAllVehicles pass starts, spreading depot searches
        /// across vehicles.
        /// </summary>
        private int _vehicleOffset;

        #region Nested types

        public enum MaintenanceType
        {
            Service,
            Replacement,
        }

        public readonly struct MaintenanceInfo
        {
            public MaintenanceInfo(MaintenanceType type, double reservedMoney)
            {
                this.Type = type;
                this.ReservedMoney = reservedMoney;
            }

            public double ReservedMoney { get; }

            public MaintenanceType Type { get; }
        }

        /// <summary>
        /// Keyed by vehicle, with lazily cached totals: any Add or Remove marks the cache dirty,
        /// and ReservedMoney or GetReplaceCount recompute it on their next read. Add throws on a
        /// duplicate vehicle, as Dictionary.Add does, so callers check ContainsKey first.
        /// </summary>
        public class MaintenanceInfoCollection
        {
            private readonly Dictionary<Vehicle, MaintenanceInfo> _items = new Dictionary<Vehicle, MaintenanceInfo>();
            private readonly Dictionary<VehicleType, int> _replaceCount = new Dictionary<VehicleType, int>();
            private bool _dirty;
            private double _reservedMoney;

            public int Count => _items.Count;
            /// <summary>
            /// Live view of the dictionary; adding or removing while it is enumerated throws, which
            /// is why UpdatePlannedMaintenances buffers removals.
            /// </summary>
            public IReadOnlyDictionary<Vehicle, MaintenanceInfo> Items => _items;

            public double ReservedMoney
            {
                get
                {
                    Invalidate();
                    return _reservedMoney;
                }
            }

            public void Add(Vehicle key, MaintenanceInfo value)
            {
                _items.Add(key, value);
                _dirty = true;
            }

            public bool ContainsKey(Vehicle key)
            {
                return _items.ContainsKey(key);
            }

            public int GetReplaceCount(VehicleType vehicleType)
            {
                Invalidate();
                _replaceCount.TryGetValue(vehicleType, out var result);
                return result;
            }

            /// <summary>
            /// Removing a missing vehicle does nothing to the items but still marks the totals for
            /// recomputation.
            /// </summary>
            public void Remove(Vehicle key)
            {
                _items.Remove(key);
                _dirty = true;
            }

            public List<KeyValuePair<Vehicle, MaintenanceInfo>> ToList()
            {
                return _items.ToList();
            }

            public bool TryGetValue(Vehicle key, out MaintenanceInfo value)
            {
                return _items.TryGetValue(key, out value);
            }

            /// <summary>
            /// Rebuilds both totals from scratch. Example: a Service entry reserving 100 and a car
            /// Replacement reserving 250 give ReservedMoney 350 and a car replace count of 1.
            /// </summary>
            private void Invalidate()
            {
                if (!_dirty)
                {
                    return;
                }

                _dirty = false;
                _reservedMoney = 0;
                _replaceCount.Clear();

                foreach (var (vehicle, maintenanceInfo) in _items)
                {
                    _reservedMoney += maintenanceInfo.ReservedMoney;

                    if (maintenanceInfo.Type == MaintenanceType.Replacement)
                    {
                        _replaceCount.AddValue(vehicle.Type, 1);
                    }
                }
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Reads the layout of the save's schema version. Before 1 there is no data. Version 1
        /// holds one nullable vehicle id, and version 2 an id array; both load as Replacement
        /// entries reserving 0. From 3 on, each entry holds id, type and money. Version 3 then has
        /// one float that is discarded, version 4 a discarded float plus the cooldown, and version
        /// 5 only the cooldown.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            if (SchemaVersion<VehicleMaintenanceManager>.OlderThan(1))
            {
                return;
            }

            if (SchemaVersion<VehicleMaintenanceManager>.OlderThan(2))
            {
                if (reader.ReadNullableInt() is int vehicleId)
                {
                    var vehicle = VehicleManager.Current.FindById(vehicleId);
                    _plannedMaintenances.Add(vehicle, new MaintenanceInfo(MaintenanceType.Replacement, 0));
                }

                return;
            }

            if (SchemaVersion<VehicleMaintenanceManager>.OlderThan(3))
            {
                reader.ReadArray(
                    r =>
                    {
                        var vehicle = VehicleManager.Current.FindById(r.ReadInt());
                        _plannedMaintenances.Add(vehicle, new MaintenanceInfo(MaintenanceType.Replacement, 0));
                    });

                return;
            }

            reader.ReadArray(
                r =>
                {
                    var vehicle = VehicleManager.Current.FindById(r.ReadInt());
                    var maintenanceInfo = new MaintenanceInfo((MaintenanceType)r.ReadInt(), r.ReadDouble());
                    _plannedMaintenances.Add(vehicle, maintenanceInfo);
                });

            if (SchemaVersion<VehicleMaintenanceManager>.OlderThan(5))
            {
                reader.ReadFloat();
            }

            if (SchemaVersion<VehicleMaintenanceManager>.AtLeast(4))
            {
                _excessiveWearNotificationCooldown = reader.ReadFloat();
            }
        }

        /// <summary>
        /// Writes the newest layout, which must stay in step with the final branch of Read: entry
        /// array (id, type as int, money), then the excessive-wear deadline.
        /// </summary>
        public void Write(StateBinaryWriter writer)
        {
            writer.WriteArray(
                _plannedMaintenances.ToList(),
                (w, x) =>
                {
                    w.WriteInt(x.Key.Id);
                    w.WriteInt((int)x.Value.Type);
                    w.WriteDouble(x.Value.ReservedMoney);
                });

            writer.WriteFloat(_excessiveWearNotificationCooldown);
        }

        #endregion

        /// <summary>
        /// Until this runs, TryDoMaintenance and OnUpdate return immediately.
        /// </summary>
        public void Start()
        {
            Helper.ThrowIfCalledTwice(ref _started, true, nameof(Start));
        }

        /// <summary>
        /// Handles a vehicle standing in its depot. The planned entry is removed whether or not
        /// anything succeeds, and only its type is kept for the steps below.
        /// </summary>
        public void TryDoMaintenance(Vehicle vehicle, bool forceService, bool forceEnable)
        {
            if (!_started)
            {
                return;
            }


            MaintenanceType? type = null;

            if (_plannedMaintenances.TryGetValue(vehicle, out var maintenanceInfo))
            {
                type = maintenanceInfo.Type;
                _plannedMaintenances.Remove(vehicle);
            }

            // The replacement happens only when the current depot can serve the recipe's target
            // vehicle. The last GetReplacePrice argument is false only for a visit planned as a
            // Replacement; it is true for a planned Service and for an unplanned visit, where type
            // is null.
            if (VehicleReplacementManager.Current.IsPendingReplace(vehicle, out var recipe) &&
                vehicle.Depot.CanServeVehicle(recipe.To))
            {
                var company = Company.Current;
                var vehicleReplacementManager = VehicleReplacementManager.Current;

                if (company.HasEnoughMoney(
                        vehicleReplacementManager.GetReplacePrice(recipe, vehicle, type != MaintenanceType.Replacement)))
                {
                    // An open window on the old vehicle is reopened on the vehicle returned by
                    // Replace, with the same tab.
                    var selectedTab = UIManager.Current
                        .FindWindow<VehicleWindow>(x => x.Vehicle == vehicle)?.SelectedTab;

                    _ignoreVehicleRemovedEvent = true;
                    vehicle = VehicleReplacementManager.Current.Replace(recipe, vehicle);
                    _ignoreVehicleRemovedEvent = false;

                    if (selectedTab != null)
                    {
                        VehicleWindow.ShowFor(vehicle).SelectedTab = selectedTab.Value;
                    }
                }
                else
                {
                    TryPushNotEnoughMoneyNotification(vehicle);
                }
            }

            // Runs on the replacement vehicle if one was made, otherwise on the original.
            vehicle.TryService(vehicle.Depot, forceService);

            // Only vehicles brought in by a planned visit, or forced by the caller, are switched
            // back on.
            if (type.HasValue || forceEnable)
            {
                vehicle.IsEnabled = true;
            }
        }

        /// <summary>
        /// Chooses what a vehicle should get, preferring replacement. Only one replacement per
        /// vehicle type may be planned at a time, and each option must be affordable on top of all
        /// money already reserved. Example: with 500 reserved and a replace price of 2000,
        /// HasEnoughMoney is asked about 2500. If that fails, a needed service is checked the same
        /// way. Otherwise it returns false with default outputs.
        /// </summary>
        public bool TryGetMaintenanceInfo(
            Vehicle vehicle,
            out MaintenanceInfo result,
            out VehicleReplacementRecipe resultReplacementRecipe)
        {
            if (VehicleReplacementManager.Current.IsPendingReplace(vehicle, out var recipe) &&
                _plannedMaintenances.GetReplaceCount(vehicle.Type) < 1)
            {
                var replacePrice = VehicleReplacementManager.Current.GetReplacePrice(recipe, vehicle, true);

                if (Company.Current.HasEnoughMoney(_plannedMaintenances.ReservedMoney + replacePrice))
                {
                    result = new MaintenanceInfo(MaintenanceType.Replacement, replacePrice);
                    resultReplacementRecipe = recipe;
                    return true;
                }
            }

            if (vehicle.RequiresService())
            {
                var servicePrice = vehicle.GetServicePrice(vehicle.Depot);

                if (Company.Current.HasEnoughMoney(_plannedMaintenances.ReservedMoney + servicePrice))
                {
                    result = new MaintenanceInfo(MaintenanceType.Service, servicePrice);
                    resultReplacementRecipe = null;
                    return true;
                }
            }

            result = default;
            resultReplacementRecipe = null;
            return false;
        }

        public bool TrySendToDepot(Vehicle vehicle)
        {
            return TrySendToDepot(vehicle, out _);
        }

        /// <summary>
        /// Sends an idle vehicle to the nearest suitable depot and records the planned visit.
        /// tryFindPathCallCount reports how many path searches GetNearestDepot made. It stays 0
        /// when the method returns before searching, which UpdateAllVehicles relies on.
        /// </summary>
        public bool TrySendToDepot(Vehicle vehicle, out int tryFindPathCallCount)
        {
            int GetDestinationId(Vehicle _vehicle)
            {
                return _vehicle.CurrentTask is RootTask rootTask && rootTask.Destination != null &&
                       rootTask.Destination.Location != null
                    ? rootTask.Destination.Location.Id
                    : -1;
            }

            tryFindPathCallCount = 0;

            // A vehicle already planned, or with a depot task in its own schedule, is left alone.
            if (_plannedMaintenances.ContainsKey(vehicle) || this.HasDepotOnSchedule(vehicle))
            {
                return false;
            }

            var destinationId = GetDestinationId(vehicle);


            // When the destination changed since the last attempt, the cooldown is dropped so the
            // vehicle can be tried again at once.
            if (_trySendToDepotVehicleIdToDestinationId.TryGetValue(vehicle.Id, out var prevDestinationId) &&
                prevDestinationId != destinationId)
            {
                _trySendToDepotCooldowns.Remove(vehicle.Id);
            }

            if (!_trySendToDepotCooldowns.Try(vehicle.Id))
            {
                return false;
            }

            _trySendToDepotVehicleIdToDestinationId[vehicle.Id] = destinationId;


            if (TryGetMaintenanceInfo(vehicle, out var maintenanceInfo, out var replacementRecipe))
            {
                // For a replacement, only depots that can serve the recipe's target vehicle
                // qualify; for a service any depot does.
                var depot = VehicleDepotHelper.GetNearestDepot(vehicle, out tryFindPathCallCount, depot =>
                    replacementRecipe == null || depot.CanServeVehicle(replacementRecipe.To));

                if (depot != null)
                {
                    var task = new DriveToDepotOverrideTask(vehicle);
                    task.Initialize(depot);

                    vehicle.Schedule.PushOverrideTask(task);
                    // Recording the entry here makes its price count in ReservedMoney for every
                    // later TryGetMaintenanceInfo call.
                    _plannedMaintenances.Add(vehicle, maintenanceInfo);

                    this.ResetCantFindDepotNotification(vehicle);
                    return true;
                }
                else
                {
                    this.TryPushCantFindDepotNotification(vehicle, tryFindPathCallCount);
                }
            }

            return false;
        }

        protected override void OnInitialize()
        {
            VehicleManager.Current.Changed += this.OnVehicleManagerChanged;
        }

        protected override void OnUpdate()
        {
            if (!_started)
            {
                return;
            }

            // Cancellations run before the vehicle pass, so a vehicle freed from a stale plan can
            // be sent again in the same pass; the stopwatch time appears in the debug overlay.
            if (!TimeManager.Current.Paused && TimeHelper.OncePerUnscaledTime(1))
            {
                _updateStopwatch.Restart();

                this.UpdatePlannedMaintenances();
                this.UpdateAllVehicles();

                _updateStopwatch.Stop();
            }

            if (DebugSettings.VehicleMaintenance)
            {
                this.Debug();
            }
        }

        /// <summary>
        /// ConditionalAttribute drops every call to this overload outside editor builds. Planned
        /// vehicles get a cyan name; the hint sits at the depot while the vehicle is inside,
        /// otherwise at its head position or the origin.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        private void Debug(Vehicle vehicle, string message, Color? color = null)
        {
            if (!DebugSettings.VehicleMaintenance)
            {
                return;
            }

            var vehicleName = vehicle.Name.Boldify();

            if (_plannedMaintenances.ContainsKey(vehicle))
            {
                vehicleName = vehicleName.Colorify(Color.cyan);
            }

            if (color is Color _color)
            {
                message = message.Colorify(_color);
            }

            message = $"{vehicleName} {message}";

            FloatingHint.ShowHint(message, vehicle.IsInDepot ? vehicle.Depot.Position : vehicle.HeadPosition ?? default, Color.white,
                new PanelColor(Color.black, 0.4f));

            _logger.Log(message);
        }

        /// <summary>
        /// Draws an on-screen summary of the planned visits, their totals and the last update
        /// duration.
        /// </summary>
        private void Debug()
        {
            var sb = new StringBuilder();

            sb.AppendLine($"Last update: {_updateStopwatch.GetElapsedMillisecondsString()}");
            sb.AppendLine($"Planned maintenances: {_plannedMaintenances.Count}");
            sb.AppendLine($"Cars to replace: {_plannedMaintenances.GetReplaceCount(VehicleType.Car)}");
            sb.AppendLine($"Trains to replace: {_plannedMaintenances.GetReplaceCount(VehicleType.Train)}");
            sb.AppendLine($"Reserved money: {_plannedMaintenances.ReservedMoney:F2}");
            sb.AppendLine();

            foreach (var (vehicle, maintenanceInfo) in _plannedMaintenances.Items)
            {
                sb.AppendLine($"{vehicle.Name} {maintenanceInfo.Type} {UIFormat.Money.Format(maintenanceInfo.ReservedMoney)}");
            }

            GUIHelper.Draw(() =>
            {
                GUILayout.TextArea(sb.ToString().Trim());
            });
        }

        /// <summary>
        /// Scans the vehicle's own schedule for a VehicleDepotTask.
        /// </summary>
        private bool HasDepotOnSchedule(Vehicle vehicle)
        {
            var tasks = vehicle.Schedule.GetTasks();

            for (var i = 0; i < tasks.Count; ++i)
            {
                if (tasks[i] is VehicleDepotTask)
                {
                    return true;
                }
            }

            return false;
        }

        private void OnVehicleManagerChanged(Vehicle vehicle, VehicleManagerChangedEventType eventType)
        {
            if (eventType == VehicleManagerChangedEventType.Removed)
            {
                this.OnVehicleRemoved(vehicle);
            }
        }

        /// <summary>
        /// Drops the plan of a removed vehicle unless the removal comes from a replacement in
        /// TryDoMaintenance.
        /// </summary>
        private void OnVehicleRemoved(Vehicle vehicle)
        {
            if (!_ignoreVehicleRemovedEvent)
            {
                _plannedMaintenances.Remove(vehicle);
            }
        }

        private void ResetCantFindDepotNotification(Vehicle vehicle)
        {
            _cantFindDepotNotificationCooldowns.Remove(vehicle.Id);
            _cantFindDepotNotificationVehicleIdToCount.Remove(vehicle.Id);
        }

        /// <summary>
        /// Warns when no search was made (count 0), or when failed attempts reach the schedule's
        /// task count. Example: with 3 tasks, the third failure qualifies. The counter is cleared
        /// only when a warning is actually pushed, so while the cooldown blocks, later failures
        /// keep qualifying.
        /// </summary>
        private void TryPushCantFindDepotNotification(Vehicle vehicle, int tryFindPathCallCount)
        {
            // AddValue is reached, and the counter raised, only when a search was made, because ||
            // short-circuits.
            if (tryFindPathCallCount == 0 ||
                _cantFindDepotNotificationVehicleIdToCount.AddValue(vehicle.Id, 1) >=
                vehicle.Schedule.GetTasks().Count)
            {
                if (_cantFindDepotNotificationCooldowns.Try(vehicle.Id))
                {
                    NotificationManager.Current.PushWarning(S.CantFindSuitableDepotNotificationTitle,
                        S.CantFindSuitableDepotNotificationMessage.Format(vehicle.Name),
                        new GoToVehicleNotificationAction(vehicle), FontIcon.FaSolid("\uF0AD"));

                    _cantFindDepotNotificationVehicleIdToCount.Remove(vehicle.Id);
                }
            }
        }

        private void TryPushExcessiveWearNotification(Vehicle vehicle)
        {
            if (!QuateRel.Game.NotificationSettings.Current.ExcessiveWearWarnings)
            {
                return;
            }

            // Uses world time, not the session clock of the other cooldowns, and one deadline for
            // all vehicles.
            if (TimeManager.Current.WorldTime > _excessiveWearNotificationCooldown)
            {
                NotificationManager.Current.PushWarning(S.ExcessiveWearNotificationTitle,
                    S.ExcessiveWearNotificationMessage.Format(vehicle.Name),
                    new GoToVehicleNotificationAction(vehicle), Fa.Solid.CarBurst);

                _excessiveWearNotificationCooldown = TimeManager.Current.WorldTime + 419.99997f;
            }
        }

        /// <summary>
        /// Cooldown is per vehicle, so each vehicle warns on its own schedule.
        /// </summary>
        private void TryPushNotEnoughMoneyNotification(Vehicle vehicle)
        {
            if (_notEnoughMoneyNotificationCooldowns.Try(vehicle.Id))
            {
                NotificationManager.Current.PushWarning(S.VehicleReplacementNotEnoughMoneyNotificationTitle,
                    S.VehicleReplacementNotEnoughMoneyNotificationMessage.Format(vehicle.Name),
                    new GoToVehicleNotificationAction(vehicle), FontIcon.FaSolid("\uF2F1"));
            }
        }

        /// <summary>
        /// Walks all vehicles starting at _vehicleOffset and wrapping around; the modulo keeps the
        /// index in range even after the list shrinks. An empty list means no work.
        /// </summary>
        private void UpdateAllVehicles()
        {
            var tryFindPathCallCount = 0;
            var vehicles = VehicleManager.Current.GetAll();

            for (var i = 0; i < vehicles.Count; ++i)
            {
                var vehicle = vehicles[(i + _vehicleOffset) % vehicles.Count];

                if (!vehicle.IsReal || vehicle.IsWrecked)
                {
                    continue;
                }

                var vehicleUnit = vehicle.GetMaxWearUnit();

                // Wear above 1 raises the warning even for vehicles that are then skipped as
                // already on their way to a depot.
                if (vehicleUnit != null && vehicleUnit.Wear > 1)
                {
                    this.TryPushExcessiveWearNotification(vehicle);
                }

                // Already planned and still driving to the depot: nothing to do until it arrives.
                if (_plannedMaintenances.ContainsKey(vehicle) && !vehicle.IsInDepot)
                {
                    continue;
                }

                if (vehicle.IsInDepot)
                {
                    this.TryDoMaintenance(vehicle, false, false);
                }
                else if (tryFindPathCallCount == 0 && vehicle.IsEnabled && vehicle.Schedule.IsEmpty &&
                         vehicle.Schedule.CurrentTask == null)
                {
                    this.TrySendToDepot(vehicle, out tryFindPathCallCount);

                    // Example: with offset 0, a search at i = 3 sets offset 4, so the next pass
                    // begins at vehicle 4.
                    if (tryFindPathCallCount > 0)
                    {
                        _vehicleOffset = i + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Cancels plans whose vehicle is neither in a depot nor heading to one, or has idled for
        /// more than 60 units of world time. Cancelled vehicles have their send cooldown reset. The
        /// finally block empties the buffer even if removal throws.
        /// </summary>
        private void UpdatePlannedMaintenances()
        {
            bool IsCancelled(Vehicle vehicle)
            {
                if (!vehicle.IsInDepot && !VehicleDepotHelper.IsGoingToDepot(vehicle))
                {
                    return true;
                }

                if (TimeManager.Current.WorldTime - vehicle.LastNonIdleTime > 60f)
                {
                    return true;
                }

                return false;
            }

            // Removal waits until enumeration ends because Items is the live dictionary.
            try
            {
                foreach (var (vehicle, maintenanceInfo) in _plannedMaintenances.Items)
                {
                    if (IsCancelled(vehicle))
                    {
                        _tempVehiclesToRemove.Add(vehicle);
                    }
                }

                foreach (var vehicle in _tempVehiclesToRemove)
                {
                    _plannedMaintenances.Remove(vehicle);
                    _trySendToDepotCooldowns.Reset(vehicle.Id);
                }
            }
            finally
            {
                _tempVehiclesToRemove.Clear();
            }
        }
    }
}
