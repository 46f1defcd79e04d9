/*
 * Keeps a registry of live vehicles and runs their per-frame updates. Register adds a vehicle to
 * three collections at once: the unique list used for counts and name suggestions, a per-type
 * bucket, and the update queue. Unregister removes it from all three and then raises Removed.
 * OnUpdate does nothing until Start has run. After that, while time is not paused, it first
 * applies pending reorder requests and then calls each vehicle's OnUpdate in queue order. The
 * Raise methods let other code send vehicle changes to listeners through the single Changed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using QuateRel.Analytics;
using QuateRel.Localization;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;
using Object = UnityEngine.Object;

namespace QuateRel.Tracks
{
    public class VehicleManager : LazyManager<VehicleManager>
    {
        /// <summary>
        /// Per-type buckets, filled by Register and emptied by Unregister; GetAll(VehicleType)
        /// reads through it and relies on the value factory set in OnInitialize to supply a list
        /// for a type not seen before.
        /// </summary>
        private readonly LazyDictionary<VehicleType, List<Vehicle>> _typeToVehicles =
            new LazyDictionary<VehicleType, List<Vehicle>>();

        /// <summary>
        /// Fixes the order in which vehicles update: insertion order, except that Reorder moves a
        /// vehicle to the tail so it runs last.
        /// </summary>
        private readonly UpdateQueue _updateQueue = new UpdateQueue();
        private readonly UniqueList<Vehicle> _vehicles = new UniqueList<Vehicle>();
        /// <summary>
        /// Reorder requests gathered between frames and drained at the start of the next unpaused
        /// update.
        /// </summary>
        private readonly List<Vehicle> _vehiclesToReorder = new List<Vehicle>();
        /// <summary>
        /// Set by Start; until then OnUpdate returns straight away.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Built on the first wear overlay draw and reused after that.
        /// </summary>
        private GUIStyle _wearTextAreaStyle;

        [Obsolete("Use GetAll(VehicleType vehicleType) instead.")]
        public ImmutableList<Vehicle> GetAll<T>()
        {
            // Maps only Car and Train; any other T throws ArgumentException.
            VehicleType GetType()
            {
                if (typeof(T) == typeof(Car))
                {
                    return VehicleType.Car;
                }

                if (typeof(T) == typeof(Train))
                {
                    return VehicleType.Train;
                }

                throw new ArgumentException();
            }

            return _typeToVehicles[GetType()].ToImmutableList();
        }

        public Vehicle FindById(int id)
        {
            // Looks the id up among all track units and casts the result, so an id that belongs to
            // a unit that is not a Vehicle fails with InvalidCastException.
            return (Vehicle)LazyManager<TrackUnitManager>.Current.FindById(id);
        }

        public ImmutableList<Vehicle> GetAll()
        {
            return _vehicles.ToImmutableList();
        }

        public ImmutableList<Vehicle> GetAll(VehicleType vehicleType)
        {
            return _typeToVehicles[vehicleType].ToImmutableList();
        }

        public void Start()
        {
            Helper.ThrowIfCalledTwice(ref _started);
        }

        public string GetSuggestedName<T>(string format)
            where T : Vehicle
        {
            // Only vehicles of type T that are attached or in a depot reserve a name, so names
            // held by other vehicles can be suggested again.
            var suffixExistAlready = new HashSet<string>(_vehicles.ToList().OfType<T>().Where(x => x.IsAttached || x.IsInDepot)
                .Select(x => x.Name));
            var index = 1;
            // Tries indexes 1, 2, 3 and so on, and returns the first free name: with format "Bus
            // {0}" and "Bus 1" and "Bus 2" taken, index 3 gives "Bus 3".
            while (true)
            {
                var name = string.Format(format, index);
                if (!suffixExistAlready.Contains(name))
                {
                    return name;
                }

                index++;
            }
        }

        internal void RaiseBoughtEvent(Vehicle vehicle)
        {
            // The vehicle's own handler runs before listeners see Bought; then one analytics event
            // is tracked per unit, so a three-unit vehicle sends three events.
            vehicle.OnBought();
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.Bought);
            for (var i = 0; i < vehicle.Units.Count; i++)
            {
                var unit = vehicle.Units[i];
                Manager<AnalyticsManager>.Current.TrackEvent(new VehicleUnitBoughtEvent(unit));
            }
        }

        internal void RaiseEditedEvent(Vehicle vehicle)
        {
            vehicle.OnEdited();
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.Edited);
        }

        internal void RaiseIsEnabledChangedEvent(Vehicle vehicle)
        {
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.IsEnabledChanged);
        }

        internal void RaiseIsLostChangedEvent(Vehicle vehicle)
        {
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.IsLostChanged);
        }

        internal void RaiseLiveryNameChangedEvent(Vehicle vehicle)
        {
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.LiveryNameChanged);
        }

        internal void RaiseRootScheduleChangedEvent(Vehicle vehicle)
        {
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.RootScheduleChanged);
        }

        internal void RaiseStorageChangedEvent(Vehicle vehicle)
        {
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.StorageChanged);
        }

        public event Action<Vehicle, VehicleManagerChangedEventType> Changed;

        public void Register(Vehicle vehicle)
        {
            // The duplicate check comes first, so a second Register throws before the bucket or
            // the queue is touched.
            if (!_vehicles.Add(vehicle))
            {
                throw new ArgumentException("Can't register vehicle twice.");
            }

            _typeToVehicles[vehicle.Type].Add(vehicle);
            // New vehicles join the tail of the update queue and run after all earlier ones.
            _updateQueue.Add(vehicle);
        }

        public void Reorder(Vehicle vehicle)
        {
            // Only recorded here; the queue itself changes before the next vehicle loop, not while
            // OnUpdate is walking it.
            _vehiclesToReorder.Add(vehicle);
        }

        public void Unregister(Vehicle vehicle)
        {
            // If QuickRemove fails, the vehicle was not registered and no other collection is
            // changed.
            if (!_vehicles.QuickRemove(vehicle))
            {
                throw new ArgumentException("Can't unregister vehicle twice.");
            }


            _typeToVehicles[vehicle.Type].Remove(vehicle);
            _updateQueue.Remove(vehicle);
            // Removed fires after the vehicle has left every collection, so a listener that calls
            // GetAll no longer sees it.
            Changed?.Invoke(vehicle, VehicleManagerChangedEventType.Removed);
        }


        protected override void OnInitialize()
        {
            _typeToVehicles.ValueFactory = type => new List<Vehicle>();
        }

        protected override void OnUpdate()
        {
            // Before Start nothing runs at all, including the debug overlays and the vehicle
            // counter.
            if (!_started)
            {
                return;
            }

            // While paused, vehicle updates and pending reorders wait, but the overlays and the
            // counter still refresh.
            if (!LazyManager<TimeManager>.Current.Paused)
            {
                Reorder();
                for (var vehicleNode = _updateQueue.First; vehicleNode != null; vehicleNode = vehicleNode.Next)
                {
                    // Each vehicle is isolated: an exception is logged with the vehicle's name,
                    // using the vehicle as the context object, and the loop goes on with the next
                    // node.
                    try
                    {
                        vehicleNode.Value.OnUpdate();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(
                            $"{vehicleNode.Value.Name}\n"
                            + e,
                            vehicleNode.Value);
                    }
                }
            }

            if (DebugSettings.VehicleUpdateQueue)
            {
                DebugUpdateQueue();
            }

            if (DebugSettings.VehicleWear)
            {
                DebugWear();
            }

            Counters.VehiclesCount = _vehicles.Count;
        }

        private void DebugUpdateQueue()
        {
            var sb = new StringBuilder();
            // Gathers the names in update order and, for each vehicle that has a head position,
            // queues a label drawn at that point on screen.
            for (var vehicleNode = _updateQueue.First; vehicleNode != null; vehicleNode = vehicleNode.Next)
            {
                var vehicle = vehicleNode.Value;
                sb.AppendLine(vehicle.Name);
                GUIHelper.Draw(() =>
                {
                    var headPosition = vehicle.HeadPosition;
                    if (headPosition.HasValue)
                    {
                        var position = Camera.main.WorldToScreenPoint(headPosition.Value);
                        // Screen y is flipped because WorldToScreenPoint measures from the bottom
                        // edge while GUI rectangles measure from the top.
                        GUI.TextArea(new Rect(position.x, Screen.height - position.y, 100, 20), vehicle.Name);
                    }
                });
            }

            GUIHelper.Draw(() => { GUILayout.TextArea(sb.ToString().Trim()); });
        }

        private void DebugWear()
        {
            for (var vehicleNode = _updateQueue.First; vehicleNode != null; vehicleNode = vehicleNode.Next)
            {
                var units = vehicleNode.Value.Units;
                for (var i = 0; i < units.Count; i++)
                {
                    var unit = units[i];
                    // Units with no reliability data and zero wear get no box.
                    if (unit.SharedData.Reliability.HasValue || unit.Wear > 0.0f)
                    {
                        GUIHelper.Draw(() =>
                        {
                            // The style is made inside the draw callback because GUI.skin can only
                            // be used during GUI calls.
                            if (_wearTextAreaStyle == null)
                            {
                                _wearTextAreaStyle = new GUIStyle(GUI.skin.textArea);
                                _wearTextAreaStyle.alignment = TextAnchor.MiddleCenter;
                            }

                            var position =
                                (Vector2)Camera.main.WorldToScreenPoint(unit.transform.position);
                            position.y = Screen.height - position.y;
                            var size = new Vector2(140, 160);
                            var sb = new StringBuilder();
                            sb.AppendLine("BT: " +
                                          LazyManager<LocaleManager>.Current.Locale.FormatDate(LazyManager<TimeManager>
                                              .Current.GetDateTime(unit.BuyTime)));
                            sb.AppendLine($"SC: {unit.ServiceCounter.Lifetime}");
                            sb.AppendLine("W: " + unit.Wear.ToPercentString());
                            sb.AppendLine("" +
                                          $"SI: {unit.ServiceInterval.ToShortString()} ({Mathf.RoundToInt(unit.ServiceInterval * 0.033333335f)} d)");
                            sb.AppendLine("" +
                                          $"WT: {unit.WearTime.ToShortString()} ({Mathf.RoundToInt(unit.WearTime * 0.033333335f)} d)");
                            sb.AppendLine("CU: " + unit.ConditionUnclamped.ToShortString());
                            sb.AppendLine($"C: {unit.Condition}");
                            // Multipliers are shown as their difference from 1, so a multiplier of
                            // 1.2 is formatted from 0.2.
                            sb.AppendLine("WM: " + (unit.WearMultiplier - 1.0f).ToPercentString());
                            sb.AppendLine("PM: " + (unit.PowerMultiplier - 1.0f).ToPercentString());
                            sb.AppendLine("EM: " + (unit.EmissionMultiplier - 1.0f).ToPercentString());
                            // The 140 by 160 box is centered on the unit's screen position.
                            GUI.TextArea(new Rect(position - size / 2.0f, size), sb.ToString().Trim(),
                                _wearTextAreaStyle);
                        });
                    }
                }
            }
        }

        private void Reorder()
        {
            // Runs before the update loop, so each requested vehicle moves to the tail and updates
            // last this frame; a vehicle requested twice still ends up at the tail.
            foreach (var vehicle in _vehiclesToReorder)
            {
                _updateQueue.Reorder(vehicle);
            }

            _vehiclesToReorder.Clear();
        }


        /// <summary>
        /// The linked list holds the update order, and the dictionary finds a vehicle's node
        /// directly, so removal and reordering need no search.
        /// </summary>
        private class UpdateQueue
        {
            private readonly LinkedList<Vehicle> _nodes = new LinkedList<Vehicle>();
            private readonly Dictionary<Vehicle, LinkedListNode<Vehicle>> _vehicleToNode = new Dictionary<Vehicle, LinkedListNode<Vehicle>>();
            public LinkedListNode<Vehicle> First => _nodes.First;

            public void Add(Vehicle vehicle)
            {
                // Dictionary.Add throws on a repeated vehicle, but Register's duplicate check runs
                // before this.
                _vehicleToNode.Add(vehicle, _nodes.AddLast(vehicle));
            }

            public void Remove(Vehicle vehicle)
            {
                _nodes.Remove(_vehicleToNode[vehicle]);
                _vehicleToNode.Remove(vehicle);
            }

            public void Reorder(Vehicle vehicle)
            {
                // Vehicles no longer in the queue, for example ones unregistered after asking for
                // a reorder, are ignored.
                if (_vehicleToNode.TryGetValue(vehicle, out var node))
                {
                    _nodes.Remove(node);
                    // Moves the same node object, so the dictionary entry stays valid.
                    _nodes.AddLast(node);
                }
            }
        }
    }
}
