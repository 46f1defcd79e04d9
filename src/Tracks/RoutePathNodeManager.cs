/*
 * Builds and maintains a cargo routing graph: each vehicle station gets one station node, and each
 * valid schedule gets a chain of schedule nodes linked along its stops. Connection lengths start
 * as estimates and are then tuned from observed travel and waiting times. Vehicle, route, station
 * and location events only mark vehicles, routes, schedules or block nodes dirty. Invalidate later
 * drains those queues in the order vehicles, routes, schedules, blocks, because each stage marks
 * work for the stages after it. Blocks are sets of station nodes reachable from one another
 * through the graph. Every structural change also tells CachedRoutePathfinder which paths or
 * stations to refresh. Most relations are held in paired dictionaries, one for each direction,
 * which must be updated together.
 */
using System;
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using UnityEngine;

namespace QuateRel.Tracks
{
    public class RoutePathNodeManager : LazyManager<RoutePathNodeManager>
    {
        /// <summary>
        /// Initial length of each station-to-schedule-node (load) connection, before
        /// UpdateCargoWaitTime moves it toward measured waits.
        /// </summary>
        private const float DefaultWaitingTime = 60;
        /// <summary>
        /// Registered blocks. CreateBlock throws if a block is added twice, and TryRemoveBlock
        /// throws if a block is removed when it is not present.
        /// </summary>
        private readonly UniqueList<RouteStationBlock> _blocks = new UniqueList<RouteStationBlock>();
        /// <summary>
        /// Station nodes waiting to be grouped into a block by InvalidateBlocks, including nodes
        /// whose block was dissolved.
        /// </summary>
        private readonly UniqueList<RouteStationPathNode> _dirtyBlockNodes = new UniqueList<RouteStationPathNode>();
        private readonly UniqueList<VehicleRoute> _dirtyRoutes = new UniqueList<VehicleRoute>();
        private readonly UniqueList<VehicleSchedule> _dirtySchedules = new UniqueList<VehicleSchedule>();
        private readonly UniqueList<Vehicle> _dirtyVehicles = new UniqueList<Vehicle>();
        /// <summary>
        /// Maps a destination location whose station is missing or destroyed to the schedules that
        /// visit it. OnDestinationBuildingLocationChanged uses it to rebuild those schedules once a
        /// valid station appears there.
        /// </summary>
        private readonly Dictionary<VehicleStationLocation, UniqueList<VehicleSchedule>> _emptyLocationToSchedules = new Dictionary<VehicleStationLocation, UniqueList<VehicleSchedule>>();
        /// <summary>
        /// Evaluates to sqrt(5) - 1, about 1.236. GetDistance multiplies only the Y difference by
        /// it.
        /// </summary>
        private readonly float _heightMultiplier = 1 + (Mathf.Sqrt(5) - 2);
        /// <summary>
        /// Items seen by TryRegisterItem; the bool result of Add decides whether an item is new.
        /// </summary>
        private readonly UniqueList<Item> _registeredItems = new UniqueList<Item>();
        /// <summary>
        /// A route is represented by the schedule of its first vehicle; this map and
        /// _scheduleToRoute are kept as inverses.
        /// </summary>
        private readonly Dictionary<VehicleRoute, VehicleSchedule> _routeToSchedule = new Dictionary<VehicleRoute, VehicleSchedule>();
        private readonly Dictionary<VehicleRoute, UniqueList<Vehicle>> _routeToVehicles = new Dictionary<VehicleRoute, UniqueList<Vehicle>>();
        /// <summary>
        /// Last station stop per schedule key, used by TryUpdateVehicleTravelTime to measure the
        /// time between consecutive stops.
        /// </summary>
        private readonly Dictionary<VehicleSchedule, StationStopTime> _scheduleLastStopTime = new Dictionary<VehicleSchedule, StationStopTime>();
        /// <summary>
        /// Inverse of _emptyLocationToSchedules; ClearLocations and RemoveLocations read it to
        /// unlink both sides.
        /// </summary>
        private readonly Dictionary<VehicleSchedule, UniqueList<VehicleStationLocation>> _scheduleToEmptyLocations = new Dictionary<VehicleSchedule, UniqueList<VehicleStationLocation>>();
        /// <summary>
        /// Schedule nodes built for each schedule. TryRemoveSchedule treats a missing key as "never
        /// built" and returns early.
        /// </summary>
        private readonly Dictionary<VehicleSchedule, UniqueList<RouteStationPathNode>> _scheduleToNodes = new Dictionary<VehicleSchedule, UniqueList<RouteStationPathNode>>();
        private readonly Dictionary<VehicleSchedule, VehicleRoute> _scheduleToRoute = new Dictionary<VehicleSchedule, VehicleRoute>();
        private readonly Dictionary<VehicleSchedule, UniqueList<VehicleStation>> _scheduleToStations = new Dictionary<VehicleSchedule, UniqueList<VehicleStation>>();
        /// <summary>
        /// Union of items carried by a schedule's vehicle or route vehicles; it is assigned to each
        /// schedule node's TransportableItems.
        /// </summary>
        private readonly Dictionary<VehicleSchedule, UniqueList<Item>> _scheduleToTransportedItems = new Dictionary<VehicleSchedule, UniqueList<Item>>();
        /// <summary>
        /// Learned travel-time values per schedule, keyed by ordered station pair, so A to B and B
        /// to A are tuned separately.
        /// </summary>
        private readonly Dictionary<VehicleSchedule, Dictionary<StationIdPair, RouteStationConnectionValue>> _scheduleTransportTime = new Dictionary<VehicleSchedule, Dictionary<StationIdPair, RouteStationConnectionValue>>();
        /// <summary>
        /// Learned waiting-time value per schedule, shared by all of that schedule's load
        /// connections.
        /// </summary>
        private readonly Dictionary<VehicleSchedule, RouteStationConnectionValue> _scheduleWaitingTime = new Dictionary<VehicleSchedule, RouteStationConnectionValue>();
        /// <summary>
        /// Station nodes, created lazily by GetStationPathNode; an entry also means the station's
        /// events are subscribed.
        /// </summary>
        private readonly Dictionary<VehicleStation, RouteStationPathNode> _stationToNode = new Dictionary<VehicleStation, RouteStationPathNode>();
        private readonly Dictionary<VehicleStation, UniqueList<VehicleSchedule>> _stationToSchedules = new Dictionary<VehicleStation, UniqueList<VehicleSchedule>>();
        /// <summary>
        /// Visited set for the flood fill in Fill and AddBlockNode; it is emptied after every fill.
        /// </summary>
        private readonly HashSet<RouteStationPathNode> _tempCheckedBlockNodes = new HashSet<RouteStationPathNode>();
        private readonly Dictionary<Vehicle, VehicleRoute> _vehicleToRoute = new Dictionary<Vehicle, VehicleRoute>();
        /// <summary>
        /// Items each vehicle's units can carry, rebuilt by InvalidateTransportedItems(Vehicle).
        /// </summary>
        private readonly Dictionary<Vehicle, UniqueList<Item>> _vehicleToTransportedItems = new Dictionary<Vehicle, UniqueList<Item>>();

        /// <summary>
        ///     The last block id.
        /// </summary>
        private int _lastBlockId;

        /// <summary>
        /// Returns null for stations that are null, not built or not supporting routed items.
        /// Otherwise it returns the cached node, or creates one on the first call. Event
        /// subscription happens only in that creation path, so each station subscribes once;
        /// OnStationRemoving undoes it. The new node is linked both ways with any mutual warehouse
        /// stations that already have nodes. It is queued for block building but not placed in a
        /// block until Invalidate runs.
        /// </summary>
        public RouteStationPathNode GetStationPathNode(VehicleStation vehicleStation)
        {
            if (!IsValidVehicleStation(vehicleStation)) return null;

            if (_stationToNode.TryGetValue(vehicleStation, out var node)) return node;

            node = CreateNewStationNode(vehicleStation);
            _stationToNode.Add(vehicleStation, node);

            vehicleStation.Removing += OnStationRemoving;
            vehicleStation.MutualStationsChanged += OnMutualStationsChanged;

            LinkWithMutualStationNodes(vehicleStation, node);

            _dirtyBlockNodes.Add(node);

            return node;
        }

        /// <summary>
        /// Returns false for an item already registered. A new item marks dirty every vehicle whose
        /// cached carried items include it, so the schedules they feed are rebuilt at the next
        /// Invalidate.
        /// </summary>
        public bool TryRegisterItem(Item item)
        {
            if (!_registeredItems.Add(item)) return false;

            foreach (var vehicle in _vehicleToTransportedItems.Keys)
            {
                if (!_vehicleToTransportedItems[vehicle].Contains(item)) continue;

                MarkDirty(vehicle);
            }

            return true;
        }

        /// <summary>
        /// Vehicles on a route share the first vehicle's schedule as key, so travel times are
        /// learned per route rather than per vehicle.
        /// </summary>
        public void TryUpdateVehicleTravelTime(Vehicle vehicle, VehicleStation vehicleStation)
        {
            var schedule = vehicle.Route != null ? vehicle.Route.Vehicles[0].Schedule : vehicle.Schedule;

            // Nothing is learned until InvalidateSchedule has created the schedule's time table,
            // or when the station is not a valid routing station.
            if (!_scheduleTransportTime.ContainsKey(schedule) || !IsValidVehicleStation(vehicleStation)) return;

            // With a valid previous stop, the estimate for the previous-station-to-this-station
            // pair moves 10% of the way toward the measured time. For example, an estimate of 100
            // and a measured 150 give a delta of 5 and a new length of 105. Either way, this stop
            // becomes the next baseline.
            if (_scheduleLastStopTime.TryGetValue(schedule, out var stopTime) && stopTime.IsValid)
            {
                var fromNode = GetStationPathNode(stopTime.Station);
                var toNode = GetStationPathNode(vehicleStation);

                var connectionValue = GetScheduleConnectionValue(schedule, fromNode, toNode);

                var travelTime = LazyManager<TimeManager>.Current.WorldTime - stopTime.StopTime;
                var travelDelta = (travelTime - connectionValue.Length) * 0.1f;

                connectionValue.Length += travelDelta;

                _scheduleLastStopTime[schedule] = new StationStopTime(vehicleStation);

                if (DebugSettings.CargoRouteTimings) ShowTravelTiming(vehicle, vehicleStation, travelTime, travelDelta);
            }
            else _scheduleLastStopTime[schedule] = new StationStopTime(vehicleStation);
        }

        /// <summary>
        /// startTime is when the cargo began waiting. The schedule's waiting value moves 10% toward
        /// the measured wait: a length of 60 and a wait of 80 give a delta of 2 and a new length of
        /// 62. Schedules with no load connection yet have no waiting value and are skipped.
        /// </summary>
        public void UpdateCargoWaitTime(Item item, Vehicle vehicle, float startTime)
        {
            var schedule = vehicle.Route != null ? vehicle.Route.Vehicles[0].Schedule : vehicle.Schedule;
            if (!_scheduleWaitingTime.TryGetValue(schedule, out var connectionValue)) return;

            var waitTime = (LazyManager<TimeManager>.Current.WorldTime - startTime - connectionValue.Length) * 0.1f;
            connectionValue.Length += waitTime;

            if (DebugSettings.CargoRouteTimings) ShowWaitTiming(vehicle, connectionValue, waitTime);
        }

        /// <summary>
        /// The order matters. Vehicles mark routes or schedules dirty, routes mark schedules, and
        /// schedules mark blocks. Any other order would leave work pending until the next call.
        /// </summary>
        internal void Invalidate()
        {
            InvalidateVehicles();
            InvalidateRoutes();
            InvalidateSchedules();
            InvalidateBlocks();
        }

        /// <summary>
        /// Only subscribes to events and queues every existing vehicle; no graph exists until
        /// Invalidate is first called.
        /// </summary>
        protected override void OnInitialize()
        {
            LazyManager<VehicleManager>.Current.Changed += OnVehicleChanged;

            LazyManager<VehicleRouteManager>.Current.RouteCreated += OnRouteCreated;
            LazyManager<VehicleRouteManager>.Current.RouteChanged += OnRouteChanged;
            LazyManager<VehicleRouteManager>.Current.RouteSet += OnRouteSet;

            LazyManager<VehicleDestinationLocationManager>.Current.DestinationBuildingChanged += OnDestinationBuildingLocationChanged;
            LazyManager<VehicleDestinationLocationManager>.Current.LocationRemoving += OnLocationRemoving;

            InitializeVehicles();
        }

        /// <summary>
        /// Recursive depth-first walk along outgoing connections. It passes through schedule nodes
        /// but collects only station nodes, so stations joined by a schedule chain or a mutual link
        /// end up in the same block. The caller must add the origin to _tempCheckedBlockNodes
        /// first.
        /// </summary>
        private void AddBlockNode(RouteStationBlock block, RouteStationPathNode node)
        {
            if (node.IsStationNode) block.Nodes.Add(node);

            var connections = node.Connections;
            for (var index = 0; index < connections.Count; index++)
            {
                var connection = connections[index];
                var nextNode = connection.ToPathNode;

                if (!_tempCheckedBlockNodes.Add(nextNode)) continue;

                AddBlockNode(block, nextNode);
            }
        }

        /// <summary>
        /// The new connection uses the schedule's travel-time value for this ordered station pair,
        /// creating the distance-based estimate on first use.
        /// </summary>
        private void AddScheduleConnection(VehicleSchedule schedule, RouteStationPathNode node, RouteStationPathNode connectedNode)
        {
            node.AddConnection(CreateConnection(connectedNode, GetScheduleConnectionValue(schedule, node, connectedNode)));
        }

        /// <summary>
        /// Unlike RemoveLocations, this keeps the schedule's now-empty list entry, because the
        /// schedule is about to be rebuilt rather than dropped.
        /// </summary>
        private void ClearLocations(VehicleSchedule schedule)
        {
            if (!_scheduleToEmptyLocations.TryGetValue(schedule, out var locations)) return;

            for (var index = 0; index < locations.Count; index++)
            {
                var location = locations[index];
                _emptyLocationToSchedules[location].QuickRemove(schedule);
            }

            _scheduleToEmptyLocations[schedule].Clear();
        }

        /// <summary>
        /// Removes only this node's outgoing links to other station nodes; links from schedule
        /// nodes and incoming links are kept. The reverse loop keeps indices that are still to be
        /// visited valid while removing.
        /// </summary>
        private void ClearMutualStationNodes(RouteStationPathNode node)
        {
            var connections = node.Connections;
            for (var index = connections.Count - 1; index >= 0; index--)
            {
                var connection = connections[index];
                var connectedNode = connection.ToPathNode;

                if (connectedNode.IsStationNode) node.RemoveConnectionWith(connectedNode);
            }
        }

        /// <summary>
        /// The first time a schedule is seen, this only creates its node list. Afterwards it
        /// detaches the old nodes from their stations, unlinks the schedule from its stations
        /// (dirtying their blocks) and clears its empty locations. Learned travel and waiting times
        /// are kept across rebuilds.
        /// </summary>
        private void ClearSchedule(VehicleSchedule schedule)
        {
            if (!_scheduleToNodes.ContainsKey(schedule))
            {
                _scheduleToNodes[schedule] = new UniqueList<RouteStationPathNode>();
                return;
            }

            RemoveScheduleNodes(_scheduleToNodes[schedule]);
            RemoveScheduleWithStationsLink(schedule);
            ClearLocations(schedule);
        }

        /// <summary>
        /// Builds the block reachable from originNode, then registers it; a second registration of
        /// the same block throws.
        /// </summary>
        private void CreateBlock(RouteStationPathNode originNode)
        {
            var block = CreateBlock();
            Fill(block, originNode);

            if (!_blocks.Add(block)) throw new InvalidOperationException("Can't register block twice.");

            if (DebugSettings.CargoRouteStationBlocks) Debug.Log($"Block {StringHelper.Colorify(block.Id.ToString(), block.Color)} created");
        }

        /// <summary>
        /// Color comes from the id, so the same id always maps to the same hue.
        /// </summary>
        private RouteStationBlock CreateBlock()
        {
            var block = new RouteStationBlock();

            block.Id = ++_lastBlockId;
            block.Color = GetNextColor(block.Id);

            return block;
        }

        /// <summary>
        /// Used for fixed-cost links such as the zero-length unload and mutual-station connections.
        /// </summary>
        private RouteStationConnection CreateConnection(RouteStationPathNode toNode, float length)
        {
            var connectionValue = new RouteStationConnectionValue
            {
                Length = length
            };
            return CreateConnection(toNode, connectionValue);
        }

        private RouteStationConnection CreateConnection(RouteStationPathNode toNode, RouteStationConnectionValue value)
        {
            return new RouteStationConnection(value)
            {
                ToPathNode = toNode
            };
        }

        /// <summary>
        /// connectWithStation (set by an unload subtask) adds a zero-cost link from this node to
        /// the station node. connectStationWithNode (set by a load subtask) adds a station-to-node
        /// link weighted by the schedule's waiting time. The schedule and station are recorded
        /// against each other, and the station node's block is dirtied because its connectivity
        /// changed.
        /// </summary>
        private RouteStationPathNode CreateNewScheduleNode(VehicleStation vehicleStation, VehicleSchedule schedule, bool connectWithStation, bool connectStationWithNode)
        {
            var node = new RouteStationPathNode();
            var stationNode = GetStationPathNode(vehicleStation);

            node.VehicleStation = vehicleStation;
            node.VehicleSchedule = schedule;
            // Requires the entry created by InvalidateTransportedItems(schedule);
            // InvalidateSchedule calls that before building any node, otherwise the indexer throws
            // KeyNotFoundException.
            node.TransportableItems = _scheduleToTransportedItems[schedule];

            if (connectWithStation) node.AddConnection(CreateConnection(stationNode, 0));

            if (connectStationWithNode) stationNode.AddConnection(CreateConnection(node, GetWaitingValue(schedule)));

            if (!_scheduleToStations.ContainsKey(schedule)) _scheduleToStations[schedule] = new UniqueList<VehicleStation>();
            _scheduleToStations[schedule].Add(vehicleStation);

            if (!_stationToSchedules.ContainsKey(vehicleStation)) _stationToSchedules[vehicleStation] = new UniqueList<VehicleSchedule>();
            _stationToSchedules[vehicleStation].Add(schedule);

            MarkDirtyBlock(stationNode);

            return node;
        }

        private RouteStationPathNode CreateNewStationNode(VehicleStation vehicleStation)
        {
            return new RouteStationPathNode
            {
                VehicleStation = vehicleStation
            };
        }

        /// <summary>
        /// If a collected node already belongs to another block, that block is dissolved through
        /// MarkDirtyBlock and its nodes are requeued before the node is moved into the new block.
        /// The finally block empties the visited set even when an exception escapes.
        /// </summary>
        private void Fill(RouteStationBlock block, RouteStationPathNode originNode)
        {
            try
            {
                // Just in case
                block.Nodes.Clear();

                _tempCheckedBlockNodes.Add(originNode);
                AddBlockNode(block, originNode);

                var nodes = block.Nodes;
                for (var index = 0; index < nodes.Count; index++)
                {
                    var node = nodes[index];
                    if (node.Block != null) MarkDirtyBlock(node);

                    node.Block = block;
                }
            }
            finally
            {
                _tempCheckedBlockNodes.Clear();
            }
        }

        /// <summary>
        /// Appends the vehicle's cached items. A vehicle not yet processed by
        /// InvalidateTransportedItems contributes nothing.
        /// </summary>
        private void FillTransportedItems(UniqueList<Item> transportedItems, Vehicle vehicle)
        {
            if (!_vehicleToTransportedItems.TryGetValue(vehicle, out var items)) return;

            for (var index = 0; index < items.Count; index++)
            {
                transportedItems.Add(items[index]);
            }
        }

        private float GetDistance(RouteStationPathNode fromNode, RouteStationPathNode toNode)
        {
            // Manhattan distance formula.
            var fromPosition = fromNode.VehicleStation.Position;
            var toPosition = toNode.VehicleStation.Position;
            // Example: from (0,0,0) to (3,2,4) gives 3 + 2 × 1.236 + 4 = 9.472, then ×2 = 18.944.
            return (Mathf.Abs(toPosition.X - fromPosition.X) + Mathf.Abs(toPosition.Y - fromPosition.Y) * _heightMultiplier + Mathf.Abs(toPosition.Z - fromPosition.Z)) * 2;
        }

        private Color GetNextColor(int id)
        {
            // The hue advances by 0.23 per id and wraps: id 1 gives 0.23, and id 5 gives 1.15 % 1
            // = 0.15.
            return Color.HSVToRGB((id * 0.23f) % 1, 1, 1);
        }

        /// <summary>
        /// Returns the cached value for this ordered station pair. Otherwise it seeds the value
        /// with distance divided by the vehicle's velocity limit, or 50 when the schedule has no
        /// vehicle; for the 18.944 example at limit 50, that is about 0.379. The schedule's table
        /// must already exist.
        /// </summary>
        private RouteStationConnectionValue GetScheduleConnectionValue(VehicleSchedule schedule, RouteStationPathNode fromNode, RouteStationPathNode toNode)
        {
            var stationIdPair = new StationIdPair(fromNode.VehicleStation, toNode.VehicleStation);
            var transportsTimeValues = _scheduleTransportTime[schedule];

            if (transportsTimeValues.TryGetValue(stationIdPair, out var value)) return value;

            var velocityLimit = schedule.Vehicle != null ? schedule.Vehicle.VelocityLimit : 50;
            value = new RouteStationConnectionValue
            {
                Length = GetDistance(fromNode, toNode) / velocityLimit
            };
            transportsTimeValues[stationIdPair] = value;

            return value;
        }

        /// <summary>
        /// Lazily creates one value per schedule starting at DefaultWaitingTime (60).
        /// </summary>
        private RouteStationConnectionValue GetWaitingValue(VehicleSchedule schedule)
        {
            if (!_scheduleWaitingTime.TryGetValue(schedule, out var value))
            {
                value = new RouteStationConnectionValue
                {
                    Length = DefaultWaitingTime
                };
                _scheduleWaitingTime[schedule] = value;
            }

            return value;
        }

        /// <summary>
        /// Seeds the route membership maps from current state and queues every vehicle, including
        /// those without a route.
        /// </summary>
        private void InitializeVehicles()
        {
            var vehicles = LazyManager<VehicleManager>.Current.GetAll();
            for (var index = 0; index < vehicles.Count; index++)
            {
                var vehicle = vehicles[index];
                var route = vehicle.Route;
                MarkDirty(vehicle);

                if (route == null) continue;

                if (!_routeToVehicles.ContainsKey(route)) _routeToVehicles[route] = new UniqueList<Vehicle>();
                _routeToVehicles[route].Add(vehicle);
                _vehicleToRoute[vehicle] = route;
            }
        }

        /// <summary>
        ///     Invalidates all blocks.
        /// </summary>
        private void InvalidateBlocks()
        {
            // Nodes that were given a block earlier in this pass, and any non-station nodes, are
            // skipped. Count is re-read on each iteration, so nodes requeued by Fill during the
            // loop are handled before the queue is cleared.
            if (_dirtyBlockNodes.Count > 0)
            {
                if (DebugSettings.CargoRouteStationBlocks) Debug.Log($"Invalidating {_dirtyBlockNodes.Count} dirty connections");

                for (var index = 0; index < _dirtyBlockNodes.Count; index++)
                {
                    var stationPathNode = _dirtyBlockNodes[index];
                    if (stationPathNode.Block != null || !stationPathNode.IsStationNode) continue;

                    CreateBlock(stationPathNode);
                }

                _dirtyBlockNodes.Clear();
            }
        }

        /// <summary>
        /// Records the link in both directions, creating each list on first use.
        /// </summary>
        private void InvalidateEmptyLocation(VehicleSchedule schedule, VehicleStationLocation location)
        {
            if (!_scheduleToEmptyLocations.TryGetValue(schedule, out var scheduleLocations))
                _scheduleToEmptyLocations[schedule] = scheduleLocations = new UniqueList<VehicleStationLocation>();
            scheduleLocations.Add(location);

            if (!_emptyLocationToSchedules.TryGetValue(location, out var locationSchedules))
                _emptyLocationToSchedules[location] = locationSchedules = new UniqueList<VehicleSchedule>();
            locationSchedules.Add(schedule);
        }

        /// <summary>
        /// A dead route removes its schedule. Otherwise the route is represented by its first
        /// vehicle's schedule. If that schedule changed, the old one is unmapped and queued;
        /// because _routeToSchedule already points at the new schedule, the old one then fails
        /// IsValidSchedule and is removed.
        /// </summary>
        private void InvalidateRoute(VehicleRoute route)
        {
            if (route.IsDead)
            {
                TryRemoveRoute(route);
                return;
            }

            var schedule = route.Vehicles[0].Schedule;
            if (_routeToSchedule.TryGetValue(route, out var oldSchedule) && schedule != oldSchedule)
            {
                _scheduleToRoute.Remove(oldSchedule);
                MarkDirty(oldSchedule);
            }

            _routeToSchedule[route] = schedule;
            _scheduleToRoute[schedule] = route;

            MarkDirty(schedule);
        }

        private void InvalidateRoutes()
        {
            if (_dirtyRoutes.Count > 0)
            {
                for (var index = 0; index < _dirtyRoutes.Count; index++)
                {
                    InvalidateRoute(_dirtyRoutes[index]);
                }

                _dirtyRoutes.Clear();
            }
        }

        /// <summary>
        ///     Invalidates one given schedule.
        /// </summary>
        private void InvalidateSchedule(VehicleSchedule schedule)
        {
            // A schedule that is not its route's representative, or that has no station stop
            // supporting routed items, is torn down instead of rebuilt.
            if (!IsValidSchedule(schedule))
            {
                TryRemoveSchedule(schedule);
                return;
            }

            RouteStationPathNode firstNode = null;
            RouteStationPathNode previousNode = null;

            ClearSchedule(schedule);
            InvalidateTransportedItems(schedule);

            if (!_scheduleTransportTime.ContainsKey(schedule)) _scheduleTransportTime[schedule] = new Dictionary<StationIdPair, RouteStationConnectionValue>();

            var tasks = schedule.GetTasks();
            // BackAndForth visits tasks 0..n-1 and then back down without repeating the ends. For
            // n = 4, the visit count is 6 and the indices are 0,1,2,3,2,1. For n = 1, the count is
            // 0, so no node is built.
            var taskCounts = schedule.TraverseOrder == VehicleScheduleTraverseOrder.BackAndForth ? tasks.Count * 2 - 2 : tasks.Count;
            for (var taskIndex = 0; taskIndex < taskCounts; taskIndex++)
            {
                var resultIndex = taskIndex < tasks.Count ? taskIndex : tasks.Count * 2 - 2 - taskIndex;
                if (!(tasks[resultIndex] is VehicleStationTask stationTask)) continue;

                var location = stationTask.Destination.Location;
                var vehicleStation = location.VehicleStation;

                if (IsValidVehicleStation(vehicleStation))
                {
                    var subTasks = stationTask.GetSubTasks();

                    var connectWithStation = false;
                    var connectStationWithNode = false;
                    for (var index = 0; index < subTasks.Count; index++)
                    {
                        var subTask = subTasks[index];
                        if (subTask is UnloadTask) connectWithStation = true;
                        else if (subTask is LoadTask) connectStationWithNode = true;
                    }

                    RouteStationPathNode node;

                    // Consecutive stops at the same station share one node, which gains the extra
                    // load or unload links, so a station repeated back to back adds no
                    // self-connection.
                    if (previousNode?.VehicleStation == vehicleStation) node = ModifyScheduleNode(previousNode, connectWithStation, connectStationWithNode);
                    else node = CreateNewScheduleNode(vehicleStation, schedule, connectWithStation, connectStationWithNode);

                    if (firstNode == null) firstNode = node;

                    if (previousNode != null && previousNode != node) AddScheduleConnection(schedule, previousNode, node);

                    if (!_scheduleToNodes.ContainsKey(schedule)) _scheduleToNodes[schedule] = new UniqueList<RouteStationPathNode>();
                    _scheduleToNodes[schedule].Add(node);

                    previousNode = node;
                }
                else if (vehicleStation == null || vehicleStation.IsDestroyed) InvalidateEmptyLocation(schedule, location);
            }

            // Closes the cycle from the last node back to the first. In the n = 4 back-and-forth
            // example, the last visit is index 1, so index 1's node links to index 0's node.
            if (previousNode != null && previousNode != firstNode) AddScheduleConnection(schedule, previousNode, firstNode);

            MarkDirtyCachedStations(schedule);
        }

        /// <summary>
        ///     Invalidates all schedules.
        /// </summary>
        private void InvalidateSchedules()
        {
            if (_dirtySchedules.Count > 0)
            {
                for (var index = 0; index < _dirtySchedules.Count; index++)
                {
                    InvalidateSchedule(_dirtySchedules[index]);
                }

                _dirtySchedules.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the station node's outgoing mutual links from the station's current mutual set
        /// and refreshes its cached paths.
        /// </summary>
        private void InvalidateStation(VehicleStation changedStation)
        {
            if (!_stationToNode.TryGetValue(changedStation, out var node)) return;

            ClearMutualStationNodes(node);
            LinkWithMutualStationNodes(changedStation, node);
            LazyManager<CachedRoutePathfinder>.Current.MarkDirty(changedStation);
        }

        /// <summary>
        /// Collects the union of items for the schedule's vehicle, or for every vehicle on its
        /// route. It reads the per-vehicle caches, which Invalidate refreshes earlier in the same
        /// call.
        /// </summary>
        private void InvalidateTransportedItems(VehicleSchedule schedule)
        {
            if (!_scheduleToTransportedItems.TryGetValue(schedule, out var transportedItems))
                _scheduleToTransportedItems[schedule] = transportedItems = new UniqueList<Item>();

            transportedItems.Clear();

            var route = schedule.Vehicle.Route;
            if (route == null)
            {
                FillTransportedItems(transportedItems, schedule.Vehicle);
                return;
            }

            var vehicles = route.Vehicles;
            for (var index = 0; index < vehicles.Count; index++)
            {
                FillTransportedItems(transportedItems, vehicles[index]);
            }
        }

        /// <summary>
        /// For each unit, takes its storage's item if set; otherwise it adds the item of every
        /// storage StorageManager returns for the unit's asset id.
        /// </summary>
        private void InvalidateTransportedItems(Vehicle vehicle)
        {
            if (!_vehicleToTransportedItems.TryGetValue(vehicle, out var transportedItems))
                _vehicleToTransportedItems[vehicle] = transportedItems = new UniqueList<Item>();

            transportedItems.Clear();

            var units = vehicle.Units;
            for (var unitIndex = 0; unitIndex < units.Count; unitIndex++)
            {
                var unit = units[unitIndex];
                var unitStorage = unit.Storage;
                var unitItem = unitStorage?.Item;

                if (unitItem != null) transportedItems.Add(unitItem);
                else
                {
                    var unitStorages = LazyManager<StorageManager>.Current.GetStorages(unit.AssetId);
                    for (var storageIndex = 0; storageIndex < unitStorages.Count; storageIndex++)
                    {
                        transportedItems.Add(unitStorages[storageIndex].Item);
                    }
                }
            }
        }

        /// <summary>
        /// Disabled or wrecked vehicles are removed. Others refresh their items and queue their
        /// route if they have one, or their own schedule if not.
        /// </summary>
        private void InvalidateVehicle(Vehicle vehicle)
        {
            var route = vehicle.Route;
            if (!IsValidVehicle(vehicle))
            {
                TryRemoveVehicle(vehicle);
                return;
            }

            InvalidateTransportedItems(vehicle);

            if (route != null) MarkDirty(route);
            else MarkDirty(vehicle.Schedule);
        }

        private void InvalidateVehicles()
        {
            if (_dirtyVehicles.Count > 0)
            {
                for (var index = 0; index < _dirtyVehicles.Count; index++)
                {
                    InvalidateVehicle(_dirtyVehicles[index]);
                }

                _dirtyVehicles.Clear();
            }
        }

        /// <summary>
        /// Returns true only if the schedule represents its route (or has no mapped route) and at
        /// least one station task targets a station supporting routed items. That station does not
        /// have to be built.
        /// </summary>
        private bool IsValidSchedule(VehicleSchedule schedule)
        {
            var route = schedule.Vehicle.Route;
            if (route != null && _routeToSchedule.TryGetValue(route, out var oldSchedule) && schedule != oldSchedule) return false;

            var tasks = schedule.GetTasks();
            for (var index = 0; index < tasks.Count; index++)
            {
                var task = tasks[index];
                if (!(task is VehicleStationTask stationTask)) continue;

                var vehicleStation = stationTask.Destination.Location.VehicleStation;
                if (vehicleStation != null && vehicleStation.IsSupportedRoutedItems) return true;
            }

            return false;
        }

        private bool IsValidVehicle(Vehicle vehicle)
        {
            return vehicle.IsEnabled && !vehicle.IsWrecked;
        }

        private bool IsValidVehicleStation(VehicleStation vehicleStation)
        {
            return vehicleStation != null && vehicleStation.IsBuilt && vehicleStation.IsSupportedRoutedItems;
        }

        /// <summary>
        /// Adds zero-cost links both ways with each mutual station that already has a node. A
        /// mutual station without a node is linked later, when its own GetStationPathNode call runs
        /// this method. A mutual station's paths are marked dirty only when its side actually gains
        /// a link.
        /// </summary>
        private void LinkWithMutualStationNodes(VehicleStation station, RouteStationPathNode node)
        {
            foreach (var mutualStation in station.MutualWarehouseStations)
            {
                if (!_stationToNode.TryGetValue(mutualStation, out var mutualStationNode)) continue;

                if (!mutualStationNode.HasConnectionWith(node))
                {
                    mutualStationNode.AddConnection(CreateConnection(node, 0));
                    LazyManager<CachedRoutePathfinder>.Current.MarkDirty(mutualStation);
                }

                node.AddConnection(CreateConnection(mutualStationNode, 0));
            }
        }

        /// <summary>
        /// Every MarkDirty overload also invalidates the pathfinder's paths immediately, before
        /// Invalidate rebuilds the graph.
        /// </summary>
        private void MarkDirty(Vehicle vehicle)
        {
            _dirtyVehicles.Add(vehicle);
            LazyManager<CachedRoutePathfinder>.Current.MarkDirtyPath();
        }

        private void MarkDirty(VehicleSchedule schedule)
        {
            _dirtySchedules.Add(schedule);
            LazyManager<CachedRoutePathfinder>.Current.MarkDirtyPath();
        }

        private void MarkDirty(VehicleRoute vehicleRoute)
        {
            _dirtyRoutes.Add(vehicleRoute);
            LazyManager<CachedRoutePathfinder>.Current.MarkDirtyPath();
        }

        /// <summary>
        /// A node that is already in a block dissolves the whole block, which requeues all its
        /// nodes. A node with no block is queued on its own.
        /// </summary>
        private void MarkDirtyBlock(RouteStationPathNode node)
        {
            var block = node.Block;
            if (block != null)
            {
                TryRemoveBlock(block);
                return;
            }

            _dirtyBlockNodes.Add(node);
        }

        private void MarkDirtyCachedStations(VehicleSchedule schedule)
        {
            if (_scheduleToStations.TryGetValue(schedule, out var stations))
            {
                for (var index = 0; index < stations.Count; index++)
                {
                    LazyManager<CachedRoutePathfinder>.Current.MarkDirty(stations[index]);
                }
            }
        }

        /// <summary>
        /// Adds the load and unload links for a stop merged into the previous node at the same
        /// station.
        /// </summary>
        private RouteStationPathNode ModifyScheduleNode(RouteStationPathNode node, bool connectWithStation, bool connectStationWithNode)
        {
            var stationNode = GetStationPathNode(node.VehicleStation);

            if (connectWithStation) node.AddConnection(CreateConnection(stationNode, 0));

            if (connectStationWithNode) stationNode.AddConnection(CreateConnection(node, GetWaitingValue(node.VehicleSchedule)));

            return node;
        }

        /// <summary>
        /// Drops a deleted location from both empty-location maps so no schedule is rebuilt for it
        /// later.
        /// </summary>
        private void OnLocationRemoving(VehicleDestinationLocation location)
        {
            if (!(location is VehicleStationLocation vehicleStationLocation)) return;
            if (!_emptyLocationToSchedules.TryGetValue(vehicleStationLocation, out var locationSchedules)) return;

            for (var index = 0; index < locationSchedules.Count; index++)
            {
                var schedule = locationSchedules[index];
                _scheduleToEmptyLocations[schedule].QuickRemove(vehicleStationLocation);
            }

            _emptyLocationToSchedules.Remove(vehicleStationLocation);
        }

        private void OnMutualStationsChanged(VehicleStation changedStation)
        {
            InvalidateStation(changedStation);
        }

        private void OnRouteChanged(Vehicle vehicle, VehicleRoute route)
        {
            MarkDirty(vehicle);
            MarkDirty(route);
        }

        private void OnRouteCreated(VehicleRoute route)
        {
            MarkDirty(route);
        }

        /// <summary>
        /// Moves the vehicle between route memberships. The old route is rebuilt when it loses its
        /// last tracked vehicle, or when this vehicle's schedule was the one representing it, so
        /// another vehicle's schedule can take over.
        /// </summary>
        private void OnRouteSet(Vehicle vehicle, VehicleRoute route)
        {
            // Change connection to the other route.
            if (_vehicleToRoute.TryGetValue(vehicle, out var oldRoute) && oldRoute != route)
            {
                _routeToVehicles.TryGetValue(oldRoute, out var oldRouteVehicles);
                _routeToSchedule.TryGetValue(oldRoute, out var oldRouteSchedule);

                oldRouteVehicles?.QuickRemove(vehicle);

                if (oldRouteVehicles?.Count == 0 || oldRouteSchedule == vehicle.Schedule) MarkDirty(oldRoute);

                _vehicleToRoute.Remove(vehicle);
            }

            if (route != null)
            {
                if (!_routeToVehicles.ContainsKey(route)) _routeToVehicles[route] = new UniqueList<Vehicle>();

                _routeToVehicles[route].Add(vehicle);
                _vehicleToRoute[vehicle] = route;
            }

            MarkDirty(vehicle);
        }

        /// <summary>
        /// The cast holds because only GetStationPathNode subscribes, and it does so with a
        /// VehicleStation. Unsubscribing first stops further events for this station.
        /// </summary>
        private void OnStationRemoving(Building station)
        {
            var vehicleStation = (VehicleStation) station;
            vehicleStation.Removing -= OnStationRemoving;
            vehicleStation.MutualStationsChanged -= OnMutualStationsChanged;

            TryRemoveStation(vehicleStation);
        }

        private void OnVehicleChanged(Vehicle vehicle, VehicleManagerChangedEventType eventType)
        {
            MarkDirty(vehicle);
        }

        /// <summary>
        /// When a location's station becomes valid, the schedules that had recorded the location as
        /// empty are rebuilt so the stop is included.
        /// </summary>
        private void OnDestinationBuildingLocationChanged(VehicleDestinationLocation location)
        {
            if (!(location is VehicleStationLocation vehicleStationLocation)) return;

            if (vehicleStationLocation.VehicleStation == null || !IsValidVehicleStation(vehicleStationLocation.VehicleStation)) return;
            if (!_emptyLocationToSchedules.TryGetValue(vehicleStationLocation, out var locationSchedules)) return;

            for (var index = 0; index < locationSchedules.Count; index++)
            {
                MarkDirty(locationSchedules[index]);
            }
        }

        /// <summary>
        /// Unlike ClearLocations, this drops the schedule's key entirely; it is used when the
        /// schedule is removed for good.
        /// </summary>
        private void RemoveLocations(VehicleSchedule schedule)
        {
            if (!_scheduleToEmptyLocations.TryGetValue(schedule, out var locations)) return;

            for (var index = 0; index < locations.Count; index++)
            {
                var location = locations[index];
                _emptyLocationToSchedules[location].QuickRemove(schedule);
            }

            _scheduleToEmptyLocations.Remove(schedule);
        }

        /// <summary>
        /// Detaches each schedule node from its station node's outgoing (load) links and then
        /// forgets the nodes.
        /// </summary>
        private void RemoveScheduleNodes(UniqueList<RouteStationPathNode> nodes)
        {
            for (var index = 0; index < nodes.Count; index++)
            {
                var node = nodes[index];
                RemoveStationConnection(node.VehicleStation, node);
            }

            nodes.Clear();
        }

        /// <summary>
        /// Each station's block is dirtied because the schedule links that joined stations are
        /// disappearing.
        /// </summary>
        private void RemoveScheduleWithStationsLink(VehicleSchedule schedule)
        {
            if (_scheduleToStations.TryGetValue(schedule, out var stations))
            {
                for (var index = 0; index < stations.Count; index++)
                {
                    var station = stations[index];

                    if (_stationToNode.TryGetValue(station, out var node)) MarkDirtyBlock(node);

                    _stationToSchedules[station].QuickRemove(schedule);
                }

                _scheduleToStations.Remove(schedule);
            }
        }

        private void RemoveStationConnection(VehicleStation station, RouteStationPathNode node)
        {
            // The null-conditional call covers a station that GetStationPathNode now rejects as
            // invalid.
            var stationNode = GetStationPathNode(station);
            stationNode?.RemoveConnectionWith(node);
        }

        private void ShowTravelTiming(Vehicle vehicle, VehicleStation vehicleStation, float travelTime, float delta)
        {
            var text = $"Travel timings [{travelTime:F2} s] [Δ {delta:F2} s]";
            FloatingHint.ShowHint(text, vehicleStation.HintPosition, Color.white, new PanelColor(Color.black, 0.4f));
            Debug.Log(text, vehicle.gameObject);
        }

        private void ShowWaitTiming(Vehicle vehicle, RouteStationConnectionValue waitTimeValue, float delta)
        {
            Debug.Log($"Update wait time [{vehicle.Name} vehicle] [{delta:F2} delta secs] [{waitTimeValue.Length} wait secs]");
        }

        /// <summary>
        /// Throws if the block is not registered. Its nodes lose their block and are requeued for
        /// rebuilding.
        /// </summary>
        private void TryRemoveBlock(RouteStationBlock block)
        {
            if (!_blocks.QuickRemove(block)) throw new InvalidOperationException("Can't unregister block twice.");

            var blockNodes = block.Nodes;
            for (var index = 0; index < blockNodes.Count; index++)
            {
                var node = blockNodes[index];
                node.Block = null;

                _dirtyBlockNodes.Add(node);
            }
        }

        /// <summary>
        /// Only a route whose schedule was mapped has anything to remove.
        /// </summary>
        private void TryRemoveRoute(VehicleRoute route)
        {
            if (_routeToSchedule.TryGetValue(route, out var schedule))
            {
                _scheduleToRoute.Remove(schedule);
                TryRemoveSchedule(schedule);
            }
        }

        /// <summary>
        /// Returns early for a schedule never built. Unlike ClearSchedule, this also discards the
        /// learned waiting and travel times and the transported items.
        /// </summary>
        private void TryRemoveSchedule(VehicleSchedule schedule)
        {
            if (!_scheduleToNodes.ContainsKey(schedule)) return;

            MarkDirtyCachedStations(schedule);

            RemoveScheduleNodes(_scheduleToNodes[schedule]);
            RemoveScheduleWithStationsLink(schedule);
            RemoveLocations(schedule);

            if (_scheduleWaitingTime.ContainsKey(schedule)) _scheduleWaitingTime.Remove(schedule);
            if (_scheduleToTransportedItems.ContainsKey(schedule)) _scheduleToTransportedItems.Remove(schedule);

            _scheduleToNodes.Remove(schedule);
            _scheduleTransportTime.Remove(schedule);
        }

        /// <summary>
        /// Mutual links are created in both directions, so scanning the station node's outgoing
        /// links finds every station node that points back to it. Each schedule using the station
        /// is rebuilt through its route if mapped, otherwise directly. The block is dissolved, and
        /// the node is dropped from both the station map and the pending block queue.
        /// </summary>
        private void TryRemoveStation(VehicleStation station)
        {
            if (!_stationToNode.TryGetValue(station, out var stationNode)) return;

            LazyManager<CachedRoutePathfinder>.Current.MarkDirty(station);

            var stationConnections = stationNode.Connections;
            for (var index = 0; index < stationConnections.Count; index++)
            {
                var connection = stationConnections[index];
                var connectedNode = connection.ToPathNode;
                if (connectedNode.IsStationNode) connectedNode.RemoveConnectionWith(stationNode);
            }

            if (_stationToSchedules.TryGetValue(station, out var stationSchedules))
            {
                for (var index = 0; index < stationSchedules.Count; index++)
                {
                    var schedule = stationSchedules[index];
                    if (_scheduleToRoute.TryGetValue(schedule, out var route)) MarkDirty(route);
                    else MarkDirty(schedule);

                    _scheduleToStations[schedule].QuickRemove(station);
                }

                _stationToSchedules.Remove(station);
            }

            if (stationNode.Block != null) TryRemoveBlock(stationNode.Block);

            _stationToNode.Remove(station);
            _dirtyBlockNodes.QuickRemove(stationNode);
        }

        /// <summary>
        /// The route, if mapped, is requeued so another vehicle's schedule can represent it. The
        /// vehicle's own schedule is removed and dropped from the dirty queue; InvalidateSchedules
        /// runs after vehicles, so it would otherwise rebuild the schedule.
        /// </summary>
        private void TryRemoveVehicle(Vehicle vehicle)
        {
            var schedule = vehicle.Schedule;

            if (vehicle.Route != null && _routeToSchedule.ContainsKey(vehicle.Route))
            {
                MarkDirty(vehicle.Route);
            }

            TryRemoveSchedule(schedule);

            if (_vehicleToTransportedItems.ContainsKey(vehicle)) _vehicleToTransportedItems.Remove(vehicle);
            if (_dirtySchedules.Contains(schedule)) _dirtySchedules.QuickRemove(schedule);
        }

        /// <summary>
        /// Ordered key of two station ids, so A to B and B to A are separate entries.
        /// </summary>
        private readonly struct StationIdPair : IEquatable<StationIdPair>
        {
            private readonly int _sourceStationId;
            private readonly int _targetStationId;

            public StationIdPair(VehicleStation source, VehicleStation target)
            {
                _sourceStationId = source.Id;
                _targetStationId = target.Id;
            }

            public bool Equals(StationIdPair other)
            {
                return _sourceStationId == other._sourceStationId && _targetStationId == other._targetStationId;
            }

            public override bool Equals(object obj)
            {
                return obj is StationIdPair other && Equals(other);
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(_sourceStationId, _targetStationId);
            }
        }

        /// <summary>
        /// Captures the world time at construction. The default value has a null station, so
        /// IsValid is false until the first stop is recorded.
        /// </summary>
        private struct StationStopTime
        {
            public VehicleStation Station;
            public float StopTime;

            public StationStopTime(VehicleStation station)
            {
                Station = station;
                StopTime = LazyManager<TimeManager>.Current.WorldTime;
            }

            public bool IsValid => Station != null && Station.IsBuilt;
        }
    }
}
