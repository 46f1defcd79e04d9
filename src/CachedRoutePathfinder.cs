/*
 * Keeps one CargoRoute per item, source station and target station, and finds each route's station
 * path lazily. GetDelayedRoute returns the cached route, or creates one and queues it as waiting.
 * OnUpdate retries one waiting route per frame in round-robin order, and callers can also retry
 * all waiting routes or only those that start at one station. When a path is found, the route
 * records its stations and each of those stations indexes back to it, so MarkDirty on a station
 * clears and requeues every route through it. The node graph in RoutePathNodeManager is
 * invalidated lazily through a dirty flag, which is checked before routes are retried.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel
{
    public class CachedRoutePathfinder : LazyManager<CachedRoutePathfinder>, IStateSerializable
    {
        /// <summary>
        /// Maps item, source and target ids to the one route instance for that triple; entries are
        /// dropped only in RemoveRoute.
        /// </summary>
        private readonly Dictionary<CacheKey, CargoRoute> _cacheToRoute = new Dictionary<CacheKey, CargoRoute>();
        /// <summary>
        /// Routes still waiting for a path; OnUpdate walks this list one entry per frame.
        /// </summary>
        private readonly UniqueList<CargoRoute> _delayedRoutes = new UniqueList<CargoRoute>();
        /// <summary>
        /// Waiting routes grouped by their source station, so TryInvalidateStationDirtyRoutes can
        /// retry only the routes that start at one station.
        /// </summary>
        private readonly Dictionary<VehicleStation, UniqueList<CargoRoute>> _stationToDirtyRoutes = 
            new Dictionary<VehicleStation, UniqueList<CargoRoute>>();
        /// <summary>
        /// Reverse index from each station on a found path to the routes that pass through it; the
        /// lists come from a pool and are disposed when MarkDirty clears a station.
        /// </summary>
        private readonly Dictionary<VehicleStation, PooledUniqueList<CargoRoute>> _stationToRoutes =
            new Dictionary<VehicleStation, PooledUniqueList<CargoRoute>>();

        /// <summary>
        /// Reused buffer that FindImmediately fills and FillRoute reads straight away.
        /// </summary>
        private readonly List<RouteStationPathNode> _tempPathNodes = new List<RouteStationPathNode>();
        /// <summary>
        /// Round-robin cursor into _delayedRoutes; it is kept across frames and wrapped modulo the
        /// current count.
        /// </summary>
        private int _index;
        /// <summary>
        /// Set when stations or registered items change, and consumed by TryInvalidatePath.
        /// </summary>
        private bool _pathIsDirty;

        /// <summary>
        /// Repeated calls with the same triple return the same instance, so a caller can hold a
        /// route and see its PathExist change once a later update finds a path. A newly created
        /// route starts without stations and is queued.
        /// </summary>
        public CargoRoute GetDelayedRoute(Item item, VehicleStation fromStation, VehicleStation toStation)
        {
            var key = new CacheKey(item, fromStation, toStation);

            if (!_cacheToRoute.TryGetValue(key, out var route))
            {
                route = CreateDelayedRoute(item, fromStation, toStation);
            }

            return route;
        }

        /// <summary>
        /// Invalidates the node graph whether or not the dirty flag is set, then retries every
        /// waiting route. The loop runs backwards because TryInvalidateRoute can remove the route
        /// it is visiting from the list.
        /// </summary>
        public void InvalidateDelayedRoutes()
        {
            RoutePathNodeManager.Current.Invalidate();

            for (var i = _delayedRoutes.Count - 1; i >= 0; i--)
            {
                var route = _delayedRoutes[i];

                TryInvalidatePath();
                TryInvalidateRoute(route);
            }
        }

        /// <summary>
        /// Every route that had a path through the station is cleared and requeued, then the
        /// station's index entry is disposed and removed, because those routes are indexed again
        /// only after a new path is found. The path flag is set even when no route used the
        /// station.
        /// </summary>
        public void MarkDirty(VehicleStation station)
        {
            if (_stationToRoutes.TryGetValue(station, out var routes))
            {
                for (var i = 0; i < routes.Count; i++)
                {
                    MarkDirtyRoute(routes[i]);
                }

                // Dispose hands the pooled list back, so the entry must also be removed to keep
                // later lookups from reaching a returned list.
                routes.Dispose();
                _stationToRoutes.Remove(station);
            }

            _pathIsDirty = true;
        }

        public void MarkDirtyPath()
        {
            _pathIsDirty = true;
        }

        /// <summary>
        /// Consumes no data on load and only retries all routes against the loaded world.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            InvalidateDelayedRoutes();
        }

        /// <summary>
        /// Retries only the waiting routes that start at the given station. A route that already
        /// has a path is just dropped from the station list. Any other route goes through
        /// TryInvalidateRoute, which removes it if a station is gone, fills it if a path is found,
        /// or leaves it queued.
        /// </summary>
        public void TryInvalidateStationDirtyRoutes(VehicleStation station)
        {
            if (!_stationToDirtyRoutes.TryGetValue(station, out var list))
            {
                return;
            }

            TryInvalidatePath();

            for (var i = list.Count - 1; i >= 0; i--)
            {
                var route = list[i];

                if (route.PathExist)
                {
                    list.QuickRemove(route);
                }
                else
                {
                    TryInvalidateRoute(route);
                }
            }
        }

        /// <summary>
        /// Writes nothing, matching Read, which reads nothing.
        /// </summary>
        public void Write(StateBinaryWriter writer)
        {
        }

        /// <summary>
        /// Spreads the cost of pathfinding over frames by retrying a single waiting route per
        /// update. The cursor moves before it is used, so with three waiting routes and _index at 2
        /// the next update checks entry 0.
        /// </summary>
        protected override void OnUpdate()
        {
            TryInvalidatePath();
            
            if (_delayedRoutes.Count > 0 )
            {
                _index = (_index + 1) % _delayedRoutes.Count;
                
                var route = _delayedRoutes[_index];

                TryInvalidateRoute(route);
            }
        }

        /// <summary>
        /// Files the route under its source station. A route with no source station is not filed,
        /// and the next TryInvalidateRoute check removes it.
        /// </summary>
        private void AddToStationDirtyRoutes(CargoRoute route)
        {
            var sourceStation = route.SourceStation;

            if (sourceStation == null)
            {
                return;
            }
            
            if (!_stationToDirtyRoutes.TryGetValue(sourceStation, out var list))
            {
                _stationToDirtyRoutes[sourceStation] = list = new UniqueList<CargoRoute>();
            }

            list.Add(route);
        }

        /// <summary>
        /// Indexes the route under every station it passes through, taking a pooled list the first
        /// time a station is seen, so that MarkDirty can find the route later.
        /// </summary>
        private void CacheRoute(CargoRoute route)
        {
            var stations = route.Stations;

            for (var i = 0; i < stations.Count; i++)
            {
                var station = stations[i];

                if (!_stationToRoutes.ContainsKey(station))
                {
                    _stationToRoutes[station] = PooledUniqueList<CargoRoute>.Take();
                }

                _stationToRoutes[station].Add(route);
            }
        }

        /// <summary>
        /// Registers the route and queues it for path search without searching right away.
        /// </summary>
        private CargoRoute CreateDelayedRoute(Item item, VehicleStation fromStation, VehicleStation toStation)
        {
            var route = CreateRoute(item, fromStation, toStation);
            _delayedRoutes.Add(route);
            AddToStationDirtyRoutes(route);
            return route;
        }

        /// <summary>
        /// Stores the route in the cache, overwriting any entry for the same triple. If
        /// TryRegisterItem returns true, the graph is flagged dirty before the next retry.
        /// </summary>
        private CargoRoute CreateRoute(Item item, VehicleStation fromStation, VehicleStation toStation)
        {
            var key = new CacheKey(item, fromStation, toStation);
            var route = new CargoRoute(item, fromStation, toStation);

            _cacheToRoute[key] = route;

            if (RoutePathNodeManager.Current.TryRegisterItem(item))
            {
                _pathIsDirty = true;
            }

            return route;
        }

        private void FillRoute(List<RouteStationPathNode> pathNodes, CargoRoute route)
        {
            FillStationsFromPath(pathNodes, route);
            CacheRoute(route);
        }

        /// <summary>
        /// Reduces a raw node path to its ordered stations. Non-station nodes are skipped and
        /// consecutive nodes of the same station collapse, so nodes A, A, track, B give stations A,
        /// B. Stations are appended to any existing list rather than replacing it, and the path
        /// distance is then recalculated.
        /// </summary>
        private void FillStationsFromPath(List<RouteStationPathNode> pathNodes, CargoRoute route)
        {
            if (route.Stations == null)
            {
                route.Stations = new List<VehicleStation>();
            }

            VehicleStation lastStation = null;

            for (var i = 0; i < pathNodes.Count; i++)
            {
                var pathNode = pathNodes[i];

                if (pathNode.IsStationNode)
                {
                    var station = pathNode.VehicleStation;

                    if (station != null && lastStation != station)
                    {
                        route.Stations.Add(station);
                        lastStation = station;
                    }
                }
            }

            route.CalculatePathDistance();
        }

        /// <summary>
        /// A route stays valid only while both end stations exist and are built.
        /// </summary>
        private bool IsValid(CargoRoute route)
        {
            return route.TargetStation != null && route.SourceStation != null && route.TargetStation.IsBuilt &&
                   route.SourceStation.IsBuilt;
        }

        /// <summary>
        /// Clears the route's path and queues it again for search under its source station.
        /// </summary>
        private void MarkDirtyRoute(CargoRoute route)
        {
            route.Clear();
            _delayedRoutes.Add(route);
            AddToStationDirtyRoutes(route);
        }

        /// <summary>
        /// Drops the route from the cache and from both waiting collections and marks it
        /// Invalidated, so holders of the instance can tell it will not be searched again. A later
        /// GetDelayedRoute for the same triple creates a fresh route.
        /// </summary>
        private void RemoveRoute(CargoRoute route)
        {
            _cacheToRoute.Remove(new CacheKey(route));
            _delayedRoutes.QuickRemove(route);
            
            if (route.SourceStation != null && 
                _stationToDirtyRoutes.TryGetValue(route.SourceStation, out var list))
            {
                list.QuickRemove(route);
            }
            
            route.Clear();
            route.Invalidated = true;
        }

        /// <summary>
        /// Invalidates the node graph at most once per dirty period, however many retries follow.
        /// </summary>
        private void TryInvalidatePath()
        {
            if (_pathIsDirty)
            {
                RoutePathNodeManager.Current.Invalidate();
                _pathIsDirty = false;
            }
        }

        /// <summary>
        /// Removes a route whose stations are gone and does nothing for a route that already has a
        /// path. Otherwise a search is tried only when both station nodes share the same non-null
        /// Block. On success the route is filled and leaves the waiting lists; in every other case
        /// it is queued again.
        /// </summary>
        private void TryInvalidateRoute(CargoRoute route)
        {
            if (!IsValid(route))
            {
                RemoveRoute(route);
                return;
            }

            if (!route.PathExist)
            {
                var startNode = RoutePathNodeManager.Current.GetStationPathNode(route.SourceStation);
                var endNode = RoutePathNodeManager.Current.GetStationPathNode(route.TargetStation);
                route.Invalidated = true;

                if (startNode.Block != null && startNode.Block == endNode.Block &&
                    RoutePathfinder.Current.FindImmediately(route.Item, startNode, endNode, _tempPathNodes))
                {
                    FillRoute(_tempPathNodes, route);

                    _delayedRoutes.QuickRemove(route);

                    if (_stationToDirtyRoutes.TryGetValue(route.SourceStation, out var list))
                    {
                        list.QuickRemove(route);
                    }
                }
                else
                {
                    _delayedRoutes.Add(route);
                    AddToStationDirtyRoutes(route);
                }
            }
        }

        /// <summary>
        /// Identifies a route by item asset id and station ids; a missing station contributes id 0.
        /// </summary>
        private struct CacheKey
        {
            public int ItemAssetId;
            public int SourceStationId;
            public int TargetStationId;

            public CacheKey(Item item, VehicleStation sourceStation, VehicleStation targetStation)
            {
                ItemAssetId = item.AssetId;
                SourceStationId = sourceStation?.Id ?? 0;
                TargetStationId = targetStation?.Id ?? 0;
            }

            public CacheKey(CargoRoute route) : this(route.Item, route.SourceStation, route.TargetStation)
            {
            }
        }
    }
}
