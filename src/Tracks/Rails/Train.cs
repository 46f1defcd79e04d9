/*
 * Implements a rail vehicle on top of Vehicle, adding signal-aware obstacle checks, turn speed
 * limits and signal bookkeeping along its path. DetectObstacle stops travel at cap rails, and also
 * at missing or closed signals unless IgnoreSignals is set. OnPathUpdated rebuilds a map from each
 * signal on the path to the next one, and GetNextSignal reads that map. IgnoreSignals acts as a
 * one-shot override: reaching a signal connection while it is on sets _signalPassed, and the next
 * OnMoving turns the override off. OnMoving also rechecks signals ahead at most once per second of
 * unscaled unpaused time, and replans when a relevant signal is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.Notifications;
using QuateRel.UI;

namespace QuateRel.Tracks.Rails
{
    public class Train : Vehicle
    {
        private bool _ignoreSignals;
        /// <summary>
        /// Set by OnConnectionReached when a signal connection is reached with the override on;
        /// OnMoving consumes it and turns IgnoreSignals off.
        /// </summary>
        private bool _signalPassed;
        /// <summary>
        /// Unscaled unpaused session time before which OnMoving skips its signal recheck.
        /// </summary>
        private float _updatePathTime;

        /// <summary>
        /// Maps each signal on the current path to the next signal after it along the path. Only
        /// the first successor is kept when a signal appears more than once.
        /// </summary>
        private readonly Dictionary<RailSignal, RailSignal> _signalToNextSignal =
            new Dictionary<RailSignal, RailSignal>();

        /// <summary>
        /// Sentinel handed back through DetectObstacle's obstacle argument when a signal clamps
        /// travel; callers compare it by reference.
        /// </summary>
        public static readonly object ClosedSignalObstacle = new object();
        protected override float DragArea { get; } = 12;
        protected override float FrictionCoefficient { get; } = 0.35f;
        protected override float RollingResistanceCoefficient { get; } = 0.005f;

        public override bool CanFlip => true;

        [Obsolete("Use ElectrificationLevel property instead")]
        public new bool Electric => ElectrificationLevel == VehicleElectrificationLevel.Full;

        public bool IgnoreSignals
        {
            get { return _ignoreSignals; }
            set
            {
                if (_ignoreSignals != value)
                {
                    _ignoreSignals = value;
                    // The path depends on whether signals are obeyed, so a change replans it, but
                    // only while the train is attached and not wrecked.
                    if (IsAttached && !IsWrecked) UpdatePath(false);
                }
            }
        }

        /// <summary>
        /// True when the train is lost but a path exists with signals ignored; set in
        /// OnIsLostChanged and used to choose the notification.
        /// </summary>
        public bool IsLostBySignal { get; private set; }

        public override Type TrackType => typeof(Rail);
        public override VehicleType Type => VehicleType.Train;

        /// <summary>
        /// Uses the given id or a fresh one from TrackUnitManager, then registers the train with
        /// both the track unit manager and the vehicle manager.
        /// </summary>
        public static Train Spawn(int? id = default)
        {
            var train = new GameObject("Train").AddComponent<Train>();
            train.Id = id ?? LazyManager<TrackUnitManager>.Current.GenerateId();
            LazyManager<TrackUnitManager>.Current.Register(train);
            LazyManager<VehicleManager>.Current.Register(train);
            return train;
        }

        /// <summary>
        /// Returns how far along the connection travel from position toward position2 may go. Cap
        /// rails stop it at the starting position.
        /// </summary>
        public override float DetectObstacle(TrackConnection connection, float position, float position2,
            ref object obstacle)
        {
            var rail = (Rail) connection.Track;
            if (rail.Type == RailType.StraightCap || rail.Type == RailType.DiagonalCap)
            {
                obstacle = TrackUnitHelper.EndOfTrackObstacle;
                return position;
            }

            if (!IgnoreSignals)
            {
                // Moving toward lower positions means crossing the rail backwards, so the signal
                // is read from the inner connection and the entry end is 1.
                var reverse = position2 < position;
                if (rail.SignalCount > 0)
                {
                    var signal = ((RailConnection) (reverse ? connection.InnerConnection : connection)).Signal;
                    // A missing signal on a signalled rail counts as closed in this direction. It
                    // holds the train at the rail's entry; a train already past it (whose own
                    // front now fills the block ahead) goes on.
                    var entry = reverse ? 1f : 0f;
                    if (signal == null || !signal.IsOpen(this))
                        if (TrackUnitHelper.IsTravelClampedByObstacle(connection, position, ref position2, entry, entry))
                        {
                            obstacle = ClosedSignalObstacle;
                            return position2;
                        }
                }
            }

            // No obstacle was found, so the full requested span is allowed.
            obstacle = null;
            return position2;
        }

        /// <summary>
        /// Returns null for a signal that has no later signal on the current path.
        /// </summary>
        public RailSignal GetNextSignal(RailSignal signal)
        {
            _signalToNextSignal.TryGetValue(signal, out var nextSignal);
            if (nextSignal != null) return nextSignal;
            return null;
        }

        public override void OnDrawGizmos()
        {
            base.OnDrawGizmos();
            if (!DebugSettings.TrainNextSignals) return;
            Gizmos.color = Color.yellow;
            foreach (var pair in _signalToNextSignal)
            {
                var signal = pair.Key;
                var nextSignal = pair.Value;
                if (signal != null && nextSignal != null)
                    GizmosUtils.DrawArrow(signal.Connection.Position, nextSignal.Connection.Position);
            }
        }

        /// <summary>
        /// Used while placing a train: cap rails still end travel, signals are not checked, and
        /// everything else goes to DefaultObstacleDetector.
        /// </summary>
        private class TrainPlaceObstacleDetector : IObstacleDetector
        {
            public static TrainPlaceObstacleDetector Current { get; } =
                new TrainPlaceObstacleDetector();

            public float DetectObstacle(TrackConnection connection, float position, float position2,
                ref object obstacle)
            {
                var rail = (Rail) connection.Track;
                if (rail.Type == RailType.StraightCap || rail.Type == RailType.DiagonalCap)
                {
                    obstacle = TrackUnitHelper.EndOfTrackObstacle;
                    return position;
                }

                return DefaultObstacleDetector.Current.DetectObstacle(connection, position, position2, ref obstacle);
            }
        }

        protected override IObstacleDetector GetPlaceObstacleDetector()
        {
            return TrainPlaceObstacleDetector.Current;
        }

        protected override void InvalidateAllowedVelocity()
        {
            base.InvalidateAllowedVelocity();

            // A train with no front cab is held to 30% of VelocityLimit.
            if (!FrontCab)
                SetAllowedVelocity(VelocityLimit * 0.3f, S.SpeedIsLimitedNoCab);

            // Distance from the train's front to the start of connection i. It starts at minus the
            // train length minus the rear bound's offset into its connection, so it is negative
            // while the connection lies under the train.
            var allowedBrakingDistance = -(Length + RearBound.Position * RearBound.Connection.Length);
            TrackConnection turnConnection = null;
            var turnAllowedBrakingDistance = 0f;
            var straightDistance = 0f;
            // Looks for pairs of turns between the rear bound and the braking point that are
            // separated by less than one train length of straight track.
            for (var i = RearBound.ConnectionIndex; i <= BrakingPoint.ConnectionIndex; i++)
            {
                var connection = Path[i];
                if (IsTurn(connection))
                {
                    if (turnConnection != null && straightDistance < Length)
                    {
                        // Closer turns give a lower limit: straightDistance 0 gives 1 - 0.33 = 67%
                        // of VelocityLimit, and 10 gives 1 - 0.33 / 3 = 89%.
                        var turnAllowedVelocity = VelocityLimit * (1 - 0.33f / (straightDistance / 5 + 1));
                        // The limit applies when the later turn already starts behind the front,
                        // or when the earlier turn is nearer than the distance needed to brake to
                        // the limit.
                        if (allowedBrakingDistance < 0 ||
                            turnAllowedBrakingDistance < GetBrakingDistance(turnAllowedVelocity))
                            SetAllowedVelocity(turnAllowedVelocity, S.SpeedIsLimited);
                    }

                    turnConnection = connection;
                    turnAllowedBrakingDistance = allowedBrakingDistance;
                    straightDistance = 0;
                }
                else
                {
                    // Straight length only counts once a first turn has been seen.
                    if (turnConnection != null) straightDistance += connection.Length;
                }

                allowedBrakingDistance += connection.Length;
            }
        }

        protected override void OnConnectionReached(TrackConnection connection)
        {
            base.OnConnectionReached(connection);
            var rail = (RailConnection) connection;
            // A signal facing either direction makes VehicleManager reorder this train, and arms
            // the end of the signal override.
            if (rail.Signal != null || rail.InnerConnection.Signal != null)
            {
                if (IgnoreSignals) _signalPassed = true;
                LazyManager<VehicleManager>.Current.Reorder(this);
            }
        }

        protected override void OnFlip()
        {
            base.OnFlip();
            // Clears the smoke particles of every unit; each unit is cast to TrainUnit.
            for (var i = 0; i < Units.Count; i++)
            foreach (var smoke in ((TrainUnit) Units[i]).Smokes)
            {
                smoke.ParticleSystem.Clear();
            }
        }

        protected override void OnIsEnabledChanged()
        {
            base.OnIsEnabledChanged();
            // Disabling the train drops the override, and the setter replans when the train is
            // attached.
            if (!IsEnabled) IgnoreSignals = false;
        }

        protected override void OnIsLostChanged()
        {
            base.OnIsLostChanged();
            // Sets the field rather than the property so that no replan happens, then runs a trial
            // search. Success means only signals block the way. The field is restored inside the
            // using block.
            if (IsLost && !_ignoreSignals)
            {
                _ignoreSignals = true;
                using (var path = PooledList<TrackConnection>.Take())
                {
                    IsLostBySignal = TryFindPath(true, path, out _, out _);
                    _ignoreSignals = false;
                }
            }
            else
            {
                IsLostBySignal = false;
            }
        }

        protected override void OnMoving()
        {
            if (IsWrecked) return;
            // The override lasts until the first move after a signal connection is reached.
            if (_signalPassed)
            {
                if (IgnoreSignals) IgnoreSignals = false;

                _signalPassed = false;
            }

            // Throttles the rest of the method to once per second of unscaled unpaused time.
            if (LazyManager<TimeManager>.Current.UnscaledUnpausedSessionTime < _updatePathTime) return;
            _updatePathTime = LazyManager<TimeManager>.Current.UnscaledUnpausedSessionTime + 1;

            var detectedSignalBefore = false;
            // A closed signal triggers a replan only after the scan has passed a connection whose
            // inner connection has more than one outer connection; a null entry ends the scan.
            for (var i = FrontBound.ConnectionIndex + 1; i < Path.FrontIndex; i++)
            {
                var rail = (RailConnection) Path[i];
                if (rail == null) break;

                if (detectedSignalBefore)
                {
                    var signal = rail.Signal;
                    if (signal != null && !signal.IsOpen(this))
                    {
                        UpdatePath(false);
                        break;
                    }
                }

                if (rail.InnerConnection.OuterConnections.Count > 1) detectedSignalBefore = true;
            }
        }

        protected override void OnPathUpdated()
        {
            _signalToNextSignal.Clear();
            RailSignal lastSignal = null;
            // Walks the path from rear to front. For example, signals A, B, A, C give A→B and B→A;
            // the second A keeps B, and C gets no entry.
            for (var i = Path.RearIndex; i <= Path.FrontIndex; i++)
            {
                var signal = ((RailConnection) Path[i]).Signal;
                if (signal == null) continue;
                if (lastSignal != null && !_signalToNextSignal.ContainsKey(lastSignal))
                    _signalToNextSignal[lastSignal] = signal;

                lastSignal = signal;
            }
        }

        protected override void PushIsLostNotification()
        {
            // A train lost only because of signals gets a dedicated warning with a go-to action;
            // otherwise the base notification is used.
            if (IsLostBySignal)
                Manager<NotificationManager>.Current.PushWarning(S.NotificationVehicleLostBySignalTitle,
                    S.NotificationVehicleLostBySignalMessage.Format(Name),
                    new GoToVehicleNotificationAction(this),
                    FontIcon.FaSolid("\uF128"));
            else base.PushIsLostNotification();
        }

        protected override bool TryFindPath(TrackConnection origin, IVehicleDestination target,
            List<TrackConnection> result)
        {
            // Runs the shared pathfinder synchronously and reports its visited-node count and
            // elapsed time through ShowUpdatePathHint.
            var found = TrainPathfinder.Current.FindImmediately(this, origin, target, result);
            ShowUpdatePathHint(TrainPathfinder.Current.NodesVisited, TrainPathfinder.Current.ElapsedMilliseconds);
            return found;
        }

        private bool IsTurn(TrackConnection connection)
        {
            var rail = connection.Track as Rail;
            // Only TurnLeft and TurnRight rails count as turns; a track that is not a Rail never
            // does.
            return rail != null && (rail.Type == RailType.TurnLeft || rail.Type == RailType.TurnRight);
        }
    }
}
