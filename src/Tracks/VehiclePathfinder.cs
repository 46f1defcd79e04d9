/*
 * Fits the generic pathfinder to track connections for one vehicle and one destination.
 * FindImmediately stores the vehicle, origin and target, then runs the search with a limit of
 * 10000. It can also record the closed nodes for debugging, and PostFind fills the result. The
 * elapsed time is stored even if the search throws. The target's stops decide when the search ends
 * and its target point gives the distance estimate. Subclasses map each connection to a path node
 * and may skip searches toward stops they cannot reach.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using QuateRel.Pathfinding;

namespace QuateRel.Tracks
{
    public abstract class VehiclePathfinder<TTrackConnection, TTrackPathNode, TVehicle> : Pathfinder<TTrackConnection>
        where TTrackConnection : TrackConnection
        where TTrackPathNode : TrackPathNode
        where TVehicle : Vehicle
    {
        protected readonly float HeightMultiplier = 1.0f + (Mathf.Sqrt(5.0f) - 2.0f);
        private readonly Stopwatch _stopwatch = new Stopwatch();

        public double ElapsedMilliseconds { get; private set; }

        public IVehicleDestination Target { get; set; }

        protected TVehicle Vehicle { get; private set; }

        public override bool Find(int limit)
        {
            // If no stop passes IsConnected, the search is skipped and true is returned; the
            // default check accepts every pair, so only subclasses that override it skip searches
            // here.
            if (!IsConnected())
            {
                return true;
            }

            return base.Find(limit);
        }

        public virtual bool FindImmediately(TVehicle vehicle, TTrackConnection origin, IVehicleDestination target,
            List<TTrackConnection> result)
        {
            _stopwatch.Restart();
            try
            {
                Initialize(vehicle, origin, target);
                PreFind();
                // The return value is ignored; the outcome comes from PostFind.
                Find(10000);
                if (DebugSettings.VehicleVisitedTrackPathNodes)
                {
                    // The list on the vehicle is reused across searches and cleared each time, so
                    // it holds only the closed nodes of this search.
                    var visitedTrackPathNodes = vehicle.VisitedTrackPathNodes = vehicle.VisitedTrackPathNodes ?? new List<TrackPathNode>();
                    visitedTrackPathNodes.Clear();
                    foreach (var pathfinderNode in GetNodes())
                    {
                        if (pathfinderNode.IsClosed)
                        {
                            visitedTrackPathNodes.Add(GetPathNode(pathfinderNode.Value));
                        }
                    }
                }

                return PostFind(result);
            }
            finally
            {
                // Placed in finally so the time is recorded even when a step throws.
                ElapsedMilliseconds = _stopwatch.ElapsedTicks / 10000.0f;
            }
        }


        public void Initialize(TVehicle vehicle, TTrackConnection origin, IVehicleDestination target)
        {
            Vehicle = vehicle;
            Origin = origin;
            Target = target;
        }


        protected override void AddValueToResult(TTrackConnection value, List<TTrackConnection> result)
        {
            var pathNode = GetPathNode(value);
            // Walks the node's connections from last to first and stops once Origin has been
            // added; if Origin is absent, every connection is added. Example: connections [A,
            // Origin, B] add B, then Origin.
            for (var i = pathNode.Connections.Count - 1; i >= 0; i--)
            {
                var connection = (TTrackConnection)pathNode.Connections[i];
                result.Add(connection);
                if (connection == Origin)
                {
                    break;
                }
            }
        }

        protected override bool CheckCurrentNode(PathfinderNode<TTrackConnection> current)
        {
            // Reaching any one of the target's stops ends the search.
            return Target.Stops.Contains(current.Value);
        }


        protected override bool Equals(TTrackConnection value1, TTrackConnection value2)
        {
            return object.Equals(value1, value2);
        }


        protected override float GetDistance2(TTrackConnection value)
        {
            // Straight-line distance from the connection to the target point.
            return (float)Vector3.Distance(value.Position, Target.Target);
        }

        protected abstract TTrackPathNode GetPathNode(TrackConnection trackConnection);

        protected override int GetHashCode(TTrackConnection value)
        {
            return value.GetHashCode();
        }

        /// <summary>
        /// Hook used by Find; returning false for every stop makes the search be skipped.
        /// </summary>
        protected virtual bool IsConnected(TrackConnection origin, TrackConnection target)
        {
            return true;
        }

        private bool IsConnected()
        {
            foreach (var stop in Target.Stops)
            {
                if (IsConnected(Origin, stop))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
