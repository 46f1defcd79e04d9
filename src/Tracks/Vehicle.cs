/*
 * Simulates a track vehicle built from a consist of units. Each OnUpdate call checks for arrival
 * at a depot and completes any pending flip once the vehicle has stopped. It then advances the
 * schedule and lets Move find the braking point ahead, move the bounds no farther than that point
 * and update velocity through the force model in CalcAcceleration. Destinations come from the
 * schedule's current task through UpdateDestination and SetDestination, and
 * TryUpdateDestinationAndPath searches a path, extends the shared Path and sets IsLost when no
 * route is found. Any change to the units must go through InvalidateUnitsCollection, which
 * recomputes length, power, weights, velocity limit and electrification, while Write and Read
 * store state in the same field order, with schema checks for older saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Notifications;
using QuateRel.Serialization;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Tracks
{
    /// <summary>
    /// Read compares SchemaVersion&lt;Vehicle&gt; against versions 1 to 5, while Write always
    /// writes the newest layout, so a new saved field needs a higher version here and a guarded
    /// read.
    /// </summary>
    [SchemaVersion(5)]
    public abstract class Vehicle : TrackUnit
    {
        /// <summary>
        /// Converts force per weight into game acceleration in ScaleAcceleration;
        /// GetBrakingDistance uses the same scale, so its assumed deceleration of 0.49 becomes
        /// 3.43.
        /// </summary>
        private const float AccelerationScale = 7f;
        private const float AirDensity = 1.265f;
        /// <summary>
        /// Used twice: as the fraction of weight available as maximum braking force (0.05 × weight
        /// × Gravity) and as a per-unit drag increase, so a 10-unit consist has 1.5 times the base
        /// drag term.
        /// </summary>
        private const float BrakeCoefficient = 0.05f;
        private const float DragCoefficient = 1.05f;
        private const float Gravity = 9.8f;

        /// <summary>
        /// Near-black tint for exploded units, used by both ExplodeUnit and SetTint so that
        /// retinting keeps wrecked units dark.
        /// </summary>
        protected static readonly Color ExplodedTintColor = Color.black.WithAlpha(0.9f);

        /// <summary>
        /// _acceleration and the force fields below hold the results of the last CalcAcceleration
        /// call for DrawDebugInfo; CalculateEstimatedVelocityLimit also overwrites them.
        /// </summary>
        private float _acceleration;
        /// <summary>
        /// _availableElectricPower and _electricPoweredWeight hold the electric units' share, which
        /// counts only while ElectricityConnected; the non-electric share is in _availablePower and
        /// _poweredWeight.
        /// </summary>
        private float _availableElectricPower;
        private float _availablePower;
        /// <summary>
        /// _brake01, _power01 and _velocity are the public values after Cutoff; the matching _raw
        /// fields keep the unclipped value, so smoothing in OnUpdate and integration in Move
        /// continue from it.
        /// </summary>
        private float _brake01;
        private float _brakingForce;
        private IVehicleDestination _destination;
        /// <summary>
        /// Last connection of the path found to _destination; null while unknown, which
        /// IsPathUnknown and the IsLost test read as no path.
        /// </summary>
        private TrackConnection _destinationConnection;
        /// <summary>
        /// Set by OnConnectionReached when the front reaches _destinationConnection, so
        /// IsDestinationReached still holds after the front has moved on to a following connection.
        /// </summary>
        private bool _destinationConnectionReached;
        /// <summary>
        /// False until the first UpdateDestination call, which then runs SetDestination once even
        /// when the task's destination matches the current null value.
        /// </summary>
        private bool _destinationInvalidated;
        private float _dragForce;
        private float _electricPoweredWeight;
        /// <summary>
        /// World time when IsEnabled last became true; ShouldCheckForUnprofitable passes it along
        /// with its check period.
        /// </summary>
        private float _enableTime;
        /// <summary>
        /// _instantBrake01 and _instantPower01 are the brake and throttle fractions the last
        /// CalcAcceleration call asked for; OnUpdate eases Brake01 and Power01 toward them.
        /// </summary>
        private float _instantBrake01;
        private float _instantPower01;
        private bool _isEnabled;
        /// <summary>
        /// _isLost and _isUnpowered are the values PushNotifications last saw. They are kept apart
        /// from IsLost and IsPowered so a notification is pushed only on the change into that
        /// state.
        /// </summary>
        private bool _isLost;
        private bool _isUnpowered;
        /// <summary>
        /// Path entry at Path.FrontIndex right after the last path update; IsPathBroken compares
        /// against it to detect that the path's front has changed since.
        /// </summary>
        private TrackConnection _lastConnection;
        private float _limitedTractiveForce;
        /// <summary>
        /// Together with _lostUpdatePathTime, limits TryUpdatePath to one path search every three
        /// seconds for a lost vehicle heading to the same destination.
        /// </summary>
        private IVehicleDestination _lostUpdatePathDestination;
        private float _lostUpdatePathTime;
        private string _name;
        private IVehicleDestination _nextDestination;
        /// <summary>
        /// When true, the destination only has to be reached, not stopped at the end of its
        /// connection, and the path to _nextDestination is appended.
        /// </summary>
        private bool _nonStop;
        private float _power01;
        private float _poweredWeight;
        private float _rawBrake01;
        private float _rawPower01;
        private float _rawVelocity;
        private float _rollingResistanceForce;
        private VehicleRoute _route;
        private float _slopeForce;
        private float _slopeForceFactor;
        /// <summary>
        /// Set by Start; OnUpdate does nothing before it, even when attached.
        /// </summary>
        private bool _started;
        private float _tractiveForce;
        private float _velocity;
        private WarningIndicator _warningIndicator;
        private WarningIndicatorType _warningIndicatorType;

        /// <summary>
        /// Consist is created in the constructor while Schedule waits for Awake, so Consist is
        /// usable even before Awake has run.
        /// </summary>
        public Vehicle()
        {
            Consist = new VehicleConsist(this);
        }

        public event Action NameChanged;

        public abstract System.Type TrackType { get; }

        public abstract VehicleType Type { get; }

        protected abstract float DragArea { get; }

        protected abstract float FrictionCoefficient { get; }

        protected abstract float RollingResistanceCoefficient { get; }

        /// <summary>
        /// Negative until OnBought stores the world time; IsBought tests for a non-negative value.
        /// </summary>
        public float BuyTime { get; internal set; } = -1f;

        public TimeSpanCounterInt ItemsTransferredCounter { get; } = new TimeSpanCounterInt(30);

        public TimeSpanCounterDouble MoneyEarnedCounter { get; } = new TimeSpanCounterDouble(30);

        public TimeSpanCounterDouble RunningCostsCounter { get; } = new TimeSpanCounterDouble(30);

        public TimeSpanCounterFloat WorldTraveledDistanceCounter { get; } = new TimeSpanCounterFloat(30);

        public float AllowedVelocity { get; private set; }

        public bool AllowedVelocityLimited { get; private set; }

        public string AllowedVelocityLimitedReason { get; private set; }

        /// <summary>
        /// Electric units' power counts only while ElectricityConnected; e.g. 500 non-electric plus
        /// 800 electric gives 1300 on electrified track and 500 off it.
        /// </summary>
        public float AvailablePower
        {
            get
            {
                if (!ElectricityConnected)
                {
                    return _availablePower;
                }
                return _availablePower + _availableElectricPower;
            }
        }

        /// <summary>
        /// Powered weight sets the adhesion limit in CalcAcceleration, so losing electrification
        /// also lowers the grip-limited tractive force.
        /// </summary>
        public float AvailablePoweredWeight
        {
            get
            {
                if (!ElectricityConnected)
                {
                    return _poweredWeight;
                }
                return _poweredWeight + _electricPoweredWeight;
            }
        }

        public float Brake01
        {
            get { return _brake01; }
            // The raw value is stored before Cutoff, so a tiny brake fraction is kept internally
            // while Brake01 reads zero.
            private set { _brake01 = Cutoff(_rawBrake01 = value); }
        }

        public TrackPosition BrakingPoint { get; private set; }

        /// <summary>
        /// Returns BrakingPoint unchanged.
        /// </summary>
        [Obsolete("Use BrakingPoint instead.")]
        public TrackPosition BreakingPoint
        {
            get { return BrakingPoint; }
        }

        public virtual bool CanFlip { get; }

        public bool CanWreck
        {
            get { return IsAttached && !IsWrecked; }
        }

        public VehicleConsist Consist { get; }

        /// <summary>
        /// A station task's current sub-task takes precedence over the task itself.
        /// </summary>
        public VehicleTask CurrentTask
        {
            get
            {
                VehicleTask subTask = (Schedule.CurrentTask as VehicleStationTask)?.CurrentSubTask;
                return subTask ?? Schedule.CurrentTask;
            }
        }

        public VehicleDepot Depot { get; private set; }

        public Person Driver { get; internal set; }

        /// <summary>
        /// Only the front connection's track is checked. A vehicle that is not attached, for
        /// example one in a depot, counts as connected; an attached one with no front connection or
        /// on a track that is not electrifiable counts as disconnected.
        /// </summary>
        public bool ElectricityConnected
        {
            get
            {
                if (IsAttached)
                {
                    if (FrontBound.Connection != null && FrontBound.Connection.Track is IElectrifiableTrack electrifiableTrack)
                    {
                        return electrifiableTrack.Electrified;
                    }
                    return false;
                }
                return true;
            }
        }

        public VehicleElectrificationLevel ElectrificationLevel { get; private set; }

        /// <summary>
        /// Null while no flip timer runs; otherwise the world time mapped onto the flip window and
        /// clamped to 0..1, e.g. 2.5 s into a 5 s turnaround gives 0.5.
        /// </summary>
        public float? FlipProgress
        {
            get
            {
                if (!FlipStartTime.HasValue)
                {
                    return null;
                }
                return Mathf.InverseLerp(FlipStartTime.Value, FlipEndTime, LazyManager<TimeManager>.Current.WorldTime);
            }
        }

        /// <summary>
        /// Cab at the leading end: when flipped, the last unit leads, so its rear cab serves as the
        /// front cab; RearCab mirrors this.
        /// </summary>
        public bool FrontCab
        {
            get
            {
                if (!Flipped)
                {
                    return Units.First().FrontCab;
                }
                return Units.Last().RearCab;
            }
        }

        /// <summary>
        /// World position of the first unit in the consist, which is not the leading unit when the
        /// vehicle is flipped; null when there are no units.
        /// </summary>
        public Vector3? HeadPosition
        {
            get
            {
                if (Units.Count <= 0)
                {
                    return null;
                }
                return Units[0].transform.position;
            }
        }

        public bool Invulnerable { get; set; }

        public bool IsBought
        {
            get { return BuyTime >= 0f; }
        }

        /// <summary>
        /// The setter acts only on a change. Enabling records the world time in _enableTime, and a
        /// change in either direction raises OnIsEnabledChanged.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    if (value)
                    {
                        _enableTime = LazyManager<TimeManager>.Current.WorldTime;
                    }
                    OnIsEnabledChanged();
                }
            }
        }

        public bool IsFlipping
        {
            get { return FlipBehavior.HasValue; }
        }

        public bool IsInDepot
        {
            get { return Depot != null; }
        }

        public bool IsLost { get; private set; }

        public bool IsPowered
        {
            // Only a fully electric vehicle can lose power; at the None and Partial levels
            // IsPowered stays true even on track without electricity.
            get { return ElectrificationLevel != VehicleElectrificationLevel.Full || ElectricityConnected; }
        }

        public bool IsReal
        {
            get { return IsAttached || IsInDepot; }
        }

        public bool IsWaitingForOpenSignal { get; private set; }

        public bool IsWrecked { get; protected set; }

        public ImmutableList<Item> Items
        {
            get { return Consist.StorageItems; }
        }

        public float LastNonIdleTime { get; private set; }

        public float MaxWeight { get; private set; }

        public float MaxWeightEstimatedAcceleration { get; private set; }

        public float MaxWeightEstimatedVelocityLimit { get; private set; }

        public bool MuteUnprofitableNotification { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                if (Helper.Set(ref _name, value))
                {
                    NameChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// A vehicle still in a depot but already enabled is waiting to be released.
        /// </summary>
        public bool PendingReleaseFromDepot
        {
            get { return IsInDepot && IsEnabled; }
        }

        public float Power { get; private set; }

        public float Power01
        {
            get { return _power01; }
            private set { _power01 = Cutoff(_rawPower01 = value); }
        }

        /// <summary>
        /// Maps throttle and brake onto one 0..1 scale: full power with no brake gives 1, full
        /// brake with no power gives 0, and coasting gives 0.5.
        /// </summary>
        public float PowerAndBrake01
        {
            get { return 0.5f * (Power01 - Brake01 + 1f); }
        }

        /// <summary>
        /// Turning around needs the world setting, a front cab and no rear cab; in every other case
        /// the vehicle reverses.
        /// </summary>
        public VehicleFlipBehavior PreferableFlipBehavior
        {
            get
            {
                if (!WorldSettings.Current.AllowTurnAround || !FrontCab || RearCab)
                {
                    return VehicleFlipBehavior.Reverse;
                }
                return VehicleFlipBehavior.TurnAround;
            }
        }

        public bool RearCab
        {
            get
            {
                if (!Flipped)
                {
                    return Units.Last().RearCab;
                }
                return Units.First().FrontCab;
            }
        }

        public VehicleRoute Route
        {
            get { return _route; }
        }

        public float RunningTime { get; private set; }

        public VehicleSchedule Schedule { get; private set; }

        public VehicleServiceFrequency ServiceFrequency { get; set; }

        public ImmutableList<VehicleUnit> Units
        {
            get { return Consist.Units; }
        }

        public VehicleStation VehicleStation { get; set; }

        public float Velocity
        {
            get { return _velocity; }
            // Negative values are clamped to zero before Cutoff, so velocity is never negative,
            // and values up to 0.01 read as zero.
            private set { _velocity = Cutoff(_rawVelocity = Mathf.Max(value, 0f)); }
        }

        /// <summary>
        /// Fraction of VelocityLimit; zero when no unit declares a limit, because VelocityLimit is
        /// then 0.
        /// </summary>
        public float Velocity01
        {
            get
            {
                if (VelocityLimit == 0f)
                {
                    return 0f;
                }
                return Velocity / VelocityLimit;
            }
        }

        public float VelocityLimit { get; private set; }

        public List<TrackPathNode> VisitedTrackPathNodes { get; set; }

        public float Weight { get; private set; }

        /// <summary>
        /// Velocity scaled by ScaleDistance, the same factor Move uses to turn velocity into
        /// distance travelled per frame.
        /// </summary>
        public float WorldVelocity
        {
            get { return ScaleDistance(Velocity); }
        }

        protected IVehicleDestination Destination
        {
            get { return _destination; }
        }

        /// <summary>
        /// Non-null from Flip until the flip completes or is cancelled; IsFlipping reads it.
        /// </summary>
        private VehicleFlipBehavior? FlipBehavior { get; set; }

        /// <summary>
        /// Seconds the stopped vehicle waits in OnUpdate before the flip takes effect: 5 for a
        /// turnaround and 0.5 for any other behavior. Reading it requires FlipBehavior to have a
        /// value.
        /// </summary>
        private float FlipDuration
        {
            get
            {
                if (FlipBehavior.Value != VehicleFlipBehavior.TurnAround)
                {
                    return 0.5f;
                }
                return 5f;
            }
        }

        private float FlipEndTime
        {
            get { return FlipStartTime.Value + FlipDuration; }
        }

        /// <summary>
        /// Set on the first nearly stopped tick of a pending flip; null until then.
        /// </summary>
        private float? FlipStartTime { get; set; }

        /// <summary>
        /// Subclass path search from origin to target that fills result; the other TryFindPath
        /// overloads build on it.
        /// </summary>
        protected abstract bool TryFindPath(TrackConnection origin, IVehicleDestination target, List<TrackConnection> result);

        /// <summary>
        /// Simulates full-throttle acceleration from standstill on level track in 0.1 s steps for
        /// about 99 seconds at most. It passes a huge target velocity and distance so
        /// CalcAcceleration never brakes. The loop stops when velocity reaches velocityLimit or a
        /// step adds less than 0.01, meaning the forces balance. Velocity is then capped at the
        /// limit, and time is the step index times 0.1, e.g. stopping during step 42 gives 4.2 s.
        /// </summary>
        public void CalculateEstimatedVelocityLimit(float velocityLimit, bool useMaxWeight, out float velocity, out float time)
        {
            int maxSeconds = 99;
            float step = 0.1f;
            velocity = 0f;
            float minIncrement = 0.1f * step;
            int i = 0;
            for (; i <= maxSeconds / step; i++)
            {
                float increment = CalcAcceleration(velocity, 1e+06f, 1e+06f, useMaxWeight, true) * step;
                if (increment < minIncrement)
                {
                    break;
                }
                velocity += increment;
                if (velocity >= velocityLimit)
                {
                    break;
                }
            }
            velocity = Mathf.Min(velocityLimit, velocity);
            time = i * step;
        }

        public void CancelFlip()
        {
            ResetFlipState();
        }

        /// <summary>
        /// Passing false to InvalidateUnitsCollection skips the attached check, so the consist can
        /// be replaced on an attached vehicle and its derived properties are recomputed
        /// immediately.
        /// </summary>
        public void CopyConsistFrom(VehicleConsist consist, VehicleUnit.CloneOptions options, bool replace = false)
        {
            Consist.CopyFrom(consist, options, replace);
            InvalidateUnitsCollection(false);
        }

        /// <summary>
        /// Copies the consist with the Storage clone option, then copies the schedule or route.
        /// </summary>
        public void CopyFrom(Vehicle original)
        {
            CopyConsistFrom(original.Consist, VehicleUnit.CloneOptions.Storage, false);
            CopyScheduleFrom(original);
        }

        /// <summary>
        /// A vehicle on a shared route joins that same route instead of receiving a copy of its
        /// tasks; only vehicles without a route copy the task list and traverse order.
        /// </summary>
        public void CopyScheduleFrom(Vehicle original)
        {
            if (original.Route != null)
            {
                VehicleRoute.Set(this, original.Route);
            }
            else
            {
                Schedule.CopyFrom(original.Schedule.GetTasks().ToList(), original.Schedule.TraverseOrder);
            }
            ServiceFrequency = original.ServiceFrequency;
        }

        public void CopyScheduleTaskIndexFrom(Vehicle vehicle)
        {
            Schedule.CopyTaskIndexFrom(vehicle.Schedule.TaskIndex);
        }

        public void Flip()
        {
            Flip(PreferableFlipBehavior);
        }

        /// <summary>
        /// Only requests the flip: the destination is cleared, a started current task restarts, and
        /// OnUpdate performs the flip once the vehicle has stopped. Throws
        /// InvalidOperationException when CanFlip is false.
        /// </summary>
        public void Flip(VehicleFlipBehavior behavior)
        {
            if (!CanFlip)
            {
                throw new InvalidOperationException("Vehicle can't flip.");
            }
            FlipBehavior = behavior;
            SetDestination(null);
            if (Schedule.CurrentTask != null && Schedule.CurrentTask.IsStarted)
            {
                Schedule.CurrentTask.Restart();
            }
        }

        /// <summary>
        /// A despawn connection lets the front run past its end by the vehicle's length so the
        /// whole vehicle can leave; e.g. length 20 on a connection of length 10 gives 3. Any other
        /// connection ends at 1.
        /// </summary>
        public float GetMaxPosition(TrackConnection connection)
        {
            if (connection != null && TrackConnectionHelper.IsDespawnConnection(connection))
            {
                return 1f + Length / connection.Length;
            }
            return 1f;
        }

        /// <summary>
        /// Requires at least one unit; on a tie the earlier unit is kept.
        /// </summary>
        public VehicleUnit GetMaxWearUnit()
        {
            VehicleUnit maxWearUnit = Units[0];
            for (int i = 1; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                if (unit.Wear > maxWearUnit.Wear)
                {
                    maxWearUnit = unit;
                }
            }
            return maxWearUnit;
        }

        /// <summary>
        /// Mirror of GetMaxPosition for the reverse direction: when the inner connection despawns,
        /// the position may go one vehicle length below 0, e.g. -2 for length 20 on a connection of
        /// length 10.
        /// </summary>
        public float GetMinPosition(TrackConnection connection)
        {
            if (connection != null && TrackConnectionHelper.IsDespawnConnection(connection.InnerConnection))
            {
                return -Length / connection.Length;
            }
            return 0f;
        }

        /// <summary>
        /// Compares usable power against the unscaled sum of unit powers. A shortfall is attributed
        /// to missing electrification only when electric power exists and the vehicle is
        /// disconnected; any other shortfall reports Wear. A disabled vehicle always reports None.
        /// </summary>
        public VehiclePowerLimitReason GetPowerLimitReason()
        {
            if (IsEnabled && AvailablePower < Power)
            {
                if (!(_availableElectricPower > 0f) || ElectricityConnected)
                {
                    return VehiclePowerLimitReason.Wear;
                }
                return VehiclePowerLimitReason.LackOfElectrification;
            }
            return VehiclePowerLimitReason.None;
        }

        public double GetPrice(bool actual = false)
        {
            return Consist.GetPrice(actual);
        }

        public double GetRunningCosts()
        {
            double runningCosts = 0d;
            for (int i = 0; i < Units.Count; i++)
            {
                runningCosts += Units[i].SharedData.RunningCosts;
            }
            return runningCosts;
        }

        /// <summary>
        /// A detached, disabled or wrecked vehicle costs nothing. Otherwise the multiplier is 0.3
        /// at idle and rises linearly to 1 at full power, e.g. Power01 of 0.5 gives 0.65.
        /// </summary>
        public float GetRunningCostsMultiplier()
        {
            if (!IsAttached || !IsEnabled || IsWrecked)
            {
                return 0f;
            }
            return 0.3f + Power01 * 0.7f;
        }

        /// <summary>
        /// Five percent of the price of each unit that has a reliability value, scaled by the
        /// depot's multiplier, or by 1 when there is no depot; e.g. two such units priced 1000 cost
        /// 100 before the multiplier.
        /// </summary>
        public double GetServicePrice(VehicleDepot depot)
        {
            double price = 0d;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                if (unit.SharedData.Reliability.HasValue)
                {
                    price += unit.SharedData.Price * 0.05f;
                }
            }
            return price * (depot != null ? depot.SharedData.ServicePriceMultiplier : 1f);
        }

        /// <summary>
        /// Gives up at once when the audio throttler refuses. Otherwise it walks the units from the
        /// leading end, in reverse order when flipped, and stops at the first unit that plays a
        /// horn.
        /// </summary>
        public virtual void Horn(bool playFromSource)
        {
            if (!LazyManager<AudioThrottler>.Current.CanPlay(1, 2f))
            {
                return;
            }
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[Flipped ? Units.Count - 1 - i : i];
                if (unit.TryPlayHorn(playFromSource))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Must follow any change to Units. Length and points are rebuilt first, then power,
        /// velocity limit and weights; after that, the units sub-tasks of station tasks are marked
        /// dirty and the electrification level is derived again. Throws while attached unless
        /// throwIfAlreadyAttached is false.
        /// </summary>
        public virtual void InvalidateUnitsCollection(bool throwIfAlreadyAttached = true)
        {
            if (IsAttached && throwIfAlreadyAttached)
            {
                throw new InvalidOperationException("Can't change units collection while vehicle is attached.");
            }
            UpdateLengthAndPoints();
            RecalculatePhysicalProperties();
            InvalidateUnitsTaskTargetUnits();
            InvalidateElectrificationLevel();
        }

        /// <summary>
        /// False without a destination or a found destination connection, or when a given
        /// destination differs from the current one. Otherwise the front must have reached the
        /// destination connection and, unless the trip is non-stop, must also stand at that
        /// connection's maximum position.
        /// </summary>
        public bool IsDestinationReached(IVehicleDestination destination = null)
        {
            if (_destination == null || _destinationConnection == null)
            {
                return false;
            }
            if (destination != null && _destination != destination)
            {
                return false;
            }
            return (_destinationConnectionReached || FrontBound.Connection == _destinationConnection)
                && (_nonStop || FrontBound.Position == GetMaxPosition(_destinationConnection));
        }

        /// <summary>
        /// Draws only in debug mode, with each layer controlled by its own debug setting.
        /// </summary>
        public override void OnDrawGizmos()
        {
            base.OnDrawGizmos();
            if (!Debug)
            {
                return;
            }
            if (DebugSettings.VehicleBrakingDistance && FrontBound.Connection != null && BrakingPoint.Connection != null)
            {
                Vector3 frontPoint = FrontBound.ToWorldPoint();
                Vector3 brakingPoint = BrakingPoint.ToWorldPoint();
                Gizmos.color = Color.green;
                Gizmos.DrawLine(frontPoint, brakingPoint);
                Gizmos.DrawWireSphere(brakingPoint, 0.2f);
            }
            if (DebugSettings.VehicleDestinationStops && Schedule.CurrentTask is RootTask stopsTask)
            {
                Gizmos.color = Color.red;
                foreach (TrackConnection stop in stopsTask.Destination.Stops)
                {
                    if (stop.Track != null)
                    {
                        Gizmos.DrawWireSphere(stop.Position, 0.1f);
                    }
                }
            }
            if (DebugSettings.VehicleDestinationTarget && Schedule.CurrentTask is RootTask targetTask)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(targetTask.Destination.Target, 0.5f);
            }
            if (DebugSettings.VehicleVisitedTrackPathNodes && VisitedTrackPathNodes != null)
            {
                for (int i = 0; i < VisitedTrackPathNodes.Count; i++)
                {
                    // Shades the visited nodes from green at the first to red at the last.
                    float t = (float)i / (VisitedTrackPathNodes.Count - 1);
                    VisitedTrackPathNodes[i].DrawGizmos(Color.Lerp(Color.green, Color.red, t));
                }
            }
        }

        /// <summary>
        /// Per-tick update, and the order matters. Entering a depot takes the vehicle off the track
        /// and ends the tick, and a pending flip is timed only while the vehicle is nearly stopped.
        /// The schedule then picks tasks before Move uses them, and throttle and brake are eased
        /// only after Move has set their instant targets.
        /// </summary>
        public void OnUpdate()
        {
            if (!IsAttached || !_started)
            {
                return;
            }
            if (TryAddToDepot())
            {
                return;
            }
            // The flip timer starts on the first tick with velocity below 0.001. Once FlipDuration
            // has passed, a Reverse toggles Flipped, the bounds are flipped, and the path is
            // rebuilt without allowing a second flip.
            if (IsFlipping && Velocity < 0.001f)
            {
                if (!FlipStartTime.HasValue)
                {
                    FlipStartTime = LazyManager<TimeManager>.Current.WorldTime;
                }
                else if (LazyManager<TimeManager>.Current.WorldTime > FlipEndTime)
                {
                    if (FlipBehavior.Value == VehicleFlipBehavior.Reverse)
                    {
                        Flipped = !Flipped;
                    }
                    FlipImmediately();
                    UpdatePath(false);
                    ResetFlipState();
                }
            }
            Schedule.UpdateTasks();
            OnMoving();
            Move();
            // Mathf.Lerp clamps its factor, so with a 0.02 s frame the raw value moves 2% of the
            // way toward the instant target each tick.
            Power01 = Mathf.Lerp(_rawPower01, _instantPower01, Time.smoothDeltaTime);
            Brake01 = Mathf.Lerp(_rawBrake01, _instantBrake01, Time.smoothDeltaTime);
            DrawDebugInfo();
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnUpdate();
            }
            // Running time accrues only while the vehicle is enabled and not wrecked.
            if (IsEnabled && !IsWrecked)
            {
                RunningTime += Time.deltaTime;
            }
            ChargeOff();
            UpdateWarningIndicator();
            PushNotifications();
        }

        /// <summary>
        /// An attached vehicle is disabled, detached, reset to unflipped and loses any override
        /// task; the GameObject is deactivated whether or not the vehicle was attached.
        /// </summary>
        public void PrepareForDepot()
        {
            if (IsAttached)
            {
                IsEnabled = false;
                Detach();
                Flipped = false;
                if (Schedule.OverrideTask != null)
                {
                    Schedule.RemoveOverrideTask();
                }
            }
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Only units with positive power count. Each unit's power is scaled by its PowerMultiplier
        /// and its weight is added to the powered weight, split into electric and other sources so
        /// that AvailablePower and AvailablePoweredWeight can drop the electric share when
        /// disconnected.
        /// </summary>
        public void RecalculateAvailablePowerAndPoweredWeight()
        {
            _availablePower = 0f;
            _availableElectricPower = 0f;
            _poweredWeight = 0f;
            _electricPoweredWeight = 0f;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                float power = unit.SharedData.Power.GetValueOrDefault() * unit.PowerMultiplier;
                if (power > 0f)
                {
                    if (unit.SharedData.Type == VehicleUnitType.Electric)
                    {
                        _availableElectricPower += power;
                        _electricPoweredWeight += unit.Weight;
                    }
                    else
                    {
                        _availablePower += power;
                        _poweredWeight += unit.Weight;
                    }
                }
            }
        }

        /// <summary>
        /// Weight is the current total; MaxWeight is the total with each unit at its maximum
        /// weight.
        /// </summary>
        public virtual void RecalculateWeights()
        {
            Weight = 0f;
            MaxWeight = 0f;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                Weight += unit.Weight;
                MaxWeight += unit.MaxWeight;
            }
        }

        /// <summary>
        /// Tears down in this order: schedule, units, route membership, then each distinct
        /// destination location in the schedule (the HashSet ensures each is unregistered once),
        /// then the vehicle manager, then the base.
        /// </summary>
        public override void Remove()
        {
            Schedule.OnVehicleRemove();
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnRemove();
            }
            Route?.Unset(this);
            HashSet<VehicleDestinationLocation> locations = new HashSet<VehicleDestinationLocation>();
            ImmutableList<RootTask> tasks = Schedule.GetTasks();
            for (int i = 0; i < tasks.Count; i++)
            {
                locations.Add(tasks[i].Destination.Location);
            }
            foreach (VehicleDestinationLocation location in locations)
            {
                LazyManager<VehicleDestinationLocationManager>.Current.UnregisterVehicleServiced(location, this);
            }
            LazyManager<VehicleManager>.Current.Unregister(this);
            base.Remove();
        }

        /// <summary>
        /// True when any unit with a reliability value has a wear time above its service interval
        /// scaled by the chosen service frequency; units without a reliability value never require
        /// service.
        /// </summary>
        public bool RequiresService()
        {
            float intervalMultiplier = VehicleWearHelper.ToServiceIntervalMultiplier(ServiceFrequency);
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                if (unit.SharedData.Reliability.HasValue && unit.WearTime > unit.ServiceInterval * intervalMultiplier)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exploded units start from the cached dark material instead of the palette material. Only
        /// renderers whose current material has the _WhiteModeColor property are changed: a color
        /// or ignoreWhiteMode gives a cached tinted copy, and otherwise the base material is
        /// restored.
        /// </summary>
        public virtual void SetTint(Color? color, bool ignoreWhiteMode = false)
        {
            Material paletteMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                Material material = unit.Exploded
                    ? LazyManager<TintMaterialCache>.Current.Get(paletteMaterial, ExplodedTintColor, false)
                    : paletteMaterial;
                foreach (MeshRenderer meshRenderer in unit.GetComponentsInChildren<MeshRenderer>())
                {
                    if (meshRenderer.sharedMaterial.HasProperty("_WhiteModeColor"))
                    {
                        if (color.HasValue || ignoreWhiteMode)
                        {
                            meshRenderer.sharedMaterial = LazyManager<TintMaterialCache>.Current.Get(material, color, ignoreWhiteMode);
                        }
                        else
                        {
                            meshRenderer.sharedMaterial = material;
                        }
                    }
                }
            }
        }

        public bool TryFindPath(IVehicleDestination target)
        {
            return TryFindPath(target, out float _);
        }

        /// <summary>
        /// Distance is the sum of the lengths of every connection in the found path, including the
        /// connection the search started on; flipping is allowed when CanFlip is true. The pooled
        /// list is returned when it is disposed.
        /// </summary>
        public bool TryFindPath(IVehicleDestination target, out float distance)
        {
            distance = 0f;
            using (PooledList<TrackConnection> path = PooledList<TrackConnection>.Take())
            {
                if (!TryFindPath(target, null, CanFlip, path, out TrackConnection _, out bool _))
                {
                    return false;
                }
                foreach (TrackConnection connection in path)
                {
                    distance += connection.Length;
                }
                return true;
            }
        }

        public bool TryFindPath(TrackConnection origin, IVehicleDestination target)
        {
            using (PooledList<TrackConnection> path = PooledList<TrackConnection>.Take())
            {
                return TryFindPath(origin, target, path);
            }
        }

        /// <summary>
        /// Services the vehicle when forced or due and the company can pay. The price is charged as
        /// a running cost and counted, every unit with a reliability value is serviced, and a money
        /// hint appears at the depot. Returns false when service is not due or money is short.
        /// </summary>
        public bool TryService(VehicleDepot depot, bool force)
        {
            if (force || RequiresService())
            {
                double price = GetServicePrice(depot);
                if (Company.HasEnoughMoney(price))
                {
                    Company.AddMoney(-price, BudgetItem.VehicleRunningCosts, true);
                    RunningCostsCounter.Add(price);
                    for (int i = 0; i < Units.Count; i++)
                    {
                        if (Units[i].SharedData.Reliability.HasValue)
                        {
                            Units[i].OnService();
                        }
                    }
                    FloatingHint.ShowMoneyHint(-price, depot.HintPosition, (string)S.ServiceHintReason);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Throws when detached or already wrecked. IsWrecked is set before the unit callbacks run;
        /// then explosive units start their delayed explosions and a critical notification is
        /// pushed.
        /// </summary>
        public virtual void Wreck()
        {
            if (!CanWreck)
            {
                throw new InvalidOperationException("Can't wreck, oopsy!");
            }
            IsWrecked = true;
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnWrecked();
            }
            ExplodeUnits();
            Manager<NotificationManager>.Current.PushCritical(
                (string)S.NotificationVehicleWreckedTitle,
                string.Format((string)S.NotificationVehicleWreckedMessage, Name),
                new GoToVehicleNotificationAction(this),
                null);
        }

        internal void OnAddedToDepot(VehicleDepot depot)
        {
            Depot = depot;
        }

        /// <summary>
        /// Records the purchase time, assigns a generated driver when the current driver has no
        /// name, and stamps any unit that has no buy time.
        /// </summary>
        internal void OnBought()
        {
            BuyTime = LazyManager<TimeManager>.Current.WorldTime;
            if (Driver.Name == null)
            {
                Driver = LazyManager<NamesProvider>.Current.GetPerson();
            }
            OnBoughtOrEdited();
        }

        /// <summary>
        /// Marks the consist's units dirty and stamps any units that have no buy time with the
        /// current time.
        /// </summary>
        internal void OnEdited()
        {
            Consist.MarkUnitsDirty();
            OnBoughtOrEdited();
        }

        internal void OnReleasedFromDepot()
        {
            Depot = null;
        }

        /// <summary>
        /// Stores the route and raises the manager's route-set event; the schedule is not touched
        /// here.
        /// </summary>
        internal void SetRouteInternal(VehicleRoute route)
        {
            _route = route;
            LazyManager<VehicleRouteManager>.Current.RaiseRouteSetEvent(this, route);
        }

        /// <summary>
        /// Refreshes the destination from the schedule and, when no path is known or the path's
        /// front has changed and no flip is pending, searches a new path. IsLost then means a
        /// destination with no found connection while not flipping, and OnIsLostChanged fires only
        /// when that value changes.
        /// </summary>
        internal void TryUpdateDestinationAndPath()
        {
            UpdateDestination();
            if ((IsPathUnknown() || IsPathBroken()) && !IsFlipping)
            {
                TryUpdatePath(true);
            }
            bool wasLost = IsLost;
            IsLost = !IsFlipping && _destination != null && _destinationConnection == null;
            if (wasLost != IsLost)
            {
                OnIsLostChanged();
            }
        }

        protected internal override void OnAttached()
        {
            base.OnAttached();
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnAttached();
            }
        }

        /// <summary>
        /// Units are restored as well. Vehicles in a depot stop here; others set the braking point
        /// to the front and subscribe to the pause and time-of-day events, which OnDetached
        /// unsubscribes.
        /// </summary>
        protected internal override void OnAttachedOrRestored()
        {
            base.OnAttachedOrRestored();
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnAttachedOrRestored();
            }
            if (IsInDepot)
            {
                return;
            }
            BrakingPoint = FrontBound;
            LazyManager<TimeManager>.Current.PausedChanged += OnPausedChanged;
            Manager<LightingManager>.Current.TimeOfDayChanged += OnTimeOfDayChanged;
        }

        /// <summary>
        /// Vehicles in a depot skip the base restore.
        /// </summary>
        protected internal override void OnRestored()
        {
            if (IsInDepot)
            {
                return;
            }
            base.OnRestored();
        }

        /// <summary>
        /// A removed track wrecks the vehicle only when it is attached and not already wrecked.
        /// </summary>
        protected internal override void OnTrackRemoved()
        {
            if (CanWreck)
            {
                Wreck();
            }
        }

        /// <summary>
        /// Reads fields in exactly the order Write writes them. Saves older than schema 2 carry an
        /// extra int that is read and dropped, and a negative stored buy time reads back as 0.
        /// Velocity goes through its setter so clamping and Cutoff apply, while _name and
        /// _isEnabled are set directly so that NameChanged and OnIsEnabledChanged do not fire.
        /// </summary>
        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            if (SchemaVersion<Vehicle>.OlderThan(2))
            {
                reader.ReadInt();
            }
            BuyTime = Mathf.Max(reader.ReadFloat(), 0f);
            RunningTime = reader.ReadFloat();
            _name = reader.ReadString();
            Velocity = reader.ReadFloat();
            _isEnabled = reader.ReadBool();
            IsWrecked = reader.ReadBool();
            Driver = reader.ReadPerson();
            MuteUnprofitableNotification = reader.ReadBool();
            _enableTime = reader.ReadFloat();
            if (SchemaVersion<Vehicle>.AtLeast(3))
            {
                // Flip state is stored from schema 3 on; older saves leave it unset.
                FlipBehavior = (VehicleFlipBehavior?)reader.ReadNullableInt();
                FlipStartTime = reader.ReadNullableFloat();
            }
            // Before schema 4 no value is stored, so the last non-idle time starts at the current
            // world time.
            LastNonIdleTime = SchemaVersion<Vehicle>.AtLeast(4) ? reader.ReadFloat() : LazyManager<TimeManager>.Current.WorldTime;
            if (SchemaVersion<Vehicle>.AtLeast(5))
            {
                ServiceFrequency = (VehicleServiceFrequency)reader.ReadInt();
            }
            if (SchemaVersion<Vehicle>.AtLeast(1))
            {
                ItemsTransferredCounter.Read(reader);
                MoneyEarnedCounter.Read(reader);
                RunningCostsCounter.Read(reader);
                WorldTraveledDistanceCounter.Read(reader);
            }
            else
            {
                // Saves older than schema 1 hold month period counters; they are read into
                // throwaway objects only to advance the reader.
                new PeriodCounterInt(Period.Month).Read(reader);
                new PeriodCounterDouble(Period.Month).Read(reader);
                new PeriodCounterDouble(Period.Month).Read(reader);
                new PeriodCounterFloat(Period.Month).Read(reader);
            }
            // Older consist data carries no vehicle type, so the type is set from Type before
            // reading.
            if (SchemaVersion<VehicleConsist>.OlderThan(1))
            {
                Consist.SetVehicleType(Type);
            }
            Consist.Read(reader);
            // Recomputes derived properties from the loaded units before the schedule is read;
            // false skips the attached check.
            InvalidateUnitsCollection(false);
            Schedule.Read(reader);
        }

        /// <summary>
        /// Vehicles in a depot are hidden; others are restored with a flag that is true only when
        /// attached and not wrecked.
        /// </summary>
        protected internal override void Restore()
        {
            if (IsInDepot)
            {
                transform.SetActive(false);
                return;
            }
            RestoreInternal(IsAttached && !IsWrecked);
        }

        /// <summary>
        /// Always writes the newest schema layout, field by field in the order Read expects.
        /// </summary>
        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteFloat(BuyTime);
            writer.WriteFloat(RunningTime);
            writer.WriteString(Name);
            writer.WriteFloat(Velocity);
            writer.WriteBool(IsEnabled);
            writer.WriteBool(IsWrecked);
            writer.WritePerson(Driver);
            writer.WriteBool(MuteUnprofitableNotification);
            writer.WriteFloat(_enableTime);
            writer.WriteNullableInt((int?)FlipBehavior);
            writer.WriteNullableFloat(FlipStartTime);
            writer.WriteFloat(LastNonIdleTime);
            writer.WriteInt((int)ServiceFrequency);
            ItemsTransferredCounter.Write(writer);
            MoneyEarnedCounter.Write(writer);
            RunningCostsCounter.Write(writer);
            WorldTraveledDistanceCounter.Write(writer);
            Consist.Write(writer);
            Schedule.Write(writer);
        }

        protected override void Awake()
        {
            base.Awake();
            Schedule = new VehicleSchedule(this);
        }

        /// <summary>
        /// Computes (v² − t²) over twice the fixed deceleration of 0.49, which scales to 3.43, then
        /// applies ScaleDistance; e.g. braking from 10 to 0 gives 100 / 6.86 ≈ 14.6, divided by 5 ≈
        /// 2.9. Returns zero when already stopped.
        /// </summary>
        protected float GetBrakingDistance(float tagetVelocity = 0f)
        {
            if (Velocity == 0f)
            {
                return 0f;
            }
            float deceleration = ScaleAcceleration(-0.49f);
            return ScaleDistance((tagetVelocity * tagetVelocity - Velocity * Velocity) / (2f * deceleration));
        }

        /// <summary>
        /// Distance searched beyond the braking distance; GetBrakingPoint subtracts it again for
        /// obstacles that IsExtraBrakingDistanceObstacle accepts.
        /// </summary>
        protected virtual float GetExtraBrakingDistance()
        {
            return 0f;
        }

        /// <summary>
        /// Reset at every Move, so SetAllowedVelocity calls that tick can only lower it from the
        /// velocity limit.
        /// </summary>
        protected virtual void InvalidateAllowedVelocity()
        {
            AllowedVelocity = VelocityLimit;
            AllowedVelocityLimited = false;
            AllowedVelocityLimitedReason = null;
        }

        protected virtual bool IsExtraBrakingDistanceObstacle(object obstacle)
        {
            return true;
        }

        /// <summary>
        /// Moves no farther than the braking point, so the vehicle cannot pass the obstacle or
        /// signal ahead. It then integrates velocity toward the allowed velocity, or toward zero
        /// when an obstacle lies within braking range or the vehicle cannot drive.
        /// </summary>
        protected void Move()
        {
            if (!IsAttached || IsWrecked)
            {
                return;
            }
            if (Units.Count == 0)
            {
                return;
            }
            TravelResult brakingPoint = GetBrakingPoint();
            BrakingPoint = brakingPoint.TrackPosition;
            bool canDrive = IsPowered && IsEnabled;
            float velocity = Velocity;
            if (canDrive)
            {
                // A floor of 0.01 lets a stopped vehicle that can drive creep forward this tick.
                velocity = Mathf.Max(velocity, 0.01f);
            }
            float distance = Mathf.Min(ScaleDistance(velocity) * Time.smoothDeltaTime, brakingPoint.TraveledDistance);
            MoveBounds(distance, false);
            WorldTraveledDistanceCounter.Add(distance);
            InvalidateAllowedVelocity();
            float targetVelocity = brakingPoint.Obstacle == null && canDrive ? AllowedVelocity : 0f;
            // Integrates from the raw velocity rather than the cut-off one, so small speeds can
            // still build up.
            Velocity = _rawVelocity + CalcAcceleration(_rawVelocity, targetVelocity, brakingPoint.TraveledDistance, false, false) * Time.smoothDeltaTime;
            // Waiting for a signal means the closed-signal obstacle is less than 0.1 ahead and no
            // flip is pending.
            IsWaitingForOpenSignal = brakingPoint.Obstacle == Train.ClosedSignalObstacle && brakingPoint.TraveledDistance < 0.1f && !IsFlipping;
            // Idle means stopped with an empty schedule or stopped while still on the way; a
            // vehicle stopped at its destination is not idle.
            bool idle = brakingPoint.TraveledDistance == 0f && (Schedule.IsEmpty || OnTheWay());
            if (!idle)
            {
                LastNonIdleTime = LazyManager<TimeManager>.Current.WorldTime;
            }
        }

        /// <summary>
        /// Latches arrival at the destination connection for IsDestinationReached.
        /// </summary>
        protected override void OnConnectionReached(TrackConnection connection)
        {
            base.OnConnectionReached(connection);
            if (_destinationConnection == connection)
            {
                _destinationConnectionReached = true;
            }
        }

        /// <summary>
        /// Clears motion and braking state, removes the warning indicator and unsubscribes the
        /// events added in OnAttachedOrRestored.
        /// </summary>
        protected override void OnDetached()
        {
            base.OnDetached();
            Velocity = 0f;
            Power01 = 0f;
            Brake01 = 0f;
            BrakingPoint = default(TrackPosition);
            Schedule.OnVehicleDetached();
            _warningIndicatorType = WarningIndicatorType.None;
            TryRemoveWarningIndicator();
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnDetached();
            }
            LazyManager<TimeManager>.Current.PausedChanged -= OnPausedChanged;
            Manager<LightingManager>.Current.TimeOfDayChanged -= OnTimeOfDayChanged;
        }

        protected virtual void OnIsEnabledChanged()
        {
            LazyManager<VehicleManager>.Current.RaiseIsEnabledChangedEvent(this);
        }

        protected virtual void OnIsLostChanged()
        {
            LazyManager<VehicleManager>.Current.RaiseIsLostChangedEvent(this);
        }

        protected virtual void OnMoving()
        {
        }

        protected virtual void OnPathUpdated()
        {
        }

        /// <summary>
        /// True while a destination connection is known and the front is neither on it nor at
        /// position 1 of its current connection.
        /// </summary>
        protected bool OnTheWay()
        {
            return _destination != null
                && _destinationConnection != null
                && FrontBound.Connection != _destinationConnection
                && FrontBound.Position != 1f;
        }

        protected virtual void PushIsLostNotification()
        {
            Manager<NotificationManager>.Current.PushWarning(
                (string)S.NotificationVehicleLostTitle,
                S.NotificationVehicleLostMessage.Format(Name),
                new GoToVehicleNotificationAction(this),
                FontIcon.FaSolid("\uF128"));
        }

        /// <summary>
        /// With an empty schedule, the vehicle does not continue onto a despawn connection.
        /// </summary>
        protected override TrackConnection SelectNextConnection(TrackConnection connection)
        {
            if (Schedule.IsEmpty && TrackConnectionHelper.IsDespawnConnection(connection))
            {
                return null;
            }
            return base.SelectNextConnection(connection);
        }

        /// <summary>
        /// Keeps only the lowest request of the tick together with its reason; higher values are
        /// ignored.
        /// </summary>
        protected virtual void SetAllowedVelocity(float allowedVelocity, string reason)
        {
            if (allowedVelocity >= AllowedVelocity)
            {
                return;
            }
            AllowedVelocity = allowedVelocity;
            AllowedVelocityLimited = true;
            AllowedVelocityLimitedReason = reason;
        }

        /// <summary>
        /// Debug only; timings above 1 ms are shown in red.
        /// </summary>
        protected void ShowUpdatePathHint(int nodesVisited, double elapsedMilliseconds)
        {
            if (!DebugSettings.VehicleUpdatePath)
            {
                return;
            }
            string text = string.Format("Update path [{0} nodes] [{1} ms]", nodesVisited, elapsedMilliseconds.ToString("F2"));
            Color color = elapsedMilliseconds > 1d ? Color.red : Color.white;
            FloatingHint.ShowHint(text, HeadPosition.GetValueOrDefault(), color, new PanelColor(Color.black, 0.4f));
            UnityEngine.Debug.Log(text);
        }

        protected void Start()
        {
            _started = true;
        }

        /// <summary>
        /// Searches toward the current destination, extended to the next destination when one is
        /// set.
        /// </summary>
        protected bool TryFindPath(bool canFlip, List<TrackConnection> result, out TrackConnection resultConnection, out bool flip)
        {
            return TryFindPath(_destination, _nextDestination, canFlip, result, out resultConnection, out flip);
        }

        /// <summary>
        /// Tries driving ahead and, when canFlip is true, driving after a flip; the flip option is
        /// tried first when the vehicle has only a rear cab. For the flip case, the rear is found
        /// by moving back one vehicle length from the end of the braking point's connection, and
        /// the search starts from that connection's reverse. resultConnection is then null and flip
        /// is true.
        /// </summary>
        protected bool TryFindPath(IVehicleDestination target, IVehicleDestination nextTarget, bool canFlip, List<TrackConnection> result, out TrackConnection resultConnection, out bool flip)
        {
            bool rearFirst = !FrontCab && RearCab;
            for (int i = 0; i < 2; i++)
            {
                if ((i == 0) ^ rearFirst)
                {
                    if (TryFindPath(FrontBound.Connection, target, nextTarget, result, out resultConnection))
                    {
                        flip = false;
                        return true;
                    }
                }
                else if (canFlip)
                {
                    TrackPosition front = BrakingPoint;
                    front.Position = GetMaxPosition(front.Connection);
                    TrackPosition rear = WrappedTravel(front, -Length, false, null).TrackPosition;
                    if (TryFindPath(rear.Connection.InnerConnection, target, result))
                    {
                        resultConnection = null;
                        flip = true;
                        return true;
                    }
                }
            }
            resultConnection = null;
            flip = false;
            return false;
        }

        /// <summary>
        /// On success, appends the path to nextTarget without its first entry, which repeats the
        /// last connection; if that second search fails, the plain path still counts.
        /// resultConnection is the last connection before the appended part.
        /// </summary>
        protected bool TryFindPath(TrackConnection origin, IVehicleDestination target, IVehicleDestination nextTarget, List<TrackConnection> result, out TrackConnection resultConnection)
        {
            if (!TryFindPath(origin, target, result))
            {
                resultConnection = null;
                return false;
            }
            TrackConnection lastConnection = result[result.Count - 1];
            if (nextTarget != null)
            {
                using (PooledList<TrackConnection> nextPath = PooledList<TrackConnection>.Take())
                {
                    if (TryFindPath(lastConnection, nextTarget, nextPath))
                    {
                        for (int i = 1; i < nextPath.Count; i++)
                        {
                            result.Add(nextPath[i]);
                        }
                    }
                }
            }
            resultConnection = lastConnection;
            return true;
        }

        /// <summary>
        /// Each unit's offset is the length of the units before it, and the total grows by both
        /// coupling lengths, with flags marking the first and last unit; e.g. units whose couplings
        /// add up to 5 and 7 get offsets 0 and 5 and a length of 12.
        /// </summary>
        protected void UpdateLengthAndPoints()
        {
            Points.Clear();
            Length = 0f;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                unit.Offset = Length;
                unit.FillPoints(Points, Length);
                Length += unit.GetCoupling1Length(i == 0) + unit.GetCoupling2Length(i == Units.Count - 1);
            }
        }

        /// <summary>
        /// Flipping is allowed only when the vehicle can flip and the caller also permits it.
        /// </summary>
        protected void UpdatePath(bool canFlip = false)
        {
            if (_destination == null)
            {
                return;
            }
            _destination.Invalidate();
            UpdatePathIntenal(CanFlip && canFlip);
            OnPathUpdated();
        }

        protected override void UpdateTransform()
        {
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].UpdatePosition();
            }
        }

        /// <summary>
        /// Force model for one step. The required force is weight times the velocity gap, zeroed
        /// when its magnitude is below 1. Above velocity 0.1, rolling resistance and drag oppose
        /// motion. If force is still missing, an uphill slope adds to the demand, and tractive
        /// force is the least of that demand, power over velocity (velocity floored at 5) and
        /// adhesion. Otherwise the brakes supply up to 0.05 of weight times gravity.
        /// </summary>
        private float CalcAcceleration(float velocity, float targetVelocity, float availableDistance, bool useMaxWeight = false, bool ignoreSlopes = false)
        {
            float weight = useMaxWeight ? MaxWeight : Weight;
            // E.g. weight 100 moving at 10 toward a target of 20 needs 1000.
            float requiredForce = weight * (targetVelocity - velocity);
            if (Mathf.Abs(requiredForce) < 1f)
            {
                requiredForce = 0f;
            }
            float totalForce = 0f;
            _rollingResistanceForce = 0f;
            _dragForce = 0f;
            if (velocity > 0.1f)
            {
                _rollingResistanceForce = -1f * RollingResistanceCoefficient * weight * Gravity;
                totalForce += _rollingResistanceForce;
                // Drag grows with velocity squared and by 5% per unit.
                _dragForce = -DragCoefficient * DragArea * (AirDensity * velocity * velocity / 2f) * (1f + Units.Count * BrakeCoefficient);
                totalForce += _dragForce;
            }
            float missingForce = requiredForce - totalForce;
            _slopeForce = 0f;
            _slopeForceFactor = 0f;
            _tractiveForce = 0f;
            _limitedTractiveForce = 0f;
            _brakingForce = 0f;
            _instantPower01 = 0f;
            _instantBrake01 = 0f;
            if (missingForce > 0f)
            {
                _slopeForce = ignoreSlopes ? 0f : GetSlopeForce(useMaxWeight);
                // Uphill force fades in between VelocityLimit/15 and twice that value, squared.
                // With a limit of 30 there is none below 2 and full force from 4, e.g. a factor of
                // 0.25 at velocity 3. Subtracting the negative slope force raises the demand.
                if (_slopeForce < 0f)
                {
                    float slopeVelocity = VelocityLimit / 15f;
                    _slopeForceFactor = Mathf.Pow(Mathf.InverseLerp(slopeVelocity, slopeVelocity * 2f, velocity), 2f);
                    _slopeForce *= _slopeForceFactor;
                    missingForce -= _slopeForce;
                }
                totalForce += _slopeForce;
                // E.g. power 1000 at velocity 2 gives 200, the same as at velocity 5.
                float maxTractiveForce = AvailablePower / Mathf.Max(velocity, 5f);
                _limitedTractiveForce = FrictionCoefficient * (AvailablePoweredWeight * Gravity);
                _tractiveForce = Mathf.Min(missingForce, Mathf.Min(maxTractiveForce, _limitedTractiveForce));
                // Fraction of the power-limited force actually used, so adhesion limits or low
                // demand show as partial throttle.
                _instantPower01 = maxTractiveForce > 0f ? _tractiveForce / maxTractiveForce : 0f;
                totalForce += _tractiveForce;
            }
            else
            {
                // E.g. weight 100 allows at most -49; a need of -20 brakes at 20/49 ≈ 0.41.
                float maxBrakingForce = -BrakeCoefficient * weight * Gravity;
                _brakingForce = Mathf.Max(missingForce, maxBrakingForce);
                _instantBrake01 = _brakingForce / maxBrakingForce;
                totalForce += _brakingForce;
            }
            _acceleration = ScaleAcceleration(totalForce / weight);
            // When slowing, the deceleration is increased if needed to reach targetVelocity within
            // availableDistance scaled by 5. With zero distance and a lower target the quotient is
            // negative infinity, and the Velocity setter then clamps the result to zero.
            if (_acceleration < 0f)
            {
                float requiredAcceleration = (Mathf.Pow(targetVelocity, 2f) - Mathf.Pow(velocity, 2f)) / (2f * availableDistance * 5f);
                if (requiredAcceleration < _acceleration)
                {
                    _acceleration = requiredAcceleration;
                }
            }
            return _acceleration;
        }

        /// <summary>
        /// This frame's running costs, scaled by the multiplier, a fixed rate factor and deltaTime;
        /// nothing is charged when the result is zero.
        /// </summary>
        private void ChargeOff()
        {
            double costs = GetRunningCosts() * GetRunningCostsMultiplier() * 9.259259240934625E-05 * Time.deltaTime;
            if (costs > 0d)
            {
                Company.AddMoney(-costs, BudgetItem.VehicleRunningCosts, true);
                RunningCostsCounter.Add(costs);
            }
        }

        /// <summary>
        /// Values at or below 0.01, and NaN, become zero.
        /// </summary>
        private float Cutoff(float value)
        {
            if (!(value > 0.01f))
            {
                return 0f;
            }
            return value;
        }

        /// <summary>
        /// Debug overlay showing the results of the last force computation.
        /// </summary>
        private void DrawDebugInfo()
        {
            if (!Debug || !DebugSettings.VehicleForces)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("WorldTraveledDistance {0}", WorldTraveledDistanceCounter.Lifetime));
            sb.AppendLine();
            sb.AppendLine(string.Format("Velocity {0} ({1})", Velocity, _rawVelocity));
            sb.AppendLine(string.Format("VelocityLimit {0}", VelocityLimit));
            sb.AppendLine(string.Format("AllowedVelocity {0}", AllowedVelocity));
            sb.AppendLine(string.Format("AllowedVelocityLimited {0}", AllowedVelocityLimited));
            sb.AppendLine(string.Format("Power {0}", Power));
            sb.AppendLine(string.Format("Weight {0}", Weight));
            sb.AppendLine(string.Format("AvailablePower {0}", AvailablePower));
            sb.AppendLine(string.Format("AvailablePoweredWeight {0}", AvailablePoweredWeight));
            sb.AppendLine();
            sb.AppendLine(string.Format("InstantPower01 {0}", _instantPower01));
            sb.AppendLine(string.Format("Power01 {0} ({1})", Power01, _rawPower01));
            sb.AppendLine(string.Format("InstantBrake01 {0}", _instantBrake01));
            sb.AppendLine(string.Format("Brake01 {0} ({1})", Brake01, _rawBrake01));
            sb.AppendLine();
            sb.AppendLine(string.Format("TractiveForce {0}", _tractiveForce));
            sb.AppendLine(string.Format("LimitedTractiveForce {0}", _limitedTractiveForce));
            sb.AppendLine(string.Format("RollingResistanceForce {0}", _rollingResistanceForce));
            sb.AppendLine(string.Format("DragForce {0}", _dragForce));
            sb.AppendLine(string.Format("BrakingForce {0}", _brakingForce));
            sb.AppendLine(string.Format("SlopeForce {0}", _slopeForce));
            sb.AppendLine(string.Format("SlopeForceFactor {0}", _slopeForceFactor));
            sb.AppendLine();
            sb.Append(string.Format("Acceleration {0}", _acceleration));
            GUIHelper.Draw(() =>
            {
                GUILayout.TextArea(sb.ToString());
            });
        }

        /// <summary>
        /// The unit is marked exploded at once so ExplodeUnits skips it later. After a random delay
        /// of up to 3 s, it explodes 2 above its rounded position with a strength drawn from
        /// 70–100% and rounded up (e.g. 7 gives 5 to 7), then every renderer is darkened.
        /// </summary>
        private IEnumerator ExplodeUnit(VehicleUnit unit, float explosiveStrength)
        {
            unit.Exploded = true;
            yield return new WaitForSeconds(UnityEngine.Random.value * 3f);
            LazyManager<TNT>.Current.Explode(
                Xyz.Round(unit.transform.position) + Xyz.Up * 2,
                Mathf.CeilToInt(UnityEngine.Random.Range(explosiveStrength * 0.7f, explosiveStrength)),
                true);
            foreach (Renderer unitRenderer in unit.GetComponentsInChildren<Renderer>())
            {
                unitRenderer.sharedMaterial = LazyManager<TintMaterialCache>.Current.Get(unitRenderer.sharedMaterial, ExplodedTintColor, false);
            }
        }

        /// <summary>
        /// Each unit not yet exploded uses the larger of its own explosive strength and that of its
        /// non-empty explosive storage, with 7 when a strength is unset; units with a result of
        /// zero do not explode.
        /// </summary>
        private void ExplodeUnits()
        {
            const float defaultStrength = 7f;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                if (unit.Exploded)
                {
                    continue;
                }
                float unitStrength = unit.SharedData.Explosive
                    ? unit.SharedData.ExplosiveStrength ?? defaultStrength
                    : 0f;
                Storage storage = unit.Storage;
                float storageStrength = storage?.Explosive == true && unit.Storage.Count > 0
                    ? storage?.ExplosiveStrength ?? defaultStrength
                    : 0f;
                float strength = Mathf.Max(unitStrength, storageStrength);
                if (strength > 0f)
                {
                    StartCoroutine(ExplodeUnit(unit, strength));
                }
            }
        }

        /// <summary>
        /// Travels ahead by the braking distance (at least 0.1) plus the extra distance. For
        /// obstacles that count toward the extra distance, the returned distance is shortened by it
        /// so the vehicle stops that much earlier; other obstacles beyond the plain braking
        /// distance are dropped.
        /// </summary>
        private TravelResult GetBrakingPoint()
        {
            float brakingDistance = Mathf.Max(0.1f, GetBrakingDistance(0f));
            float extraBrakingDistance = GetExtraBrakingDistance();
            TravelResult result = WrappedTravel(FrontBound, brakingDistance + extraBrakingDistance, Schedule.CurrentTask == null && !IsFlipping, this);
            if (IsExtraBrakingDistanceObstacle(result.Obstacle))
            {
                result.TraveledDistance = Mathf.Max(0f, result.TraveledDistance - extraBrakingDistance);
            }
            else if (result.TraveledDistance > brakingDistance)
            {
                result.Obstacle = null;
            }
            return result;
        }

        /// <summary>
        /// Sums each unit's weight times its downhill slope along the vehicle's direction, negating
        /// a unit's forward vector when its flip differs from the vehicle's, then scales the sum by
        /// a fixed factor and gravity. A positive result pushes forward; a negative one holds back.
        /// </summary>
        private float GetSlopeForce(bool useMaxWeight)
        {
            float slopeWeight = 0f;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                float slope = Vector3.Dot(unit.transform.forward * (Flipped ^ unit.Flipped ? -1 : 1), Vector3.down) * 0.1923077f;
                slopeWeight += (useMaxWeight ? unit.MaxWeight : unit.Weight) * slope;
            }
            return slopeWeight * Gravity;
        }

        /// <summary>
        /// Considers only units with power above zero. No powered units, or no electric ones, gives
        /// None; all electric gives Full; a mix gives Partial.
        /// </summary>
        private void InvalidateElectrificationLevel()
        {
            bool allElectric = true;
            bool noneElectric = true;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                if (unit.SharedData.Power > 0f)
                {
                    bool electric = unit.SharedData.Type == VehicleUnitType.Electric;
                    allElectric &= electric;
                    noneElectric &= !electric;
                }
            }
            ElectrificationLevel = noneElectric
                ? VehicleElectrificationLevel.None
                : allElectric ? VehicleElectrificationLevel.Full : VehicleElectrificationLevel.Partial;
        }

        /// <summary>
        /// The units have changed, so each units sub-task of every station task must pick its
        /// target units again.
        /// </summary>
        private void InvalidateUnitsTaskTargetUnits()
        {
            ImmutableList<RootTask> tasks = Schedule.GetTasks();
            for (int i = 0; i < tasks.Count; i++)
            {
                if (tasks[i] is VehicleStationTask stationTask)
                {
                    ImmutableList<SubTask> subTasks = stationTask.GetSubTasks();
                    for (int j = 0; j < subTasks.Count; j++)
                    {
                        if (subTasks[j] is UnitsTask unitsTask)
                        {
                            unitsTask.MarkTargetUnitsDirty();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Broken when a path front was recorded and the entry at the front is no longer that
        /// connection.
        /// </summary>
        private bool IsPathBroken()
        {
            return _lastConnection != null && Path[Path.FrontIndex] != _lastConnection;
        }

        private bool IsPathUnknown()
        {
            return _destination != null && _destinationConnection == null;
        }

        /// <summary>
        /// Units that already have a buy time keep it.
        /// </summary>
        private void OnBoughtOrEdited()
        {
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                if (unit.BuyTime < 0f)
                {
                    unit.BuyTime = LazyManager<TimeManager>.Current.WorldTime;
                }
            }
        }

        private void OnPausedChanged(bool paused)
        {
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnPausedChanged(paused);
            }
        }

        private void OnTimeOfDayChanged(TimeOfDay timeOfDay)
        {
            for (int i = 0; i < Units.Count; i++)
            {
                Units[i].OnTimeOfDayChanged(timeOfDay);
            }
        }

        /// <summary>
        /// The unpowered and lost warnings each fire once on entering their state, when Helper.Set
        /// reports a change to true. The unprofitable warning fires whenever a check period comes
        /// due and ItemsTransferredCounter.Sum(0) is zero.
        /// </summary>
        private void PushNotifications()
        {
            if (Helper.Set(ref _isUnpowered, !IsPowered) && _isUnpowered)
            {
                Manager<NotificationManager>.Current.PushWarning(
                    (string)S.NotificationVehicleUnpoweredTitle,
                    S.NotificationVehicleUnpoweredMessage.Format(Name),
                    new GoToVehicleNotificationAction(this),
                    FontIcon.FaSolid("\uF1E6"));
            }
            if (Helper.Set(ref _isLost, IsLost) && _isLost)
            {
                PushIsLostNotification();
            }
            if (ShouldCheckForUnprofitable() && ItemsTransferredCounter.Sum(0) == 0)
            {
                Manager<NotificationManager>.Current.PushWarning(
                    (string)S.NotificationVehicleUnprofitableTitle,
                    S.NotificationVehicleUnprofitableMessage.Format(Name),
                    new GoToVehicleNotificationAction(this),
                    FontIcon.FaSolid("\uF155"));
            }
        }

        /// <summary>
        /// The velocity output becomes MaxWeightEstimatedVelocityLimit and the time output becomes
        /// MaxWeightEstimatedAcceleration.
        /// </summary>
        private void RecalculateMaxWeightEstimatedVelocityLimit()
        {
            CalculateEstimatedVelocityLimit(VelocityLimit, true, out float velocity, out float time);
            MaxWeightEstimatedVelocityLimit = velocity;
            MaxWeightEstimatedAcceleration = time;
        }

        /// <summary>
        /// Power sums unscaled unit power, and VelocityLimit is the lowest limit among units that
        /// declare one, or 0 when none do; e.g. 30, unset and 25 give 25. The max-weight estimate
        /// runs last because it reads the power, weights and limit set before it.
        /// </summary>
        private void RecalculatePhysicalProperties()
        {
            Power = 0f;
            float? velocityLimit = null;
            for (int i = 0; i < Units.Count; i++)
            {
                VehicleUnit unit = Units[i];
                Power += unit.SharedData.Power.GetValueOrDefault();
                float? unitVelocityLimit = unit.SharedData.VelocityLimit;
                if (unitVelocityLimit.HasValue)
                {
                    velocityLimit = Mathf.Min(velocityLimit ?? float.MaxValue, unitVelocityLimit.Value);
                }
            }
            VelocityLimit = velocityLimit.GetValueOrDefault();
            RecalculateAvailablePowerAndPoweredWeight();
            RecalculateWeights();
            RecalculateMaxWeightEstimatedVelocityLimit();
        }

        /// <summary>
        /// Returns true when the type changed and the old indicator was removed, telling the caller
        /// to create a new one.
        /// </summary>
        private bool RemoveWarningIndicatorIfWrongType(WarningIndicatorType type)
        {
            if (_warningIndicatorType != type)
            {
                TryRemoveWarningIndicator();
                _warningIndicatorType = type;
                return true;
            }
            return false;
        }

        private void ResetFlipState()
        {
            FlipBehavior = null;
            FlipStartTime = null;
        }

        private float ScaleAcceleration(float acceleration)
        {
            return acceleration * AccelerationScale;
        }

        private float ScaleDistance(float distance)
        {
            return distance / 5f;
        }

        private void SetDestination(IVehicleDestination destination)
        {
            SetDestination(destination, false, null);
        }

        /// <summary>
        /// Resets everything derived from the old destination. The path beyond the braking point is
        /// cut away so the vehicle keeps only the track it may still need in order to stop.
        /// </summary>
        private void SetDestination(IVehicleDestination destination, bool nonStop, IVehicleDestination nextDestination)
        {
            _destination = destination;
            _nonStop = nonStop;
            _nextDestination = nextDestination;
            _destinationConnection = null;
            _destinationConnectionReached = false;
            _lastConnection = null;
            if (Path.ContainsIndex(BrakingPoint.ConnectionIndex))
            {
                Path.ShrinkFront(BrakingPoint.ConnectionIndex);
            }
        }

        private bool ShouldCheckForUnprofitable()
        {
            if (MuteUnprofitableNotification)
            {
                return false;
            }
            VehicleUnprofitableWarningsFrequency checkFrequency = LazyManager<NotificationSettings>.Current.VehicleUnprofitableWarningsFrequency;
            if (checkFrequency == VehicleUnprofitableWarningsFrequency.Never)
            {
                return false;
            }
            // The check period in days is divided by a fixed factor and passed with _enableTime.
            return LazyManager<TimeManager>.Current.OncePerWorldTime(GetCheckPeriodInDays() / 0.033333335f, _enableTime);

            int GetCheckPeriodInDays()
            {
                switch (checkFrequency)
                {
                    case VehicleUnprofitableWarningsFrequency.Every30Days:
                        return 30;
                    case VehicleUnprofitableWarningsFrequency.Every60Days:
                        return 60;
                    default:
                        // Never is handled earlier; any other value throws.
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// When the front has fully entered a depot's despawn end, the vehicle goes into the depot.
        /// With no task this counts as completed; a completed depot task is skipped and requests
        /// service when its behavior is AlwaysService; any other task is kept as not completed.
        /// </summary>
        private bool TryAddToDepot()
        {
            if (!TryGetDepot(out VehicleDepot depot))
            {
                return false;
            }
            bool service = false;
            bool taskCompleted = false;
            VehicleTask task = CurrentTask;
            if (task == null)
            {
                taskCompleted = true;
            }
            else if (task is VehicleDepotTask depotTask && depotTask.IsCompleted)
            {
                service = depotTask.Behavior == VehicleDepotTaskBehavior.AlwaysService;
                taskCompleted = true;
                Schedule.SkipTask();
            }
            PrepareForDepot();
            depot.AddVehicle(this, service, taskCompleted);
            return true;
        }

        /// <summary>
        /// Requires a vehicle that is neither wrecked nor flipping, whose front is on a despawn
        /// connection of a depot track at its maximum position, meaning the whole vehicle has
        /// passed the end.
        /// </summary>
        private bool TryGetDepot(out VehicleDepot depot)
        {
            if (!IsWrecked && !IsFlipping
                && FrontBound.Connection?.Track.Parent is VehicleDepot frontDepot
                && TrackConnectionHelper.IsDespawnConnection(FrontBound.Connection)
                && FrontBound.Position == GetMaxPosition(FrontBound.Connection))
            {
                depot = frontDepot;
                return true;
            }
            depot = null;
            return false;
        }

        private void TryRemoveWarningIndicator()
        {
            if (_warningIndicator != null)
            {
                _warningIndicator.Remove();
                _warningIndicator = null;
            }
        }

        /// <summary>
        /// A lost vehicle retries the same destination at most every 3 s of unscaled, unpaused
        /// session time; a changed destination is retried at once.
        /// </summary>
        private void TryUpdatePath(bool canFlip)
        {
            if (IsLost)
            {
                if (_lostUpdatePathDestination == _destination && LazyManager<TimeManager>.Current.UnscaledUnpausedSessionTime < _lostUpdatePathTime)
                {
                    return;
                }
                _lostUpdatePathDestination = _destination;
                _lostUpdatePathTime = LazyManager<TimeManager>.Current.UnscaledUnpausedSessionTime + 3f;
            }
            UpdatePath(canFlip);
        }

        /// <summary>
        /// Takes the destination from the current task only when not flipping, and non-stop also
        /// requires a next task with a destination. SetDestination runs whenever anything changed,
        /// and once on the first call.
        /// </summary>
        private void UpdateDestination()
        {
            IVehicleDestination destination = null;
            bool nonStop = false;
            IVehicleDestination nextDestination = null;
            if (!IsFlipping && Schedule.CurrentTask is IDestinationTask destinationTask && destinationTask.Destination != null)
            {
                destination = destinationTask.Destination;
                if (destinationTask.NonStop && Schedule.GetNextTask() is IDestinationTask nextTask && nextTask.Destination != null)
                {
                    nonStop = true;
                    nextDestination = nextTask.Destination;
                }
            }
            if (destination != _destination || _nonStop != nonStop || _nextDestination != nextDestination || !_destinationInvalidated)
            {
                SetDestination(destination, nonStop, nextDestination);
                _destinationInvalidated = true;
            }
        }

        /// <summary>
        /// Writes the found destination connection straight into _destinationConnection, so a
        /// failed search leaves it null, which the lost check then detects. A flip result starts a
        /// flip instead of changing Path. Otherwise Path is cut at the front, the found path is
        /// appended without its first entry, and the new front is recorded for IsPathBroken.
        /// </summary>
        private void UpdatePathIntenal(bool canFlip)
        {
            using (PooledList<TrackConnection> path = PooledList<TrackConnection>.Take())
            {
                if (TryFindPath(canFlip, path, out _destinationConnection, out bool flip))
                {
                    if (flip)
                    {
                        Flip();
                        return;
                    }
                    Path.ShrinkFront(FrontBound.ConnectionIndex);
                    Path.AddToFront(path, 1);
                    if (Path.ContainsIndex(Path.FrontIndex))
                    {
                        _lastConnection = Path[Path.FrontIndex];
                    }
                }
            }
        }

        /// <summary>
        /// No power takes priority over lost. Each indicator is created above the first unit, and
        /// only when the type changes.
        /// </summary>
        private void UpdateWarningIndicator()
        {
            if (IsWrecked)
            {
                TryRemoveWarningIndicator();
                _warningIndicatorType = WarningIndicatorType.None;
                return;
            }
            if (!IsPowered)
            {
                if (RemoveWarningIndicatorIfWrongType(WarningIndicatorType.NoPower))
                {
                    _warningIndicator = WarningIndicator.For(Units[0], new Vector3(0f, 1.7f, 0f), GameColors.WarningColor, GameColors.WarningIndicatorForegroundColor, "\uF1E6");
                }
            }
            else if (IsLost)
            {
                if (RemoveWarningIndicatorIfWrongType(WarningIndicatorType.Lost))
                {
                    _warningIndicator = WarningIndicator.For(Units[0], new Vector3(0f, 1.7f, 0f), GameColors.WarningColor, GameColors.WarningIndicatorForegroundColor, "\uF128");
                }
            }
            else
            {
                TryRemoveWarningIndicator();
                _warningIndicatorType = WarningIndicatorType.None;
            }
        }

        /// <summary>
        /// Kind of indicator currently shown, so an indicator is replaced only when the kind
        /// changes.
        /// </summary>
        private enum WarningIndicatorType
        {
            None,
            NoPower,
            Lost
        }
    }
}
