/*
 * Models one railway vehicle unit as a Unity component: it serves as a storage endpoint for
 * station cargo transfers, tracks wear and servicing, picks liveries by time of day, and switches
 * to free physics when its vehicle is wrecked. The owning Vehicle drives it through OnAttached,
 * OnAttachedOrRestored, OnUpdate and OnDetached, and Awake must run first because almost every
 * member uses the cached Transform. Wear feeds Condition, which scales power, emissions and tilt.
 * Storage transactions are handed to the current station subtask. Read and Write serialize the
 * same fields in the same order, with older schema versions filled in by defaults.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Storages;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Tracks;

[SchemaVersion(3)]
public abstract class VehicleUnit
    : MonoBehaviour, IStorage, IRefitableStorageProvider, IRefitableStorageIndicatorTarget
{
    /// <summary>
    /// Cargo is 3, which is the Storage bit plus one more, so HasFlag(Cargo) is true only when both
    /// bits are set and passing Cargo alone also copies storage.
    /// </summary>
    [Flags]
    public enum CloneOptions
    {
        None = 0,
        Storage = 1,
        Cargo = 3,
        Stats = 4
    }

    private enum PositionState
    {
        None,
        Invisible,
        Visible
    }

    /// <summary>
    /// The "Default" clip state taken in OnAttachedOrRestored; while it is non-null, OnUpdate sets
    /// its speed every frame.
    /// </summary>
    private AnimationState _animationState;
    /// <summary>
    /// Sign of the fixed lean used for VeryBad units: chosen at random on first need in UpdateTilt
    /// and never reset here, so a unit always leans to the same side.
    /// </summary>
    private float? _baseTiltSign;

    [SerializeField]
    private BoxCollider _boxCollider;

    [SerializeField]
    private Animation _exteriorAnimation;

    [SerializeField]
    private MeshFilter _exteriorMeshFilter;

    [SerializeField]
    private MeshRenderer _exteriorMeshRenderer;

    [SerializeField]
    private MeshFilter[] _exteriorSubmeshFilters;

#pragma warning disable 649
    [SerializeField]
    private Transform _exteriorTransform;
#pragma warning restore 649

    private StorageIndicator _indicator;

    [SerializeField]
    private MeshFilter _interiorMeshFilter;

    [SerializeField]
    private MeshFilter[] _interiorSubmeshFilters;

    private bool _isHidden;
    /// <summary>
    /// Unscaled time of the last collision sound and particle burst, used to allow at most one
    /// burst per second.
    /// </summary>
    private float _lastCollisionEmit;

    [SerializeField]
    private VehicleUnitLivery _livery;

    /// <summary>
    /// Lazy cache for MeshOffsetZ, filled on first read from the exterior mesh bounds.
    /// </summary>
    private float? _meshOffsetZ;
    private Vector3 _position;
    /// <summary>
    /// None until the first UpdatePositionInternal call, so UpdatePosition treats an unpositioned
    /// unit as visible.
    /// </summary>
    private PositionState _positionState;

    [SerializeField]
    private Rigidbody _rigidbody;

    [SerializeField]
    private VehicleUnitSharedData _sharedData;

    private Storage _storage;
    private Vector3 _storageIndicatorTargetPosition;
    /// <summary>
    /// Set while the wreck is frozen against a bridge, tunnel or depot; OnUpdate clears it once
    /// that building is destroyed.
    /// </summary>
    private bool _stuck;
    private Building _stuckBuilding;
    private Vehicle _vehicle;
    private WarningIndicator _wreckedIndicator;
    /// <summary>
    /// Pose captured in OnWrecked that OnCollisionEnter snaps back to when the wreck gets stuck.
    /// </summary>
    private Vector3 _wreckedPosition;
    private Quaternion _wreckedRotation;

    /// <summary>
    /// Negative means not bought; Read clamps loaded values to at least 0, so every loaded unit
    /// counts as bought.
    /// </summary>
    public float BuyTime { get; internal set; } = -1f;

    public TimeSpanCounterInt ServiceCounter { get; } = new TimeSpanCounterInt(30);

    public int AssetId => SharedData.AssetId;

    public BoxCollider BoxCollider
    {
        get => _boxCollider;
        internal set => _boxCollider = value;
    }

    public VehicleUnitCondition Condition => VehicleWearHelper.ToCondition(ConditionUnclamped);

    /// <summary>
    /// Service-relative wear: WearTime equal to the full ServiceInterval gives 2.5. With WearTime
    /// at half the interval the value is 1.25, which WearMultiplier truncates to 1.
    /// </summary>
    public float ConditionUnclamped => WearTime / ServiceInterval * 2.5f;

    /// <summary>
    /// The two couplings swap sides when the unit is flipped, so Coupling1 is always the end facing
    /// the same way as the unit's current orientation.
    /// </summary>
    public VehicleCoupling Coupling1 => !Flipped ? SharedData.Coupling1 : SharedData.Coupling2;

    public VehicleCoupling Coupling2 => !Flipped ? SharedData.Coupling2 : SharedData.Coupling1;

    public float EmissionMultiplier =>
        Condition switch
        {
            VehicleUnitCondition.Bad => 1.5f,
            VehicleUnitCondition.VeryBad => 2f,
            _ => 1f
        };

    public bool Exploded { get; set; }

    public Animation ExteriorAnimation
    {
        get => _exteriorAnimation;
        internal set => _exteriorAnimation = value;
    }

    public MeshFilter ExteriorMeshFilter
    {
        get => _exteriorMeshFilter;
        internal set => _exteriorMeshFilter = value;
    }

    public MeshRenderer ExteriorMeshRenderer
    {
        get => _exteriorMeshRenderer;
        internal set => _exteriorMeshRenderer = value;
    }

    public MeshFilter[] ExteriorSubmeshFilters
    {
        get => _exteriorSubmeshFilters;
        internal set => _exteriorSubmeshFilters = value;
    }

    public Transform ExteriorTransform
    {
        get => _exteriorTransform;
        internal set => _exteriorTransform = value;
    }

    public bool Flipped { get; set; }

    public bool FrontCab => SharedData.GetFrontCab(Flipped);

    public int Index { get; set; }

    [CanBeNull]
    public MeshFilter InteriorMeshFilter
    {
        get => _interiorMeshFilter;
        internal set => _interiorMeshFilter = value;
    }

    [CanBeNull]
    public MeshFilter[] InteriorSubmeshFilters
    {
        get => _interiorSubmeshFilters;
        internal set => _interiorSubmeshFilters = value;
    }

    /// <summary>
    /// True for any BuyTime of zero or more; -1 is the default for a unit that has not been bought.
    /// </summary>
    public bool IsBought => BuyTime >= 0f;

    public bool IsHidden
    {
        get => _isHidden;
        set
        {
            // Helper.Set reports whether the value changed, so renderers and colliders are toggled
            // only on a real change.
            if (Helper.Set(ref _isHidden, value)) OnIsHiddenChanged(value);
        }
    }

    bool IRefitableStorageIndicatorTarget.IsPointerOver =>
        GameUI.Current.VehicleUnderCursor == Vehicle;

    public virtual bool IsTrigger => false;

    public VehicleUnitLivery Livery => _livery;

    public string LiveryName => _livery.Name;

    public float MaxWeight => SharedData.BaseWeight + GetStorageMaxWeight();

    [Obsolete("Used by legacy icon renderers only.")]
    public float MeshOffsetZ => _meshOffsetZ ?? (_meshOffsetZ = ExteriorMeshFilter.sharedMesh.bounds.center.z).Value;

    public float Offset { get; set; }

    Vector3 IRefitableStorageIndicatorTarget.Position => _storageIndicatorTargetPosition;

    public float PowerMultiplier =>
        Condition switch
        {
            VehicleUnitCondition.Bad => 0.75f,
            VehicleUnitCondition.VeryBad => 0.5f,
            _ => 1f
        };

    public bool RearCab => SharedData.GetRearCab(Flipped);

    private bool _refitable = true;

    public bool Refitable
    {
        get => _refitable;
        // The event passes the old and new values and fires only when the value changes.
        set { if (_refitable != value) { var old = _refitable; _refitable = value; RefitableChanged?.Invoke(this, old, _refitable); } }
    }

    public Rigidbody Rigidbody
    {
        get => _rigidbody;
        internal set => _rigidbody = value;
    }

    public float RunningTime { get; set; }

    /// <summary>
    /// Interval in days before conversion: 120 × 0.6^(whole Wear) ÷ world wear multiplier, then
    /// rounded up. With a multiplier of 1, Wear 0 gives 120 days, Wear 1 gives 72, and Wear 2 gives
    /// 43.2 before rounding. Only whole steps of Wear shorten it.
    /// </summary>
    public float ServiceInterval => 
        TimeManager.DaysToGameSeconds(Helper.CeilToInt(
            120f * Mathf.Pow(0.6f, (int)Wear) / WorldSettings.Current.VehicleWearMultiplier, 5));

    public VehicleUnitSharedData SharedData
    {
        get => _sharedData;
        set => _sharedData = value;
    }

    bool IRefitableStorageIndicatorTarget.ShouldShowLockedIcon => true;

    public Storage Storage
    {
        get => _storage;
        set
        {
            // Assigning the same instance does nothing, which avoids attaching twice and adding a
            // duplicate CountChanged handler.
            if (_storage == value) return;
            var oldValue = _storage;
            if (_storage != null)
            {
                // The old storage is detached and unsubscribed before the new one is attached, so
                // weight recalculation follows only the current storage.
                _storage.Detach();
                _storage.CountChanged -= OnStorageCountChanged;
            }

            _storage = value;
            if (_storage != null)
            {
                _storage.Attach(this, ExteriorTransform);
                _storage.CountChanged += OnStorageCountChanged;
            }

            // Fires even when the new value is null, with the previous storage as the old value.
            StorageChanged?.Invoke(this, oldValue, _storage);
        }
    }

    public int StorageId { get; private set; }

    public float Tilt { get; set; }

    public float TiltVelocity { get; set; }

    public Transform Transform { get; private set; }

    Transform IStorage.transform => base.transform;

    public Vehicle Vehicle
    {
        get => _vehicle;
        set
        {
            _vehicle = value;
            // When the unit is removed from a vehicle it is reparented under the manager's units
            // parent; the true argument keeps its world pose during the move.
            Transform.SetParent((_vehicle != null) ? _vehicle.transform : LazyManager<VehicleUnitManager>.Current.UnitsParent, true);
        }
    }

    VisibilitySettingValue IRefitableStorageIndicatorTarget.Visibility =>
        LazyManager<VisibilitySettings>.Current.VehicleIndicators;

    public float Wear { get; private set; }

    /// <summary>
    /// Wear speed grows with the truncated ConditionUnclamped: 0 gives 0.5, 1 gives 0.75, 2 gives
    /// 1, 3 gives 1.5, and 4 or more gives 2.
    /// </summary>
    public float WearMultiplier =>
        (int)ConditionUnclamped switch
        {
            0 => 0.5f,
            1 => 0.75f,
            2 => 1f,
            3 => 1.5f,
            _ => 2f
        };

    public float WearTime { get; private set; }

    public float Weight => SharedData.BaseWeight + (Storage?.Weight ?? 0f);

    protected Vector3 Position
    {
        get => _position;
        set
        {
            _position = value;
            // Keeps the storage indicator anchor one world unit above the unit's position.
            _storageIndicatorTargetPosition = value + Vector3.up;
            Transform.position = value;
        }
    }

    public event PropertyChangedEventHandler<object, string> LiveryNameChanged;
    public event PropertyChangedEventHandler<object, bool> RefitableChanged;
    public event PropertyChangedEventHandler<object, Storage> StorageChanged;

    protected abstract void UpdatePositionInternal(bool oldIsVisible, bool newIsVisible);

    public void AddWear(float wearTime)
    {
        // Units without a Reliability value never wear, and their Condition stays unchanged.
        if (!SharedData.Reliability.HasValue) return;
        wearTime *= VehicleWearHelper.GetWearMultiplier();

        var oldCondition = Condition;
        WearTime += wearTime;
        // Power and powered weight are recalculated only when the Condition band actually changes,
        // not on every wear tick.
        if (Condition != oldCondition)
        {
            OnConditionChanged();
        }

        var step = 1f;
        // Wear grows in steps of at least one time unit: the increment uses Max(step, wearTime),
        // so a long frame adds proportionally more wear.
        if (TimeHelper.OncePer(step, WearTime, wearTime))
        {
            Wear += 0.00002f * WearMultiplier * VehicleWearHelper.GetWearMultiplier(SharedData.Reliability.Value) * Mathf.Max(step, wearTime);
        }
    }

    public VehicleUnit Clone(CloneOptions options)
    {
        // The clone is a fresh spawn of the same asset; livery name and Flipped are always copied,
        // while storage, cargo and stats depend on the options.
        var t = LazyManager<VehicleUnitManager>.Current.Spawn(SharedData.AssetId);
        t.Flipped = Flipped;

        if (options.HasFlag(CloneOptions.Storage))
        {
            t.CopyStorageFrom(this, options.HasFlag(CloneOptions.Cargo));
            t.Refitable = Refitable;
        }
        t.SetLivery(LiveryName);

        if (options.HasFlag(CloneOptions.Stats))
        {
            t.CopyStatsFrom(this);
        }

        return t;
    }

    public void CommitTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction)
    {
        // Transactions reach this unit only through the current station subtask; without one, the
        // call does nothing.
        if (TryGetCurrentSubTask(out var subTask))
        {
            subTask.CommitTransaction(this, source, target, transaction);
        }
    }

    public void CopyStatsFrom(VehicleUnit unit)
    {
        BuyTime = unit.BuyTime;
        RunningTime = unit.RunningTime;
        Wear = unit.Wear;
        WearTime = unit.WearTime;
        ServiceCounter.CopyFrom(unit.ServiceCounter);
    }

    /// <summary>
    /// A null source storage leaves this unit with no storage, through the Storage setter, which
    /// detaches any current one.
    /// </summary>
    public void CopyStorageFrom(VehicleUnit unit, bool preserveContents) =>
        Storage = unit.Storage?.Instantiate(preserveContents);

    public IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target)
    {
        if (TryGetCurrentSubTask(out var subTask))
        {
            return subTask.CreateTransaction(this, source, target);
        }

        // Null means the unit is not currently at a station subtask.
        return null;
    }

    public virtual void FillPoints(List<TrackUnitPoint> points, float offset)
    {
    }

    /// <summary>
    /// A unit that has run for any time at all is worth half its base price.
    /// </summary>
    public double GetActualPrice() => ApplyDepreciation(SharedData.Price);

    public virtual float GetCoupling1Length(bool first) =>
        SharedData.Length / 2f;

    public virtual float GetCoupling2Length(bool last) =>
        SharedData.Length / 2f;

    public IStorage GetStorage()
    {
        if (TryGetCurrentSubTask(out var subTask))
        {
            return subTask.GetStorage(this);
        }

        return null;
    }

    public virtual bool HasStorages() =>
        LazyManager<StorageManager>.Current.HasStorages(AssetId);

    public void NotifyNearExplosion(float force, Vector3 center, float radius)
    {
        // Invulnerable vehicles skip both the wreck and the OnNearExplosion hook.
        if (Vehicle.Invulnerable) return;

        if (Vehicle.CanWreck)
        {
            Vehicle.Wreck();
        }

        OnNearExplosion(force, center, radius);
    }

    public void OnWrecked()
    {
        if (ExteriorAnimation != null)
        {
            ExteriorAnimation.Stop();
        }

        // Forces a visible position update first, so Position and rotation reflect the unit's real
        // pose before it is captured as the wreck pose.
        if (_positionState != PositionState.Visible)
        {
            UpdatePositionInternal(true);
        }
        _wreckedPosition = Position;
        _wreckedRotation = Transform.rotation;
        // Re-enables collision with the previous unit, so wrecked units can collide with each
        // other.
        IgnoreNeighbourCollision(false);
        InvalidatePhysics();

        var direction = Transform.forward;
        if (Flipped)
        {
            direction *= -1;
        }

        // Spin strength scales with speed without clamping: at Velocity 30 with a random pick of 6
        // the spin is 3, and at 120 it would be 12. The sign of the Y spin is chosen at random.
        var power = Mathf.LerpUnclamped(0f, UnityEngine.Random.Range(3f, 10f), Vehicle.Velocity / 60f);
        Rigidbody.linearVelocity = direction * Vehicle.WorldVelocity;
        Rigidbody.angularVelocity = new Vector3(0f, UnityEngine.Random.value > 0.5f ? power : -power, 0f);

        // The storage indicator gives way to the wrecked warning indicator.
        if (_indicator != null)
        {
            _indicator.Remove();
            _indicator = null;
        }

        AddWreckedIndicator();
    }

    public void Read(StateBinaryReader reader)
    {
        // Fields are read in exactly the order Write emits them; each schema check decides whether
        // an older save has that field or gets a default.
        BuyTime = Mathf.Max(SchemaVersion<VehicleUnit>.AtLeast(3) ? reader.ReadFloat() : 0f, 0f);
        StorageId = SchemaVersion<VehicleUnit>.AtLeast(1)
            ? reader.ReadInt()
            : -LazyManager<StorageNetworkManager>.Current.GenerateStorageId();
        Flipped = reader.ReadBool();
        RunningTime = reader.ReadFloat();
        Refitable = reader.ReadBool();
        Storage = StorageExtensions.ReadStorage(reader, AssetId);
        if (SchemaVersion<VehicleUnit>.AtLeast(2))
        {
            ReadLivery(reader);
        }
        else
        {
            // Saves without a stored livery pick one by the current livery name and time of day.
            InvalidateLivery();
        }

        if (SchemaVersion<VehicleUnit>.AtLeast(3))
        {
            Wear = reader.ReadFloat();
            WearTime = reader.ReadFloat();
            ServiceCounter.Read(reader);
        }
    }

    public void SetLivery(string liveryName)
    {
        var oldLivery = _livery != null ? _livery.Name : null;
        var liveries = SharedData.Liveries;
        // Attached vehicles follow the current lighting time of day; all others use the Day
        // variants.
        var livery = (Vehicle != null && Vehicle.IsAttached
                ? GetSuitableLivery(liveries, liveryName)
                : GetSuitableLivery(liveries, liveryName, TimeOfDay.Day));
        SetLivery(livery);

        // Compares the previous name with the name actually applied, so the event fires only when
        // the livery name changed.
        if (oldLivery != _livery.Name)
        {
            LiveryNameChanged?.Invoke(this, oldLivery, _livery.Name);
        }
    }

    public void SetTint(Color? color) => Vehicle.SetTint(color, false);

    public bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview)
    {
        return TryGetCurrentSubTask(out var subTask)
               && subTask.TryAcceptTransaction(this, source, target, transaction, preview);
    }

    public virtual bool TryPlayHorn(bool playFromSource) => false;

    public bool TrySetLivery(string liveryName)
    {
        // Checks that the name exists first, so SetLivery's random choice has candidates for this
        // name.
        if (SharedData.Liveries.TryGetByName(liveryName, out var livery))
        {
            SetLivery(liveryName);
            return true;
        }

        return false;
    }

    public virtual void UpdateInterior(bool visible)
    {
        var interior = SharedData.Interior;
        // Units without interior data never touch interior or exterior visibility here.
        if (interior == null) return;

        InteriorMeshFilter.SetActive(visible);

        // The exterior stays hidden while IsHidden is set, and also while the interior is shown
        // with HideExterior.
        ExteriorMeshRenderer.enabled = !IsHidden && (!visible || !interior.HideExterior);

        if (visible)
        {
            interior.Apply(this);
        }
    }

    public void UpdatePosition()
    {
        // A unit whose position state is still None counts as visible, so its first update always
        // takes the visible path.
        var visible = (InteriorMeshFilter != null && InteriorMeshFilter.gameObject.activeSelf)
                      || ExteriorMeshRenderer.isVisible
                      || _positionState == PositionState.None;
        UpdatePositionInternal(visible);
    }

    public void Write(StateBinaryWriter writer)
    {
        // Always writes the full current schema; the order must match Read.
        writer.WriteFloat(BuyTime);
        writer.WriteInt(StorageId);
        writer.WriteBool(Flipped);
        writer.WriteFloat(RunningTime);
        writer.WriteBool(Refitable);
        StorageExtensions.WriteStorage(writer, Storage);
        WriteLivery(writer);
        writer.WriteFloat(Wear);
        writer.WriteFloat(WearTime);
        ServiceCounter.Write(writer);
    }

    internal static VehicleUnitLivery GetSuitableLivery(VehicleUnitLiveryCollection liveries, string name)
    {
        var timeOfDay = TimeOfDay.Day;
        var time = Manager<LightingManager>.Current.TimeOfDay;
        // A night or other non-day time is used only when the collection has liveries for that
        // name and time; otherwise the Day set is used.
        if (time != TimeOfDay.Day && liveries.GetLiveries(name, time).Count > 0)
        {
            timeOfDay = time;
        }

        return GetSuitableLivery(liveries, name, timeOfDay);
    }

    internal static VehicleUnitLivery GetSuitableLivery(VehicleUnitLiveryCollection liveries, string name, TimeOfDay timeOfDay) =>
        liveries.GetLiveries(name, timeOfDay).Random();

    internal virtual void OnAttached()
    {
        // Each attach gets a new storage network id, replacing any id read from a save.
        StorageId = LazyManager<StorageNetworkManager>.Current.GenerateStorageId();
        InvalidateLivery();
    }

    internal virtual void OnAttachedOrRestored()
    {
        // Units in a depot are not set up for physics, indicators or storage registration.
        if (Vehicle.IsInDepot) return;

        if (!Vehicle.IsWrecked)
        {
            IgnoreNeighbourCollision(true);

            if (ExteriorAnimation != null)
            {
                ExteriorAnimation.playAutomatically = true;
                ExteriorAnimation.wrapMode = WrapMode.Loop;
                // The looping clip starts at speed 0; OnUpdate then drives the speed from vehicle
                // velocity.
                _animationState = ExteriorAnimation["Default"];
                _animationState.speed = 0f;
                ExteriorAnimation.Play("Default");
                ExteriorAnimation.Sample();
            }
        }

        InvalidatePhysics();

        if (Vehicle.IsWrecked)
        {
            AddWreckedIndicator();
        }
        else if (HasStorages())
        {
            // Wrecked units get only the warning indicator, and only units with storage options
            // get a storage indicator.
            _indicator = StorageIndicator.For(this);
            Vehicle.RecalculateWeights();
        }

        // Registration here pairs with UnregisterStorage in OnDetached.
        LazyManager<StorageNetworkManager>.Current.RegisterStorage(this);
    }

    internal virtual void OnDetached()
    {
        LazyManager<StorageNetworkManager>.Current.UnregisterStorage(this);
        if (_indicator != null)
        {
            _indicator.Remove();
        }
        _indicator = null;

        if (_wreckedIndicator != null)
        {
            _wreckedIndicator.Remove();
        }
        _wreckedIndicator = null;
    }

    internal virtual void OnPausedChanged(bool paused) 
    {
    }

    internal virtual void OnRemove() 
    {
    }

    internal void OnService()
    {
        // Servicing resets only WearTime; accumulated Wear stays, so ServiceInterval remains
        // shortened.
        WearTime = 0f;
        ServiceCounter.Add(1);
    }

    internal void OnTimeOfDayChanged(TimeOfDay timeOfDay)
    {
        InvalidateLivery();
    }

    internal virtual void OnTimeScaleChanged(float timeScale) 
    {
    }

    internal virtual void OnUpdate()
    {
        if (_animationState != null)
        {
            // The animation runs backwards when the unit's flip differs from the vehicle's.
            _animationState.speed = SharedData.AnimationSpeedMultiplier * Vehicle.WorldVelocity * ((Vehicle.Flipped ^ Flipped) ? -1 : 1);
        }

        // Unity's == null is also true for a destroyed building, so the wreck falls freely again
        // once the building it was frozen on is removed.
        if (_stuck && _stuckBuilding == null)
        {
            _stuck = false;
            _stuckBuilding = null;
            Rigidbody.isKinematic = false;
        }

        if (!Vehicle.IsWrecked)
        {
            if (Vehicle.IsEnabled)
            {
                RunningTime += Time.deltaTime;
            }

            // Wear rate is Lerp(p, p > 0.01 ? 1 : 0, 0.75), which is 0.25p + 0.75 above idle:
            // power 0.2 gives 0.8, power 0 gives 0.
            AddWear(Time.deltaTime * Mathf.Lerp(Vehicle.Power01, Vehicle.Power01 > 0.01f ? 1 : 0, 0.75f));
        }
    }

    protected virtual void Awake()
    {
        // Caches Transform before anything else, because the Vehicle and Position setters depend
        // on it.
        Transform = GetComponent<Transform>();
        
        if (ExteriorAnimation != null)
        {
            // Samples the first frame of "Default" and stops, leaving the model in its rest pose.
            ExteriorAnimation.Play("Default");
            ExteriorAnimation.Sample();
            ExteriorAnimation.Stop();
        }
    }

    protected virtual void OnBecameVisible()
    {
        if (Vehicle != null && Vehicle.IsAttached && !Vehicle.IsWrecked && _positionState != PositionState.Visible)
        {
            UpdatePositionInternal(true);
        }
    }

    protected void OnCollisionEnter(Collision collision)
    {
        var building = collision.gameObject.GetComponent<Building>();
        // Only the first qualifying hit sticks the wreck; later collisions keep the stored
        // building.
        if (!_stuck)
        {
            if (building is TrackBridge or TrackTunnel or VehicleDepot)
            {
                _stuck = true;
                _stuckBuilding = building;
                Rigidbody.isKinematic = true;
                // Freezes the wreck at the pose captured in OnWrecked instead of letting it rest
                // inside the structure.
                Position = _wreckedPosition;
                Transform.rotation = _wreckedRotation;
            }
        }

        // Collision effects are throttled to one per second of unscaled time and need
        // relativeVelocity.sqrMagnitude above UnitsHelper.KphToVps(25).
        if (Time.unscaledTime - _lastCollisionEmit > 1)
        {
            if (collision.relativeVelocity.sqrMagnitude > UnitsHelper.KphToVps(25))
            {
                var contactPoint = collision.contacts[0].point;
                SoundManager.Current.PlayOnce(
                    new Sound { Clip = new AudioClip[] { R.Audio.Raw.Rail001, R.Audio.Raw.DropBig, R.Audio.Raw.DropMedium }.Random(), SimultaneousLimit = 1 }, contactPoint);
                ParticleManager.Current.EmitCollision(contactPoint);
                _lastCollisionEmit = Time.unscaledTime;
            }
        }
    }

    protected virtual void OnIsHiddenChanged(bool isHidden)
    {
        // Pooled lists are returned by the using declarations; the true argument also collects
        // inactive children.
        using var _ = PooledList<MeshRenderer>.Take();
        using var __ = PooledList<Collider>.Take();

        GetComponentsInChildren(true, _);
        GetComponentsInChildren(true, __);

        foreach (var renderer in _)
        {
            renderer.enabled = !isHidden;
        }

        foreach (var collider in __)
        {
            collider.enabled = !isHidden;
        }
    }

    protected virtual void OnNearExplosion(float force, Vector3 center, float radius)
    {
    }
    
    protected void OnTriggerEnter(Collider collider)
    {
        if (Vehicle.Invulnerable) return;
        var playSound = false;
        // Only a vehicle that can be wrecked triggers the explosion sound.
        if (Vehicle.CanWreck)
        {
            Vehicle.Wreck();
            playSound = true;
        }

        if (playSound)
        {
            SoundManager.Current.PlayOnce(new Sound { Clip = R.Audio.Raw.TrainBoom, SimultaneousLimit = 1 }, Position);
        }
    }

    protected virtual void SetLivery(VehicleUnitLivery livery)
    {
        if (livery == null)
        {
            throw new ArgumentNullException(nameof(livery));
        }

        // Re-applying the same livery id is a no-op, so meshes and lights are not rebuilt.
        if (_livery != null && _livery.Id == livery.Id)
        {
            return;
        }

        _livery = livery;

        InvalidateMeshes(livery.Meshes);

        if (SharedData.Liveries.HasLights)
        {
            // Each child of "Lights" is active only when its name matches the livery object's
            // name.
            foreach (Transform child in Transform.Find("Lights"))
            {
                child.SetActive(child.name == livery.name);
            }
        }
    }

    protected void UpdatePositionInternal(bool isVisible)
    {
        // Captures the previous visibility before overwriting it, so the subclass gets both the
        // old and the new state.
        var oldIsVisible = _positionState == PositionState.Visible;
        _positionState = isVisible ? PositionState.Visible : PositionState.Invisible;
        UpdatePositionInternal(oldIsVisible, isVisible);
    }

    protected void UpdateTilt(Vector3 originalForward, Vector3 forward, float strength = 1f)
    {
        static float GetTilt(float tilt)
        {
            // Log compression of the tilt, keeping its sign: 1 maps to ln 2 ≈ 0.69, and -3 maps to
            // -ln 4 ≈ -1.39.
            return Mathf.Log(Mathf.Abs(tilt) + 1f) * Mathf.Sign(tilt);
        }

        var isFlipped = Vehicle.Flipped ^ this.Flipped;

        var vehicleVelocityLimit = Mathf.Max(Vehicle.VelocityLimit / 15f, 1f);

        // Spring-damper: the heading change adds tilt velocity scaled by speed, a restoring term
        // pulls Tilt back toward zero, and damping grows with the vehicle's speed limit, which is
        // clamped to at least 1.
        TiltVelocity += Vector3.SignedAngle(originalForward.WithY(0f).normalized, forward.WithY(0f).normalized, Transform.up)
                        * 0.02f
                        * Vehicle.Velocity01;
        TiltVelocity += -Tilt * 0.3f * Time.smoothDeltaTime;
        TiltVelocity = Mathf.Lerp(TiltVelocity, 0f, 2f * Time.smoothDeltaTime * vehicleVelocityLimit);
        Tilt += TiltVelocity;

        float baseTilt = 0;
        if (Condition == VehicleUnitCondition.VeryBad)
        {
            _baseTiltSign ??= UnityEngine.Random.value > 0.5f ? 1 : -1;
            // A VeryBad unit leans a fixed 3 degrees; unlike the other terms, this lean is not
            // scaled by speed.
            baseTilt = 3f * _baseTiltSign.Value;
        }
        var absoluteTilt = GetTilt(Tilt) * 4f * strength;
        // A sway that follows the lifetime distance travelled, phase-shifted per unit by Offset
        // and slowed at time scales above 1.
        var tangentsTilt = (Mathf.Sin(Offset + Vehicle.WorldTraveledDistanceCounter.Lifetime / vehicleVelocityLimit
                                      / Mathf.Max(Time.timeScale, 1f)) * 0.5f) * strength;
        var tilt = (baseTilt + (absoluteTilt + tangentsTilt) * Vehicle.Velocity01
                    * SharedData.SuspensionSoftness) * (isFlipped ? -1 : 1);
        ExteriorTransform.localRotation = Quaternion.Euler(0, 0, tilt);
    }

    private void AddWreckedIndicator()
    {
        _wreckedIndicator = WarningIndicator.For(this, Vector3.up * 0.7f, GameColors.ErrorColor, Color.white, "\xF00D");
    }

    /// <summary>
    /// Any running time at all halves the price; there is no gradual curve.
    /// </summary>
    private double ApplyDepreciation(double price) =>
        RunningTime <= 0 ? price : price * 0.5;

    private float GetStorageMaxWeight()
    {
        if (Storage != null)
        {
            return Storage.MaxWeight;
        }
        else
        {
            if (Refitable)
            {
                // With no storage fitted but refitting allowed, the heaviest unlocked option sets
                // the maximum; if there are none, the result is 0.
                var storages = LazyManager<StorageManager>.Current.GetStorages(AssetId);
                if (storages.Count > 0)
                {
                    var maxWeight = 0f;
                    for (var i = 0; i < storages.Count; i++)
                    {
                        var storage = storages[i];
                        if (storage.IsUnlocked)
                        {
                            maxWeight = Mathf.Max(maxWeight, storage.MaxWeight);
                        }
                    }
                    return maxWeight;
                }
            }

            return 0f;
        }
    }

    private void IgnoreNeighbourCollision(bool ignore)
    {
        var index = Vehicle.Units.IndexOf(this);
        // Only the pair with the previous unit is set; the first unit, or one not in the list, has
        // no pair.
        if (index > 0)
        {
            Physics.IgnoreCollision(BoxCollider, Vehicle.Units[index - 1].BoxCollider, ignore);
        }
    }

    private void InvalidateInteriorMeshes(Dictionary<Mesh, Mesh> meshes)
    {
        var interior = SharedData.Interior;

        var sharedMesh = interior.Mesh;
        // Meshes missing from the replacement map fall back to the interior's own mesh.
        InteriorMeshFilter.sharedMesh = meshes.GetValueOrDefault(sharedMesh, sharedMesh);
        for (int i = 0; i < InteriorSubmeshFilters.Length; i++)
        {
            var submesh = interior.GetSubmeshMesh(i);
            var replacedMesh = meshes.GetValueOrDefault(submesh, submesh);
            InteriorSubmeshFilters[i].sharedMesh = replacedMesh;
        }
    }

    private void InvalidateLivery()
    {
        SetLivery(GetSuitableLivery(SharedData.Liveries, _livery.Name));
    }

    private void InvalidateMeshes(Dictionary<Mesh, Mesh> meshes)
    {
        SetMesh(meshes.GetValueOrDefault(SharedData.Mesh, SharedData.Mesh));
        // Iterates over SharedData.Submeshes, so ExteriorSubmeshFilters is expected to have at
        // least that many entries.
        for (int i = 0; i < SharedData.Submeshes.Count; i++)
        {
            var sharedMesh = SharedData.Submeshes[i];
            var replacedMesh = meshes.GetValueOrDefault(sharedMesh, sharedMesh);
            ExteriorSubmeshFilters[i].sharedMesh = replacedMesh;
        }

        if (InteriorMeshFilter != null)
        {
            InvalidateInteriorMeshes(meshes);
        }
    }

    private void InvalidatePhysics()
    {
        // Wrecked units move to the wrecked layer, become non-kinematic and never act as triggers.
        Transform.SetLayer(Vehicle.IsWrecked ? QuateRel.Layer.TrainWrecked : QuateRel.Layer.Train);
        BoxCollider.isTrigger = !Vehicle.IsWrecked && IsTrigger;
        Rigidbody.isKinematic = !Vehicle.IsWrecked;
    }

    private void OnConditionChanged()
    {
        Vehicle.RecalculateAvailablePowerAndPoweredWeight();
    }

    private void OnStorageCountChanged(Storage sender, int oldValue, int newValue)
    {
        Vehicle.RecalculateWeights();
    }

    private void ReadLivery(StateBinaryReader reader)
    {
        var liveryId = reader.ReadInt();
        if (SharedData.Liveries.TryGetById(liveryId, out var livery))
        {
            var suitable = GetSuitableLivery(SharedData.Liveries, livery.Name);
            // A saved livery whose time of day no longer suits the current lighting is replaced by
            // a suitable one with the same name.
            if (livery.TimeOfDay != suitable.TimeOfDay)
            {
                livery = suitable;
            }
            SetLivery(livery);
        }
        else
        {
            // An id that is not found falls back to the current livery name.
            InvalidateLivery();
        }
    }

    private void SetMesh(Mesh mesh)
    {
        if (ExteriorMeshFilter != null)
        {
            ExteriorMeshFilter.sharedMesh = mesh;
        }

        var bounds = mesh.bounds;
        // Including the origin keeps the box collider around the unit's pivot even when the mesh
        // sits off-centre.
        bounds.Encapsulate(Vector3.zero);

        BoxCollider.center = bounds.center;
        BoxCollider.size = bounds.size;
    }

    private bool TryGetCurrentSubTask(out SubTask result)
    {
        // Matches only a station task that has a non-null current subtask.
        if (Vehicle.Schedule.CurrentTask is VehicleStationTask { CurrentSubTask: { } subTask })
        {
            result = subTask;
            return true;
        }
        
        result = null;
        return false;
    }

    private void WriteLivery(StateBinaryWriter writer)
    {
        writer.WriteInt(_livery.Id);
    }
}
