/*
 * A road vehicle that registers itself on spawn, holds back at occupied junctions, caps speed on
 * sharp connections ahead and recomputes its path while driving. DetectObstacle first applies the
 * junction rule: the car stops where it is while any crossing path of a non-default road holds
 * units, for at most TrafficJamDurationLimit seconds counted from when the front bound reached its
 * current track. Otherwise DetectObstacle defers to the generic detection. OnPathUpdated and
 * OnMoving share _updatePathTime, so a new path is searched at most once per 30 seconds of
 * unscaled, unpaused session time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class Car : Vehicle
    {
        #region Public static methods

        /// <summary>
        /// When id is null a fresh id comes from the unit manager. The car is registered with both
        /// managers before it is returned.
        /// </summary>
        public static Car Spawn(int? id = null)
        {
            var car = new GameObject("Car").AddComponent<Car>();
            car.Id = id ?? TrackUnitManager.Current.GenerateId();
            TrackUnitManager.Current.Register(car);
            LazyManager<VehicleManager>.Current.Register(car);
            return car;
        }

        #endregion

        #region Public properties (incl. getters/setters)

        public override System.Type TrackType => typeof(Road);

        public override VehicleType Type => VehicleType.Car;

        #endregion

        #region Public methods

        public override float DetectObstacle(
            TrackConnection connection,
            float position,
            float position2,
            ref object obstacle)
        {
            // Only non-default road types are looked up in the intersection table. The table is
            // indexed by this connection's path index and lists the paths that cross it.
            if (connection.Track is Road road
                && road.Type != RoadType.Default)
            {
                var intersections = LazyManager<RoadManager>.Current.GetIntersections(road.Type);
                if (intersections != null)
                {
                    foreach (var index in intersections[connection.Path.Index])
                    {
                        // A crossing path that holds any unit blocks entry, unless this car is
                        // already on the connection's own path.
                        if (road.GetPath(index).UnitCount > 0 && !connection.Path.ContainsUnit(this))
                        {
                            var frontBoundTrack = FrontBound.Connection.Track;
                            // The timer restarts each time the front bound reaches a different
                            // track. Blocking therefore lasts at most 10 seconds per track, after
                            // which the generic detection below takes over.
                            if (_frontBoundTrack != frontBoundTrack)
                            {
                                _frontBoundTrack = frontBoundTrack;
                                _time = Time.time;
                            }

                            if (Time.time - _time < TrafficJamDurationLimit)
                            {
                                obstacle = BlockedJunction;
                                // Returning the current position puts the obstacle right at the
                                // car, so it stops here.
                                return position;
                            }
                        }
                    }
                }
            }

            return TrackUnitHelper.DetectObstacle(connection, position, position2, ref obstacle, this);
        }

        /// <summary>
        /// Every unit except the car itself counts as a possible obstacle.
        /// </summary>
        public override bool FilterObstacle(TrackUnit unit)
        {
            return unit != this;
        }

        #endregion

        #region Overridden methods

        protected override float GetExtraBrakingDistance()
        {
            return 0.25f; // just a little bit extra to keep safe car distance
        }

        /// <summary>
        /// Walks the path from the rear bound's connection to the braking point's connection and
        /// lowers the allowed velocity before connections that turn.
        /// </summary>
        protected override void InvalidateAllowedVelocity()
        {
            base.InvalidateAllowedVelocity();

            // The start value works out so that, at each connection, the variable holds the
            // distance from the car's front to that connection's start. It is negative when the
            // front is already past that start.
            var distanceBeforeRearBound = -(Length +
                                            (RearBound.Position * RearBound.Connection.Length));
            for (var i = RearBound.ConnectionIndex; i <= BrakingPoint.ConnectionIndex; i++)
            {
                var connection = Path[i];
                // The dot product of the flattened start and end tangents is rounded to -1, 0 or
                // 1. Straight or gently bending connections give 1 and are skipped.
                var dot = Mathf.RoundToInt(Vector3.Dot(connection.EvaluateTangent(0f).WithY(0f, normalize: true),
                    connection.EvaluateTangent(1f).WithY(0f, normalize: true)));
                if (dot != 1)
                {
                    // Maps the rounded dot to a speed factor. A dot of 0 (about a right angle)
                    // gives InverseLerp 0.5 and a factor of 0.7. A dot of -1 (reversing) gives
                    // 0.4.
                    var a = Mathf.Lerp(0.4f, 1f, Mathf.InverseLerp(-1f, 1f, dot));
                    var velocityLimit = VelocityLimit * a;
                    // The limit applies once the car overlaps the connection, or when the
                    // connection is closer than the braking distance at the limited speed.
                    if (distanceBeforeRearBound < 0f
                        || distanceBeforeRearBound < GetBrakingDistance(velocityLimit))
                    {
                        SetAllowedVelocity(velocityLimit, S.SpeedIsLimited);
                    }
                }

                distanceBeforeRearBound += connection.Length;
            }
        }

        /// <summary>
        /// The extra 0.25 braking distance is added only when the obstacle is another car.
        /// </summary>
        protected override bool IsExtraBrakingDistanceObstacle(object obstacle)
        {
            return obstacle is Car;
        }

        /// <summary>
        /// Every unit is cast to CarUnit, so all units of a car must be CarUnits.
        /// </summary>
        protected override void OnFlip()
        {
            base.OnFlip();
            for (var i = 0; i < Units.Count; i++)
            {
                var smokes = ((CarUnit)Units[i]).Smokes;
                foreach (var t in smokes)
                {
                    t.ParticleSystem.Clear();
                }
            }
        }

        protected override void OnMoving()
        {
            // No path update while wrecked or before the time set in OnPathUpdated.
            if (IsWrecked
                || LazyManager<TimeManager>.Current.UnscaledUnpausedSessionTime < _updatePathTime)
            {
                return;
            } 
    
            if (OnTheWay())
            {
                UpdatePath(false);
            }
        }

        protected override void OnPathUpdated()
        {
            // Pushes the next allowed path update 30 seconds into unscaled, unpaused session time.
            _updatePathTime = LazyManager<TimeManager>.Current.UnscaledUnpausedSessionTime + 30f;

        }

        protected override bool TryFindPath(
            TrackConnection origin,
            IVehicleDestination target,
            List<TrackConnection> result)
        {
            // The search runs synchronously. Its node count and elapsed milliseconds are passed on
            // for the update-path hint.
            var pathFound = CarPathfinder.Current.FindImmediately(this, origin, target, result);
            ShowUpdatePathHint(
                CarPathfinder.Current.NodesVisited,
                CarPathfinder.Current.ElapsedMilliseconds);
            return pathFound;
        }

        #endregion

        #region Non-Public methods

        /// <summary>
        /// Returns the first steer value any unit reports. If none reports one, it returns 0.5, the
        /// middle of the 0 to 1 range.
        /// </summary>
        private float GetSteer01()
        {
            for (var i = 0; i < Units.Count; i++)
            {
                if (((CarUnit)Units[i]).TryGetSteer01(out var steer01))
                {
                    return steer01;
                }
            }

            return 0.5f;
        }

        #endregion

        #region Non-public properties (incl. getters/setters)

        /// <summary>
        /// Physical coefficients that override the base vehicle's values.
        /// </summary>
        protected override float DragArea { get; } = 8f;

        protected override float FrictionCoefficient { get; } = 0.6f;

        protected override float RollingResistanceCoefficient { get; } = 0.007f;

        public float Steer01 => GetSteer01();

        #endregion

        #region Non-public constants

        /// <summary>
        /// In seconds, compared against Time.time.
        /// </summary>
        private const float TrafficJamDurationLimit = 10f;

        #endregion

        #region Public fields

        /// <summary>
        /// A shared sentinel that DetectObstacle puts in the obstacle slot when the car waits at a
        /// junction.
        /// </summary>
        public static readonly object BlockedJunction = new object();

        #endregion

        #region Private fields

        private Track _frontBoundTrack;
        /// <summary>
        /// Time.time at which the front bound reached _frontBoundTrack.
        /// </summary>
        private float _time;
        /// <summary>
        /// The earliest session time at which OnMoving may update the path again.
        /// </summary>
        private float _updatePathTime;

        #endregion
    }
}
