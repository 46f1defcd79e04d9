/*
 * Models one settlement: it owns its roads, its other buildings and its store demands, derives
 * population, radius, status and satisfaction from them, and grows itself over world time. A city
 * is made either by the generating constructor, which registers it, seeds its random generator and
 * runs Initialize to grow a starting layout and stores, or by the reader constructor, which
 * restores saved state. Buildings enter and leave only through Capture and Release, and each
 * change of the building set recomputes the aggregates in OnBuildingCollectionChanged. OnUpdate
 * paces demand spawning, growth and satisfaction sampling with OncePerWorldTime calls that all
 * pass Birthday as their second argument. Write and Read must keep exactly the same field order.
 */
using System;
using System.Linq;
using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.Serialization;

namespace QuateRel.Cities {

/// <summary>
/// Read calls SchemaVersion&lt;City&gt;.AtLeast(1) and AtLeast(2) to decide which counters a save
/// holds; Write always emits the full version 2 layout.
/// </summary>
[Serialization.SchemaVersion(2)]
public class City {

    /// <summary>
    /// Window length for the building, removal, delivery, money and population counters.
    /// </summary>
    private const int FundDays = 30;
    /// <summary>
    /// Window length for every passenger counter and for the sampled passenger satisfaction ratios.
    /// </summary>
    private const int PassengerSatisfactionDays = 45;
    private const float PassengerTransportationFactor = 0.8f;
    /// <summary>
    /// Weight on transported arrivals when OnUpdate samples passenger satisfaction, so 40 arrivals
    /// count as 50.
    /// </summary>
    private const float PassengerTransportationMultiplier = 1.25f;

    /// <summary>
    /// Stores one ratio per sample; GetPassengerSatisfaction clamps its Average(1), and Initialize
    /// fills every slot with a single random value.
    /// </summary>
    private readonly TimeSpanCounterFloat _passengerSatisfactionCounter = new TimeSpanCounterFloat(PassengerSatisfactionDays);
    private readonly CityBuildingCollection _buildings;
    private readonly CityRoadCollection _roads;
    /// <summary>
    /// Offset added by GetPopulation(int); Initialize sets it once and Read restores it, so demand
    /// thresholds are measured relative to the generated population.
    /// </summary>
    private int _basePopulation;
    /// <summary>
    /// Raised when the grow interval has elapsed and cleared only after a Grow call succeeds, so
    /// failed growth is retried on later ticks.
    /// </summary>
    private bool _grow;
    private float _growTime;
    private Buildings.Headquarters _headquarters;
    private string _name;
    private int _population;
    /// <summary>
    /// The generating constructor seeds it from the world seed and then the position, and Read
    /// rebuilds it from the save. Growth, store spawning and the initial satisfaction draw all
    /// consume it.
    /// </summary>
    private QuickRandom _random;
    private Region _region;
    private float _satisfaction;
    /// <summary>
    /// Cached by GetSurfacePosition together with _surfacePositionTime, the unscaled time of the
    /// last refresh.
    /// </summary>
    private Xyz _surfacePosition;
    private float _surfacePositionTime;
    
    /// <summary>
    /// The order matters: the id must exist before Register, and Region must be set before
    /// Initialize, because Initialize reads Region.Tier for its growth budget and target
    /// population.
    /// </summary>
    public City(Region region, Xz position, CityType type, int baseDemandLimit) : this() {
        _random = new QuickRandom(WorldSettings.Current.Seed, 2);
        _random.SetSeed(position);
        Id = Manager<CityManager>.Current.GenerateId();
        Manager<CityManager>.Current.Register(this);
        Region = region;
        Position = position;
        Name = LazyManager<NamesProvider>.Current.GetCityName();
        Type = type;
        // A negative value scaled from a UnitFloat draw; it is passed as the second argument to
        // every OncePerWorldTime call in this class.
        Birthday = -_random.UnitFloat() * 3f / 0.0011111111f;
        Mayor = LazyManager<NamesProvider>.Current.GetPerson();
        Initialize(baseDemandLimit);
    }

    /// <summary>
    /// Chains to the protected constructor first, so the collections exist before Read adds roads,
    /// buildings and demands to them.
    /// </summary>
    public City(Serialization.StateBinaryReader reader) : this() {
        Read(reader);
    }
    
    /// <summary>
    /// Creates the collections that both public constructors rely on before any other step runs.
    /// </summary>
    protected City() {
        _roads = new CityRoadCollection(this);
        _buildings = new CityBuildingCollection(this);
        Demands = new CityDemandCollection(this);
    }
    
    /// <summary>
    /// With the initial LastFundTime of -32768 and a world time of 0, the gap is 32768, so a city
    /// that was never funded accepts funding. It uses the same threshold as Funded, so outside the
    /// exact boundary the two are opposites.
    /// </summary>
    public bool AcceptsFunding => LazyManager<TimeManager>.Current.WorldTime - LastFundTime > 899.99994f;
    public bool AcceptsStoreFunding => true;
    /// <summary>
    /// Derived from the current population through the thresholds of GetPopulation(int), which
    /// already include _basePopulation.
    /// </summary>
    public int BaseDemandLimit => GetDemandCount(Population);

    public float Birthday { get; private set; }
    public int BuildingsCount => _buildings.Count;
    public TimeSpanCounterInt BuildingsCounter { get; } = new TimeSpanCounterInt(FundDays);
    public TimeSpanCounterInt BuildingsRemovedCounter { get; } = new TimeSpanCounterInt(FundDays);
    public CityHall CityHall { get; private set; }
    public bool Debug { get; set; }
    /// <summary>
    /// Only industrial cities raise the limit above the population-based value.
    /// </summary>
    public int DemandLimit => BaseDemandLimit + ExtraDemandLimit;
    public CityDemandCollection Demands { get; private set; }
    public float DemandSatisfaction { get; private set; }
    public Grade DemandSatisfactionGrade => GradeHelper.ToGrade(DemandSatisfaction);
    public TimeSpanCounterInt DeliveredCounter { get; } = new TimeSpanCounterInt(FundDays);

    public int ExtraDemandLimit {
        get {
            if (Type == CityType.Industrial) {
                // A status whose byte value is 2 adds 3 demand slots.
                return (byte)Status + 1;
            }
            return 0;
        }
    }

    public float ExtraPassengerSpawnRate {
        get {
            if (Type == CityType.Tourist) {
                // A status whose byte value is 2 gives 0.15, so PassengerSpawnRate becomes 1.15.
                return ((byte)Status + 1) * .05f;
            }
            return 0f;
        }
    }

    /// <summary>
    /// True until 899.99994 world time has passed since the last Fund call; while true,
    /// Satisfaction reports 1.
    /// </summary>
    public bool Funded => LazyManager<TimeManager>.Current.WorldTime < LastFundTime + 899.99994f;
    /// <summary>
    /// The level grows by one per 500 inhabitants: a population of 1000 passes level 3 to
    /// LevelToValue before inflation is applied.
    /// </summary>
    public double FundPrice => LazyManager<InflationManager>.Current.InflateExpenses(Helper.LevelToValue(200000, 1.3f, Population / 500f + 1f));
    public Xz GridOrigin { get; set; }
    /// <summary>
    /// IsOnGridX and IsOnGridZ test coordinates against these cell sizes.
    /// </summary>
    public static Xz GridSize { get; } = new Xz(12, 18);
    public float GrowIntervalDays { get; private set; }

    public Buildings.Headquarters Headquarters {
        get => _headquarters;
        set {
            // The event fires only on a real change and carries both the old and the new value;
            // OnBuildingCollectionChanged sets this on every building change, including during
            // Read.
            if (_headquarters != value) {
                var old = _headquarters;
                _headquarters = value;
                HeadquartersChanged?.Invoke(this, old, _headquarters);
            }
        }
    }

    public int Id { get; private set; }
    public CityIndicator Indicator {
        get;
        private set;
    }
    public bool Initializing {
        get;
        private set;
    }
    public float LastFundTime {
        get;
        private set;
    } = -32768f;

    public int MaxRadius => int.MaxValue;
    public Person Mayor { get; set; }
    public TimeSpanCounterDouble MoneyEarnedCounter { get; } = new TimeSpanCounterDouble(FundDays);

    public string Name {
        get => _name;
        set {
            if (_name != value) {
                _name = value;
                InvalidateIndicator();
            }
        }
    }

    public float PassengerSatisfaction { get; private set; }
    public Grade PassengerSatisfactionGrade => GradeHelper.ToGrade(PassengerSatisfaction);
    public TimeSpanCounterInt PassengersArrivedCounter { get; } = new TimeSpanCounterInt(PassengerSatisfactionDays);
    public TimeSpanCounterInt PassengersDespawnedCounter { get; } = new TimeSpanCounterInt(PassengerSatisfactionDays);
    public TimeSpanCounterInt PassengersGeneratedCounter { get; } = new TimeSpanCounterInt(PassengerSatisfactionDays);
    public TimeSpanCounterInt PassengersSelfArrivedCounter { get; } = new TimeSpanCounterInt(PassengerSatisfactionDays);
    public TimeSpanCounterInt PassengersSpawnedCounter { get; } = new TimeSpanCounterInt(PassengerSatisfactionDays);
    public float PassengerSpawnRate => 1f + ExtraPassengerSpawnRate;
    public TimeSpanCounterInt PopulationCounter { get; } = new TimeSpanCounterInt(FundDays);

    public int Population {
        get => _population;
        // The indicator is refreshed only when the value actually changes.
        private set {
            if (_population != value) {
                _population = value;
                InvalidateIndicator();
            }
        }
    }

    public bool PopulationDecrease {
        get; private set;
    }

    public Xz Position {
        get;
        private set;
    }

    public float Radius {
        get;
        private set;
    }

    public Region Region {
        get => _region;
        // Setting the region also makes sure the city and demand indicators exist before marking
        // the indicator dirty.
        internal set {
            _region = value;
            TryCreateIndicator();
            InvalidateIndicator();
        }
    }

    /// <summary>
    /// A funded city reports full satisfaction, regardless of the sampled value.
    /// </summary>
    public float Satisfaction => Funded ? 1f : _satisfaction;
    public Grade SatisfactionGrade => GradeHelper.ToGrade(Satisfaction);
    public CityStatus Status {
        get;
        private set;
    }

    public CityType Type {
        get;
        private set;
    }

    public event PropertyChangedEventHandler<City, Buildings.Headquarters> HeadquartersChanged;

    /// <summary>
    /// Throws unless the building already names this city as its owner. Roads only join the road
    /// collection; every other building updates population, radius, city hall and headquarters.
    /// </summary>
    public void Capture(Buildings.Building building) {
        if (building.City != this) {
            throw new InvalidOperationException();
        }
        var road = building as Tracks.Roads.Road;
        if (road != null) {
            _roads.Add(road);
        }
        else {
            _buildings.Add(building);
            var oldPopulation = Population;
            OnBuildingCollectionChanged();
            // Records the population change rather than the total: a new house of 40 adds 40 to
            // the counter.
            PopulationCounter.Add(Population - oldPopulation);
            BuildingsCounter.Add(1);
        }
    }

    /// <summary>
    /// Recomputes the grow interval at once, so funding speeds growth without waiting for the next
    /// per-unit refresh in OnUpdate.
    /// </summary>
    public void Fund() {
        LastFundTime = LazyManager<TimeManager>.Current.WorldTime;
        InvalidateGrowIntervalDays();
    }

    /// <summary>
    /// Returns a snapshot, so the counting loops below are not affected if the collection changes
    /// afterwards.
    /// </summary>
    public ImmutableList<Buildings.Building> GetBuildings() {
        return _buildings.ToImmutableList();
    }

    public DisplayString GetCityStatusDisplayString() {
        DisplayString text;
        switch (Status) {
            case CityStatus.Village:
                text = S.Village;
                break;
            case CityStatus.Town:
                text = S.Town;
                break;
            case CityStatus.City:
                text = S.City;
                break;
            case CityStatus.Megapolis:
                text = S.Megapolis;
                break;
            default:
                throw new ArgumentException();
        }
        return text;
    }

    /// <summary>
    /// Counts only houses whose IsConnectedToVehicleStation check passes; other buildings are
    /// ignored.
    /// </summary>
    public int GetConnectedHouseCount() {
        var count = 0;
        var buildings = GetBuildings();
        for (var i = 0; i < buildings.Count; i++) {
            var house = buildings[i] as Buildings.House;
            if (house != null && house.IsConnectedToVehicleStation()) {
                count++;
            }
        }
        return count;
    }

    public int GetHouseCount() {
        var count = 0;
        var buildings = GetBuildings();
        for (var i = 0; i < buildings.Count; i++) {
            if (buildings[i] is Buildings.House) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Population threshold for a demand count: _basePopulation plus a rounded LevelToValue at
    /// level demandLimit + 1. GetDemandCount compares against these values.
    /// </summary>
    public int GetPopulation(int demandLimit) {
        return _basePopulation + Mathf.RoundToInt((float)Helper.LevelToValue(500, 1.3f, demandLimit + 1));
    }

    /// <summary>
    /// Minimum population per status; GetStatus and GetStatus01 depend on these values rising in
    /// the order the status values are listed.
    /// </summary>
    public int GetPopulation(CityStatus status) {
        int minPopulation;
        switch (status) {
            case CityStatus.Village:
                minPopulation = 0;
                break;
            case CityStatus.Town:
                minPopulation = 500;
                break;
            case CityStatus.City:
                minPopulation = 1500;
                break;
            case CityStatus.Megapolis:
                minPopulation = 5000;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(status));
        }
        return minPopulation;
    }

    public ImmutableList<Tracks.Roads.Road> GetRoads() {
        return _roads.ToImmutableList();
    }

    /// <summary>
    /// Maps progress across all statuses to 0..1. With 1000 people in Town, the inner
    /// InverseLerp(500, 1500, 1000) gives 0.5; this is added to Town's byte value and scaled over
    /// the last status's byte value. At the top status both thresholds are equal, Unity's
    /// InverseLerp returns 0, and the result is 1.
    /// </summary>
    public float GetStatus01() {
        var maxStatus = LazyManager<EnumManager<CityStatus>>.Current.GetValues().Last();
        var statusMin = Status;
        var minPopulation = GetPopulation(statusMin);
        var statusMax = Status < maxStatus ? (CityStatus)((byte)Status + 1) : Status;
        var maxPopulation = GetPopulation(statusMax);
        return Mathf.InverseLerp(0, (byte)maxStatus, (byte)statusMin + Mathf.InverseLerp(minPopulation, maxPopulation, Population));
    }

    public Xyz GetSurfacePosition() {
        // Refreshes the world surface lookup at most once per second of unscaled time and returns
        // the cached value in between.
        if (Time.unscaledTime > _surfacePositionTime + 1) {
            _surfacePosition = Manager<WorldManager>.Current.GetSurface(Position);
            _surfacePositionTime = Time.unscaledTime;
        }
        return _surfacePosition;
    }

    public bool Grow() {
        // Chooses a road with 90% odds while the city has fewer than 50 roads, and with 60% odds
        // after that. Each spawner gets up to 10 tries.
        var growRoad = _random.UnitFloat() < (_roads.Count < 50 ? 0.9f : 0.6f);
        var tryCount = 10;
        var success = growRoad
            ? LazyManager<CityRoadSpawner>.Current.SpawnRoad(this, _roads, _random, tryCount, out var failCount)
            : LazyManager<CityBuildingSpawner>.Current.SpawnBuilding(this, _roads, _buildings, _random, tryCount, out failCount);
        if (DebugSettings.CityGrowth) {
            UnityEngine.Debug.Log($"{Id} <color={(success ? "green" : "red")}>{(growRoad ? "Road" : "Building")}</color> {failCount}");
        }
        return success;
    }

    public bool IsOnGridX(int x) {
        // The float division floors instead of truncating, so negative coordinates work: -12 is on
        // the grid, while -6 floors to -12 and is not.
        return x == Mathf.FloorToInt((float)x / GridSize.X) * GridSize.X;
    }

    public bool IsOnGridZ(int z) {
        return z == Mathf.FloorToInt((float)z / GridSize.Z) * GridSize.Z;
    }
    
    /// <summary>
    /// Throws for buildings of another city. The debug setting allows any removal; otherwise the
    /// city hall stays, and stores stay unless the world setting DemandsNeverClose is on.
    /// </summary>
    public bool IsRemovable(Buildings.Building building) {
        if (building.City != this) {
            throw new InvalidOperationException();
        }
        if (DebugSettings.AllowCityRemoving) {
            return true;
        }
        if (building == CityHall) {
            return false;
        }
        if (building is Buildings.Store && !WorldSettings.Current.DemandsNeverClose) {
            return false;
        }
        return true;
    }

    public void MarkRoadDirty(Tracks.Roads.Road road) {
        _roads.MarkDirty(road);
    }

    /// <summary>
    /// When Debug is set, draws spawner density as a polyline: relativeZ steps from -radius to
    /// radius along the first axis, and each point's height is 15 times the density there.
    /// </summary>
    public void OnDrawGizmos() {
        if (Debug) {
            Gizmos.color = Color.red;
            var baseTransformMatrix = Matrix4x4.TRS(Manager<WorldManager>.Current.GetSurface(Position) + new Vector3(.5f, 1f, .5f), Quaternion.identity, Vector3.one);
            var gizmoHeight = 15f;
            Vector3? previous = null;
            var radius = Mathf.RoundToInt(Radius);
            for (var relativeZ = -radius; relativeZ <= radius; relativeZ++) {
                var density = LazyManager<CityBuildingSpawner>.Current.GetDensity(this, Position + new Xz(relativeZ, 0));
                var height = gizmoHeight * density;
                var current = baseTransformMatrix.MultiplyPoint(new Vector3(relativeZ, height, 0));
                if (previous != null) {
                    Gizmos.DrawLine(previous.Value, current);
                }
                previous = current;
            }
        }
    }

    public void OnRegionStateChanged() {
        InvalidateIndicator();
    }

    public void OnUpdate() {
        // Cities in regions that are not unlocked do nothing at all: no demands, no growth, no
        // sampling and no status change.
        if (Region.State != RegionState.Unlocked) {
            return;
        }
        InvalidateDemands();
        for (var i = 0; i < Demands.Count; i++) {
            Demands[i].OnUpdate();
        }
        // Refreshes the grow interval once per world time unit, so changes in satisfaction and
        // funding reach the growth rate.
        if (LazyManager<TimeManager>.Current.OncePerWorldTime(1, Birthday)) {
            InvalidateGrowIntervalDays();
        }
        // The interval is scaled by dividing by 0.033333335: 4 days becomes about 120 world time
        // units between raises of the grow flag.
        if (LazyManager<TimeManager>.Current.WorldTime > _growTime + GrowIntervalDays / 0.033333335f) {
            _grow = true;
            _growTime = LazyManager<TimeManager>.Current.WorldTime;
        }
        if ((_grow && LazyManager<TimeManager>.Current.OncePerWorldTime(1, Birthday)) || (Debug && DebugSettings.ReactiveCityGrowth)) {
            // Makes 3 or 4 growth attempts after rounding. The flag clears if any one of them
            // succeeds.
            var tryCount = _random.RangeFloat(3f, 4f);
            var intTryCount = Mathf.RoundToInt(tryCount);
            for (var i = 0; i < intTryCount; i++) {
                if (Grow()) {
                    _grow = false;
                }
            }
        }
        // About every 30 world time units, the sampled ratio is (self-arrived + 1.25 ×
        // transported) / max(generated, 1): with 20 self-arrived, 40 transported and 100
        // generated, the sample is 0.7. The maximum keeps a zero count from dividing by zero.
        if (LazyManager<TimeManager>.Current.OncePerWorldTime(29.999998f, Birthday)) {
            DemandSatisfaction = GetDemandSatisfaction();
            var selfArrived = PassengersSelfArrivedCounter.Get(1);
            var arrived = PassengersArrivedCounter.Get(1) * PassengerTransportationMultiplier;
            var generated = Mathf.Max(PassengersGeneratedCounter.Get(1), 1f);
            _passengerSatisfactionCounter.Set(1, (selfArrived + arrived) / generated);
            // PassengerSatisfaction and DemandSatisfaction must be updated before GetSatisfaction,
            // which combines them.
            PassengerSatisfaction = GetPassengerSatisfaction();
            _satisfaction = GetSatisfaction();
        }
        _roads.OnUpdate();
        // Runs every update, so the status rises as soon as the population crosses a threshold.
        InvalidateStatus();
    }

    /// <summary>
    /// Mirrors Capture, but counts into BuildingsRemovedCounter. A store with a demand also loses
    /// that demand, which frees its slot for InvalidateDemands.
    /// </summary>
    public void Release(Buildings.Building building) {
        if (building.City != this) {
            throw new InvalidOperationException();
        }
        var road = building as Tracks.Roads.Road;
        if (road != null) {
            _roads.Remove(road);
        }
        else {
            _buildings.Remove(building);
            var oldPopulation = Population;
            OnBuildingCollectionChanged();
            PopulationCounter.Add(Population - oldPopulation);
            BuildingsRemovedCounter.Add(1);
        }
        if (building is Buildings.Store store && store.Demand != null) {
            Demands.Remove(store.Demand);
        }
    }

    public void SetStatus(CityStatus status) {
        // Only for cheat use; Helper.ThrowIfNotCheater guards it.
        Helper.ThrowIfNotCheater(nameof(SetStatus));
        Status = status;
    }

    public void SetType(CityType type) {
        Helper.ThrowIfNotCheater(nameof(SetType));
        Type = type;
    }

    /// <summary>
    /// The field order here must match Read exactly. Population, radius, city hall and headquarters
    /// are not written, because Read recomputes them from the restored buildings.
    /// </summary>
    protected internal void Write(Serialization.StateBinaryWriter writer) {
        _random.Write(writer);
        writer.WriteInt(Id);
        writer.WriteXz(Position);
        writer.WriteString(Name);
        writer.WriteInt((int)Type);
        writer.WriteFloat(Birthday);
        writer.WriteFloat(LastFundTime);
        writer.WriteFloat(_growTime);
        writer.WriteBool(_grow);
        writer.WriteFloat(DemandSatisfaction);
        _passengerSatisfactionCounter.Write(writer);
        writer.WriteFloat(PassengerSatisfaction);
        writer.WriteFloat(_satisfaction);
        DeliveredCounter.Write(writer);
        MoneyEarnedCounter.Write(writer);
        BuildingsCounter.Write(writer);
        BuildingsRemovedCounter.Write(writer);
        PopulationCounter.Write(writer);
        PassengersGeneratedCounter.Write(writer);
        PassengersSpawnedCounter.Write(writer);
        PassengersDespawnedCounter.Write(writer);
        PassengersArrivedCounter.Write(writer);
        PassengersSelfArrivedCounter.Write(writer);
        writer.WritePerson(Mayor);
        writer.WriteXz(GridOrigin);
        // Roads and buildings are saved only as ids; Read resolves them through the building
        // manager.
        writer.WriteIntArray(_roads.ToImmutableList().ToArray().Select(x => x.Id).ToArray());
        writer.WriteIntArray(_buildings.ToImmutableList().ToArray().Select(x => x.Id).ToArray());
        writer.WriteInt(_basePopulation);
        Demands.Write(writer);
        writer.WriteByte((byte)Status);
    }

    /// <summary>
    /// Returns the smallest i from 1 to 99 whose next threshold, GetPopulation(i + 1), is still
    /// above the population. It falls back to 1 when no threshold is above it.
    /// </summary>
    private int GetDemandCount(int population) {
        for (var i = 1; i < 100; i++) {
            if (population < GetPopulation(i + 1)) {
                return i;
            }
        }
        return 1;
    }

    private float GetDemandSatisfaction() {
        if (Demands.Count == 0) {
            return 0f;
        }
        var satisfaction = .0f;
        for (var i = 0; i < Demands.Count; i++) {
            satisfaction += Demands[i].Satisfaction;
        }
        // The divisor is 95% of the demand count, so near-full demands can still reach 1: four
        // demands at 0.9 give 3.6 / 3.8, about 0.95. A single demand divides by 1.
        return Mathf.Clamp01(satisfaction / Mathf.Max(Demands.Count * 0.95f, 1f));
    }

    private float GetPassengerSatisfaction() {
        return Mathf.Clamp01(_passengerSatisfactionCounter.Average(1));
    }

    /// <summary>
    /// Industrial cities weight demands fully and passengers at a quarter, and tourist cities the
    /// reverse. Mixed cities cap each part at 0.5: with demands at 0.8 and passengers at 0.3, the
    /// result is 0.8.
    /// </summary>
    private float GetSatisfaction() {
        float satisfaction;
        switch (Type) {
            case CityType.Industrial:
                satisfaction = DemandSatisfaction + PassengerSatisfaction / 4f;
                break;
            case CityType.Tourist:
                satisfaction = DemandSatisfaction / 4f + PassengerSatisfaction;
                break;
            case CityType.Mixed:
                satisfaction = Mathf.Min(DemandSatisfaction, .5f) + Mathf.Min(PassengerSatisfaction, .5f);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(Type));
        }
        return Mathf.Clamp01(satisfaction);
    }

    private CityStatus GetStatus() {
        var values = LazyManager<EnumManager<CityStatus>>.Current.GetValues();
        // Scans from the highest status down and returns the first one whose minimum population
        // has been reached.
        for (var i = values.Count - 1; i >= 0; i--) {
            var status = values[i];
            if (Population >= GetPopulation(status)) {
                return status;
            }
        }
        return values[0];
    }

    private void Initialize(int baseDemandLimit) {
        // Initializing suppresses store notifications in TrySpawnStore, and the two manager flags
        // are switched off again once generation ends.
        Initializing = true;
        LazyManager<ParticleManager>.Current.SuppressBuildDust = true;
        LazyManager<CoverManager>.Current.ClearStaticCoverWithMaxValue = true;
        // Both the growth budget and the target population scale with Region.Tier; growth stops at
        // whichever limit comes first.
        var tryCount = Mathf.RoundToInt((float)Helper.LevelToValue(150, 1.2f, Region.Tier));
        var targetPopulation = Mathf.RoundToInt((float)Helper.LevelToValue(250, 1.2f, Region.Tier));
        for (var i = 0; i < tryCount && Population < targetPopulation; i++) {
            Grow();
        }
        // _basePopulation is still 0 here, so the Lerp uses raw level values. Subtracting them
        // leaves the current population 25–50% of the way between the thresholds for
        // baseDemandLimit and baseDemandLimit + 1, so BaseDemandLimit equals baseDemandLimit as
        // long as LevelToValue rises with its level.
        _basePopulation = Population - (int)Mathf.Lerp(GetPopulation(baseDemandLimit), GetPopulation(baseDemandLimit + 1), _random.RangeFloat(.25f, .5f));
        var demandCount = DemandLimit;
        // Tries up to 1000 placements until DemandLimit stores have spawned; fewer stores remain
        // if sites run out.
        for (var i = 0; i < 1000 && demandCount > 0; i++) {
            if (TrySpawnStore() != null) {
                demandCount--;
            }
        }
        LazyManager<ParticleManager>.Current.SuppressBuildDust = false;
        LazyManager<CoverManager>.Current.ClearStaticCoverWithMaxValue = false;
        DemandSatisfaction = GetDemandSatisfaction();
        _passengerSatisfactionCounter.SetAll(_random.RangeFloat(0f, .4f));
        PassengerSatisfaction = GetPassengerSatisfaction();
        _satisfaction = GetSatisfaction();
        Status = GetStatus();
        // Resetting the counters keeps the generated buildings and population out of the city's
        // statistics.
        PopulationCounter.Reset();
        BuildingsCounter.Reset();
        Initializing = false;
    }

    private void InvalidateDemands() {
        // The debug setting multiplies the compared time by 50, so the 1350-unit wait since the
        // last demand change passes sooner.
        var worldTime = LazyManager<TimeManager>.Current.WorldTime * (DebugSettings.ReactiveCityDemands ? 50 : 1);
        if (!LazyManager<TimeManager>.Current.OncePerWorldTime(1, Birthday) || worldTime < Demands.LastChangeTime + 1350f) {
            return;
        }
        var unusedDemands = 0;
        for (var i = 0; i < Demands.Count; i++) {
            // Counts demands graded above zero under the name unusedDemands, then adds two
            // headroom slots if any were counted. With 2 of 3 demands graded and a limit of 5, the
            // count becomes 4 and one store spawn is tried.
            if (Demands[i].SatisfactionGrade > 0) {
                unusedDemands++;
            }
        }
        if (unusedDemands > 0) {
            unusedDemands += 2;
        }
        // The clamp keeps at least one slot, so a city with no demands always tries to spawn one
        // store.
        unusedDemands = Mathf.Clamp(unusedDemands, 1, DemandLimit);
        if (unusedDemands > Demands.Count) {
            TrySpawnStore();
        }
    }

    private void InvalidateGrowIntervalDays() {
        // The interval runs from 36 days at zero satisfaction down to 4 days at full satisfaction:
        // at 0.5 it is 20 days, divided by the world growth multiplier. Funding forces
        // satisfaction to 1 and then halves the result, giving 2 days.
        GrowIntervalDays = Mathf.Lerp(36f, 4f, Satisfaction) / WorldSettings.Current.SettlementGrowthMultiplier;
        if (Funded) {
            GrowIntervalDays /= 2f;
        }
    }

    private void InvalidateIndicator() {
        if (Indicator != null) {
            Indicator.MarkContentDirty();
        }
    }

    private void InvalidateStatus() {
        var status = GetStatus();
        // The status only ever rises here, so a population drop never demotes a city; only
        // SetStatus can lower it.
        if (Status < status) {
            Status = status;
            PushStatusChangedNotification();
        }
    }

    private bool IsNotTooCloseToDemands(Vector3 position) {
        for (var i = 0; i < Demands.Count; i++) {
            // Rejects any store site within 15 units of an existing demand's store.
            if (Vector3.Distance(position, Demands[i].Store.transform.position) < 15f) {
                return false;
            }
        }
        return true;
    }

    private void OnBuildingCollectionChanged() {
        // The radius is at least 1 and otherwise the greatest building distance from Position.
        // Population is the sum over houses, and the first city hall and headquarters found are
        // kept.
        var radius = 1f;
        var population = 0;
        CityHall cityHall = null;
        Buildings.Headquarters headquarters = null;
        for (var i = 0; i < _buildings.Count; i++) {
            var building = _buildings[i];
            radius = Mathf.Max(radius, Xz.Distance(Position, building.Position));
            var house = building as Buildings.House;
            if (house != null) {
                population += house.Population;
            }
            if (cityHall == null) {
                cityHall = building as CityHall;
            }
            if (headquarters == null) {
                headquarters = building as Buildings.Headquarters;
            }
        }
        Radius = radius;
        // Compared before Population is assigned, so the flag shows whether this change lowered
        // the population.
        PopulationDecrease = population < Population;
        Population = population;
        CityHall = cityHall;
        Headquarters = headquarters;
    }

    private void PushStatusChangedNotification() {
        DisplayString title = S.NotificationCityStatusChangedTitle;
        // The message uses the current Status, so it must be sent after Status has been updated.
        var message = S.NotificationCityStatusChangedMessage.Format(Name, StringHelper.Boldify(GetCityStatusDisplayString().ToString()));
        Manager<Notifications.NotificationManager>.Current.Push(title, message, new Notifications.GoToCityNotificationAction(this), UI.FontIcon.Ketizoloto(I.City1));
    }
    
    private void Read(Serialization.StateBinaryReader reader) {
        // The random state, id and registration come first, in the same order Write produced them.
        _random = new QuickRandom(reader);
        Id = reader.ReadInt();
        Manager<CityManager>.Current.Register(this);
        Position = reader.ReadXz();
        Name = reader.ReadString();
        Type = (CityType)reader.ReadInt();
        Birthday = reader.ReadFloat();
        LastFundTime = reader.ReadFloat();
        _growTime = reader.ReadFloat();
        _grow = reader.ReadBool();
        DemandSatisfaction = reader.ReadFloat();
        _passengerSatisfactionCounter.Read(reader);
        PassengerSatisfaction = reader.ReadFloat();
        _satisfaction = reader.ReadFloat();
        if (Serialization.SchemaVersion<City>.AtLeast(1)) {
            DeliveredCounter.Read(reader);
            MoneyEarnedCounter.Read(reader);
            BuildingsCounter.Read(reader);
            BuildingsRemovedCounter.Read(reader);
            PopulationCounter.Read(reader);
        }
        else {
            // Older saves store these five values as monthly period counters; they are read into
            // throwaway instances only to advance the reader.
            new PeriodCounterInt(Period.Month).Read(reader);
            new PeriodCounterDouble(Period.Month).Read(reader);
            new PeriodCounterInt(Period.Month).Read(reader);
            new PeriodCounterInt(Period.Month).Read(reader);
            new PeriodCounterInt(Period.Month).Read(reader);
        }
        PassengersGeneratedCounter.Read(reader);
        PassengersSpawnedCounter.Read(reader);
        PassengersDespawnedCounter.Read(reader);
        PassengersArrivedCounter.Read(reader);
        // Saves before version 2 have no self-arrived counter, so it keeps its fresh value.
        if (Serialization.SchemaVersion<City>.AtLeast(2)) {
            PassengersSelfArrivedCounter.Read(reader);
        }
        Mayor = reader.ReadPerson();
        GridOrigin = reader.ReadXz();
        // The buildings must already be loaded, because each id is looked up in the building
        // manager and the road ids are cast to Road. RestoreCity is called before each object is
        // added.
        var roadIds = reader.ReadIntArray();
        for (var i = 0; i < roadIds.Length; i++) {
            var road = (Tracks.Roads.Road)LazyManager<Buildings.BuildingManager>.Current.FindById(roadIds[i]);
            road.RestoreCity(this);
            _roads.Add(road);
        }
        var buildingIds = reader.ReadIntArray();
        for (var i = 0; i < buildingIds.Length; i++) {
            var building = LazyManager<Buildings.BuildingManager>.Current.FindById(buildingIds[i]);
            building.RestoreCity(this);
            _buildings.Add(building);
        }
        // Rebuilds population, radius, city hall and headquarters before _basePopulation and the
        // demands are read.
        OnBuildingCollectionChanged();
        _basePopulation = reader.ReadInt();
        Demands.Read(reader);
        Status = (CityStatus)reader.ReadByte();
    }

    private void TryCreateIndicator() {
        // Creates the city indicator only once, then lets each existing demand create its own; the
        // null check on Demands guards the collection lookup.
        if (Indicator == null) {
            Indicator = CityIndicator.For(this);
        }
        if (Demands != null) {
            for (var i = 0; i < Demands.Count; i++) {
                Demands[i].TryCreateIndicator();
            }
        }
    }

    private CityDemand TrySpawnStore() {
        // The conditions are checked in order and stop at the first failure: spawn info, a
        // sidewalk, enough distance from other demands, then the building itself. The random
        // generator is drawn only as far as the chain gets.
        if (LazyManager<CityStoreSpawner>.Current.TryGetSpawnInfo(this, _random, out var storeInfo)
            && LazyManager<CityBuildingSpawner>.Current.TryGetSidewalk(this, _roads, _buildings, _random, out var sidewalk, out var offsetDirection)
            && IsNotTooCloseToDemands(sidewalk.transform.position)
            && LazyManager<CityBuildingSpawner>.Current.TrySpawnBuilding(this, _buildings, _random, sidewalk, offsetDirection, storeInfo.Store.AssetId, storeInfo.StoreLiveryName, 0, out Buildings.Store store)) {
            var demand = new CityDemand(this, storeInfo, store);
            Demands.Add(demand);
            // Stores spawned during Initialize create demands silently; later ones push a
            // notification naming the city and the item.
            if (!Initializing) {
                demand.PushNotification(Notifications.NotificationPriority.Default, "\uF54E", S.DemandSpawned, S.DemandSpawnedMessage.Format(Name, CityDemandHelper.GetItemName(demand.Item)));
            }
            return demand;
        }
        return null;
    }
}
}
