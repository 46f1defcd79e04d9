/*
 * Groups vehicles that share one schedule. A joining vehicle copies the schedule of the route's
 * first vehicle, or of the stash when the route is dead. When the last vehicle leaves, its tasks
 * are cloned into the stash and the route registers as dead with the destination location manager.
 * It stays dead until a vehicle joins or the route is removed. The static Set moves a vehicle
 * between routes, and Write and Read save and restore the route with its vehicle ids and any
 * stash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    public class VehicleRoute
    {
        /// <summary>
        /// Non-null exactly while the route has no vehicles left; IsDead is derived from it.
        /// </summary>
        private VehicleRoute.ScheduleSurrogate _stash;
        private readonly List<Vehicle> _vehicles = new List<Vehicle>();

        /// <summary>
        /// Requires a non-empty name; the first vehicle is added straight away, so a new route is
        /// never dead.
        /// </summary>
        public VehicleRoute(int id, Color color, string name, Vehicle vehicle) : this(vehicle.Type)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("'name' cannot be null or empty", nameof(name));
            }

            if (vehicle == null)
            {
                throw new ArgumentNullException(nameof(vehicle));
            }

            Id = id;
            Color = color;
            Name = name;
            Add(vehicle);
        }

        public VehicleRoute(StateBinaryReader reader, VehicleType vehicleType) : this(vehicleType)
        {
            Read(reader);
        }

        private VehicleRoute(VehicleType vehicleType)
        {
            VehicleType = vehicleType;
        }

        public Color Color { get; private set; }

        public int Id { get; private set; }

        public bool IsDead => _stash != null;

        public string Name { get; set; }

        public ImmutableList<Vehicle> Vehicles => _vehicles.ToImmutableList();

        public VehicleType VehicleType { get; }

        public static void Set(
            Vehicle vehicle,
            VehicleRoute route)
        {
            // Assigning the current route again, including null to null, does nothing.
            var oldRoute = vehicle.Route;
            if (oldRoute == route)
            {
                return;
            }

            oldRoute?.Unset(vehicle);
            // Runs after the vehicle leaves its old route and before it joins the new one, which
            // then copies its schedule into the vehicle.
            vehicle.Schedule.Clean();
            route?.Set(vehicle);
            vehicle.SetRouteInternal(route);
        }

        public void Unset(Vehicle vehicle)
        {
            // Throws if the vehicle is not a member, before any other state changes.
            if (!_vehicles.Remove(vehicle))
            {
                throw new InvalidOperationException("Can't remove vehicle from route.");
            }

            // When the last vehicle leaves, its tasks are cloned so the stash keeps a schedule
            // independent of that vehicle.
            if (_vehicles.Count == 0)
            {
                var tasks = vehicle.Schedule.GetTasks();
                _stash = new ScheduleSurrogate
                {
                    Tasks = tasks
                        .ToList()
                        .Select(x => x.Clone(null))
                        .ToList(),
                    TraverseOrder = vehicle.Schedule.TraverseOrder,
                };

                LazyManager<VehicleDestinationLocationManager>.Current.RegisterDeadRoute(this);
            }

            vehicle.SetRouteInternal(null);
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(Id);
            writer.WriteColor(Color, false);
            writer.WriteString(Name);
            // Vehicles are saved by id; Read resolves the ids back through the track unit manager.
            writer.WriteIntArray(_vehicles
                .Select(x => x.Id)
                .ToArray());
            // A flag tells Read whether stash data follows.
            bool isDead = _stash != null;
            writer.WriteBool(isDead);
            _stash?.Write(writer);
        }

        internal void OnRemove()
        {
            if (IsDead)
            {
                // Stashed tasks get OnRemove here; for a live route nothing is done.
                foreach (var task in _stash.Tasks)
                {
                    task.OnRemove();
                }

                LazyManager<VehicleDestinationLocationManager>.Current.UnregisterDeadRoute(this);
            }
        }

        internal bool TryGetDeadTasks(out ImmutableList<RootTask> deadTasks)
        {
            if (IsDead)
            {
                deadTasks = _stash.Tasks.ToImmutableList();
                return true;
            }

            deadTasks = default;
            return false;
        }

        void Add(Vehicle vehicle)
        {
            _vehicles.Add(vehicle);
            vehicle.SetRouteInternal(this);
        }

        ScheduleSurrogate GetScheduleSurrogate()
        {
            if (_stash != null)
            {
                return _stash;
            }

            // For a live route, the first vehicle's task list is copied into a new list; the tasks
            // themselves are not cloned here.
            var schedule = _vehicles[0].Schedule;
            return new ScheduleSurrogate
            {
                Tasks = schedule.GetTasks().ToList(),
                TraverseOrder = schedule.TraverseOrder,
            };
        }

        void Read(StateBinaryReader reader)
        {
            Id = reader.ReadInt();
            Color = reader.ReadColor(false);
            Name = reader.ReadString();
            // Cast throws if an id resolves to a unit that is not a Vehicle.
            var units = reader.ReadIntArray().Select(x => LazyManager<TrackUnitManager>.Current.FindById(x)).Cast<Vehicle>().ToList();
            bool isDead = reader.ReadBool();
            if (isDead)
            {
                _stash = new ScheduleSurrogate();
                _stash.Read(reader);
                // A dead route loaded from data registers as dead again, just as Unset would.
                LazyManager<VehicleDestinationLocationManager>.Current.RegisterDeadRoute(this);
            }

            foreach (var vehicle in units)
            {
                Add(vehicle);
            }
        }

        void Set(Vehicle vehicle)
        {
            // A false result aborts with an exception before the schedule is touched.
            if (!_vehicles.SlowUniqueAdd(vehicle))
            {
                throw new InvalidOperationException("Can't add vehicle to route.");
            }

            // When the route was dead, the stash provides the tasks and is then dropped, reviving
            // the route and unregistering it.
            var schedule = GetScheduleSurrogate();
            vehicle.Schedule.CopyFrom(schedule.Tasks, schedule.TraverseOrder);
            if (_stash != null)
            {
                LazyManager<VehicleDestinationLocationManager>.Current.UnregisterDeadRoute(this);
                _stash = null;
            }
        }

        /// <summary>
        /// Holds a task list and a traverse order; it is saved as the tasks followed by one byte
        /// for the order.
        /// </summary>
        private class ScheduleSurrogate
        {
            public List<RootTask> Tasks { get; set; } = new List<RootTask>();

            public VehicleScheduleTraverseOrder TraverseOrder { get; set; }

            public void Read(StateBinaryReader reader)
            {
                Tasks.Clear();
                VehicleSchedule.ReadTasks(reader, null, Tasks);
                TraverseOrder = (VehicleScheduleTraverseOrder) reader.ReadByte();
            }

            public void Write(StateBinaryWriter writer)
            {
                VehicleSchedule.WriteTasks(writer, Tasks);
                writer.WriteByte((byte) TraverseOrder);
            }
        }
    }
}
