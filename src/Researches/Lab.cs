/*
 * Runs a research building that works through its research one day at a time, cycling Idle,
 * WaitingForResources and Researching from Update. Setting Research fills a per-item count of
 * deliveries still needed, and the storage network hands items over through TryAcceptTransaction,
 * which lowers those counts. Once every count is gone and the company can pay the daily price, the
 * lab charges it and starts the day. It then accumulates elapsed time until Progress reaches 1,
 * reports the day to the research manager and requests the next batch. State changes notify the
 * manager, while a separate per-frame state drives the smoke effects.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Researches {
  [SchemaVersion(1)]
  public class Lab : StorageNetworkBuilding {
    /// <summary>
    /// Remaining deliveries per item for the current day; an entry is removed when its count
    /// reaches zero, so an empty dictionary means everything has arrived.
    /// </summary>
    private readonly Dictionary<Item, int> _itemToRequiredCount = new Dictionary<Item, int>();

    private AnimationState _animationState;
    private AudioSource[] _audioSources;
    private float _elapsedTime;
    private LabIndicator _indicator;
    private bool _isEnabled = true;
    private string _name;
    private Research _research;
    private Smoke[] _smokes;

    private LabState _state;
    /// <summary>
    /// State last seen by Update for visual effects; it is null until the first built frame, so
    /// that frame always runs OnUpdateStateChanged.
    /// </summary>
    private LabState? _updateState;

    public TimeSpanCounterInt DaysCompletedCounter { get; } = new TimeSpanCounterInt(30);
    public TimeSpanCounterInt ItemsSpentCounter { get; } = new TimeSpanCounterInt(30);
    public TimeSpanCounterDouble MoneySpentCounter { get; } = new TimeSpanCounterDouble(30);

    public bool IsEnabled {
      get {
        return _isEnabled;
      }
      set {
        if (_isEnabled != value) {
          _isEnabled = value;
          // Enabling or disabling resets to Idle, which ends a running day through OnStateChanged;
          // InvalidateState moves an enabled lab back to waiting on its next update.
          State = LabState.Idle;
        }
      }
    }

    public override StorageNetworkLayer Layer => StorageNetworkLayer.Lab;

    public Person LeadingResearcher { get; private set; }

    public string Name {
      get {
        return _name;
      }
      set {
        if (_name != value) {
          _name = value;
          InvalidateIndicator();
        }
      }
    }

    public override WorldIndicator PrimaryIndicator => _indicator;

    /// <summary>
    /// Elapsed time as a fraction of a day whose length is the constant divided by the shared
    /// Efficiency, clamped to 0..1; with Efficiency 2 the day takes half as long.
    /// </summary>
    public float Progress => Mathf.InverseLerp(0f, 29.999998f / SharedData.Efficiency, _elapsedTime);

    public Research Research {
      get {
        return _research;
      }
      set {
        if (_research != value) {
          // Switching to Idle before replacing _research lets OnStateChanged stop the running day
          // on the old research; RequestItems then discards delivered progress and asks for the
          // new research's items.
          State = LabState.Idle;
          _research = value;
          RequestItems();
        }
      }
    }

    public new LabSharedData SharedData {
      get {
        return (LabSharedData) _sharedData;
      }
      set {
        _sharedData = value;
      }
    }

    public LabState State {
      get {
        return _state;
      }
      private set {
        if (_state != value) {
          LabState oldState = _state;
          _state = value;
          OnStateChanged(oldState, _state);
        }
      }
    }

    /// <summary>
    /// Lists every item kind the research needs per day, even kinds already fully delivered;
    /// TryAcceptTransaction decides whether a given delivery is still wanted.
    /// </summary>
    public override void GetAcceptedItems(List<Item> result) {
      if (IsEnabled && Research != null) {
        foreach (Research.RequiredItem item in Research.GetItemsPerDay()) {
          result.Add(item.Item);
        }
      }
    }

    public int GetRequiredCountLeft(Item item) {
      // Returns 0 for items that were never requested or are already fully delivered.
      _itemToRequiredCount.TryGetValue(item, out var value);
      return value;
    }

    public override void GetStorages(List<IStorage> result) {
      result.Add(this);
    }

    public void PlaySound(int audioSourceIndex) {
      _audioSources[audioSourceIndex].Play();
    }

    public override bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview) {
      // Accepts one unit per transaction, only while waiting for resources, and only for items
      // whose remaining count is positive.
      if (IsEnabled && State == LabState.WaitingForResources && transaction is ItemTransaction itemTransaction && _itemToRequiredCount.TryGetValue(itemTransaction.Item, out var value) && value > 0) {
        // A preview answers without consuming anything; a real transaction lowers the count, so 2
        // becomes 1 and 1 removes the entry.
        if (!preview) {
          value--;
          if (value > 0) {
            _itemToRequiredCount[itemTransaction.Item] = value;
          } else {
            _itemToRequiredCount.Remove(itemTransaction.Item);
          }
        }
        return true;
      }
      return false;
    }

    protected internal override void OnBuiltOrRestored() {
      base.OnBuiltOrRestored();
      _indicator = LabIndicator.For(this);
    }

    protected internal override void OnRestored() {
      base.OnRestored();
      LazyManager<ResearchManager>.Current.RegisterLab(this, false);
      // Passing no old state re-issues StartDay for a lab restored mid-research, without a
      // matching StopDay.
      OnStateChanged(default(LabState?), State);
    }

    protected internal override void Read(StateBinaryReader reader) {
      base.Read(reader);
      Name = reader.ReadString();
      // Fields are read in exactly the order Write emits them; the enabled flag, research and
      // state go straight into fields so their setters don't reset the state or clear the restored
      // item counts.
      _isEnabled = reader.ReadBool();
      _research = reader.TryReadAsset<Research>();
      _state = (LabState) reader.ReadInt();
      _elapsedTime = reader.ReadFloat();
      int num = reader.ReadInt();
      for (int i = 0; i < num; i++) {
        _itemToRequiredCount[reader.ReadAsset<Item>()] = reader.ReadInt();
      }
      // Schema 0 data held three period counters; they are read into throwaway objects only to
      // keep the stream aligned, and the current counters start empty.
      if (SchemaVersion<Lab>.AtLeast(1)) {
        DaysCompletedCounter.Read(reader);
        MoneySpentCounter.Read(reader);
        ItemsSpentCounter.Read(reader);
      } else {
        new PeriodCounterInt(Period.Month).Read(reader);
        new PeriodCounterDouble(Period.Month).Read(reader);
        new PeriodCounterInt(Period.Month).Read(reader);
      }
      LeadingResearcher = reader.ReadPerson();
    }

    protected internal override void Write(StateBinaryWriter writer) {
      base.Write(writer);
      writer.WriteString(Name);
      writer.WriteBool(IsEnabled);
      // A lab with no research writes 0 as the asset id.
      writer.WriteAsset(Research?.AssetId ?? 0);
      writer.WriteInt((int) _state);
      writer.WriteFloat(_elapsedTime);
      writer.WriteInt(_itemToRequiredCount.Count);
      foreach (KeyValuePair<Item, int> keyValuePair in _itemToRequiredCount) {
        writer.WriteAsset(keyValuePair.Key.AssetId);
        writer.WriteInt(keyValuePair.Value);
      }
      DaysCompletedCounter.Write(writer);
      MoneySpentCounter.Write(writer);
      ItemsSpentCounter.Write(writer);
      writer.WritePerson(LeadingResearcher);
    }

    protected override void Awake() {
      base.Awake();
      // Labs without an Animation component skip this setup, leaving the animation state null so
      // Update doesn't animate them.
      if (!TryGetComponent<Animation>(out var component)) {
        return;
      }
      _audioSources = GetComponents<AudioSource>();
      // Speed 0 freezes the ping-pong animation on its first pose once Sample applies it; Update
      // later eases the speed up while researching.
      component.wrapMode = WrapMode.PingPong;
      _animationState = component["Default"];
      _animationState.speed = 0f;
      component.Play("Default");
      component.Sample();
    }

    protected override Vector2 GetStorageNetworkVisualizationScreenOffset() {
      return LabelIndicator.ScreenOffset;
    }

    protected override void OnBuilt() {
      base.OnBuilt();
      Name = LazyManager<ResearchManager>.Current.GetSuggestedLabName(this);
      LeadingResearcher = LazyManager<NamesProvider>.Current.GetPerson();
      LazyManager<ResearchManager>.Current.RegisterLab(this, true);
    }

    protected override void OnRemoved() {
      base.OnRemoved();
      // Only built labs were registered and can be researching; forcing Idle first stops a running
      // day before the lab leaves the manager.
      if (IsBuilt) {
        State = LabState.Idle;
        LazyManager<ResearchManager>.Current.UnregisterLab(this);
        if (_indicator != null) {
          _indicator.Remove();
        }
      }
    }

    protected override void Start() {
      base.Start();
      _smokes = GetComponentsInChildren<Smoke>();
    }

    protected override void Update() {
      base.Update();
      if (!IsBuilt) {
        return;
      }
      // InvalidateState can pass through several states in one call; only the net change since the
      // previous frame reaches the smoke effects.
      InvalidateState(Time.deltaTime);
      LabState? updateState = _updateState;
      LabState state = State;
      if (!(updateState.GetValueOrDefault() == state & updateState.HasValue)) {
        OnUpdateStateChanged(_updateState, State);
        _updateState = State;
      }
      if (_animationState != null) {
        // Using deltaTime as the lerp factor eases the speed toward 1 while researching and toward
        // 0 otherwise, instead of snapping.
        _animationState.speed = Mathf.Lerp(_animationState.speed, (State == LabState.Researching) ? 1f : 0f, Time.deltaTime);
      }
    }

    private void InvalidateIndicator() {
      if (_indicator != null) {
        _indicator.MarkContentDirty();
      }
    }

    private void InvalidateState(float deltaTime) {
      if (Research == null) {
        return;
      }
      // An enabled idle lab starts waiting only while the research still has days left.
      if (State == LabState.Idle && IsEnabled && LazyManager<ResearchManager>.Current.GetRemainingDays(Research) > 0) {
        State = LabState.WaitingForResources;
      }
      if (State == LabState.WaitingForResources) {
        if (LazyManager<ResearchManager>.Current.GetRemainingDays(Research) > 0) {
          // All items must have arrived and the price must be affordable; otherwise the lab keeps
          // waiting and rechecks every frame.
          if (_itemToRequiredCount.Count == 0 && Company.Current.HasEnoughMoney(Research.PricePerDay)) {
            State = LabState.Researching;
            // The daily price is charged once when the day starts, and the items counter records
            // the whole per-day total, so 3 of one item plus 2 of another adds 5.
            Company.Current.AddMoney(-Research.PricePerDay, BudgetItem.Research, true);
            MoneySpentCounter.Add(Research.PricePerDay);
            int num = 0;
            ImmutableList<Research.RequiredItem> itemsPerDay = Research.GetItemsPerDay();
            for (int i = 0; i < itemsPerDay.Count; i++) {
              num += itemsPerDay[i].Count;
            }
            ItemsSpentCounter.Add(num);
          }
        } else {
          // With no days left while waiting, the lab falls back to Idle.
          State = LabState.Idle;
        }
      }
      if (State == LabState.Researching) {
        _elapsedTime += deltaTime;
        // Going Idle ends the day through OnStateChanged, which also resets elapsed time to 0; the
        // recursive call with zero time lets the lab start waiting again in the same frame.
        if (Progress == 1f) {
          State = LabState.Idle;
          LazyManager<ResearchManager>.Current.CompleteDay(Research);
          DaysCompletedCounter.Add(1);
          RequestItems();
          InvalidateState(0f);
        }
      }
    }

    private void OnStateChanged(LabState? oldState, LabState? newState) {
      // Leaving Researching always stops the manager's day and discards elapsed time, whether the
      // day finished or was interrupted.
      if (oldState.HasValue && oldState == LabState.Researching) {
        LazyManager<ResearchManager>.Current.StopDay(Research);
        _elapsedTime = 0f;
      }
      if (newState.HasValue && newState == LabState.Researching) {
        LazyManager<ResearchManager>.Current.StartDay(Research);
      }
    }

    private void OnUpdateStateChanged(LabState? oldState, LabState? newState) {
      // Smokes play while researching and stop when it ends; _smokes is filled in Start, and this
      // runs only for built labs from Update.
      if (oldState.HasValue && oldState == LabState.Researching) {
        Smoke[] smokes = _smokes;
        for (int i = 0; i < smokes.Length; i++) {
          smokes[i].ParticleSystem.Stop();
        }
      }
      if (newState.HasValue && newState == LabState.Researching) {
        Smoke[] smokes = _smokes;
        for (int i = 0; i < smokes.Length; i++) {
          smokes[i].ParticleSystem.Play();
        }
      }
    }

    private void RequestItems() {
      // Clearing first means a null research leaves nothing to deliver; otherwise counts start at
      // the per-day amounts, and each item may appear once, since Dictionary.Add throws on a
      // duplicate key.
      _itemToRequiredCount.Clear();
      if (Research == null) {
        return;
      }
      ImmutableList<Research.RequiredItem> itemsPerDay = Research.GetItemsPerDay();
      for (int i = 0; i < itemsPerDay.Count; i++) {
        Research.RequiredItem requiredItem = itemsPerDay[i];
        _itemToRequiredCount.Add(requiredItem.Item, requiredItem.Count);
      }
    }
  }
}
