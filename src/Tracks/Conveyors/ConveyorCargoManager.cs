/*
 * Moves conveyor cargo each frame and copies the new positions to the cargo transforms with a
 * parallel job. Cargo forms chains: FirstMaster and the NextMaster links list the chain heads, and
 * each head leads its slaves through NextSlave. OnUpdate lets each master Scan ahead and moves its
 * whole chain by the returned distance. It then writes the positions of moved and dirty cargo into
 * _positions at each cargo's Index and schedules UpdateTransformJob over _transforms, which
 * OnLateUpdate completes. Despawn pools cargo and Spawn reuses it, so a cargo keeps the transform
 * slot Create gave it, and Write and Read save and rebuild the chains in one shared layout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;
using UnityEngine.Rendering;
using QuateRel.Serialization;
using Object = UnityEngine.Object;

namespace QuateRel.Tracks.Conveyors {
  public class ConveyorCargoManager : Manager<ConveyorCargoManager>, IStateSerializable {
    /// <summary>
    /// Number of cargo objects placed under one CargoParent object before InvalidateParent starts a
    /// new parent.
    /// </summary>
    private const int ParentCapacity = 100;
    private static int _frameCount;
    private static bool _red;

    /// <summary>
    /// Cargo whose position must be rewritten even if it did not move; MarkDirty adds to it without
    /// duplicate checks, and it is cleared after each scheduled update.
    /// </summary>
    private readonly List<ConveyorCargo> _dirtyCargoes = new List<ConveyorCargo>();
    private readonly Stopwatch _getPositionStopwatch = new Stopwatch();
    private readonly Stopwatch _moveStopwatch = new Stopwatch();
    /// <summary>
    /// Despawned cargo waiting for Spawn; each keeps the Index and transform slot that Create gave
    /// it.
    /// </summary>
    private readonly Queue<ConveyorCargo> _pool = new Queue<ConveyorCargo>();
    private readonly Stopwatch _scanStopwatch = new Stopwatch();
    private readonly Stopwatch _scheduleStopwatch = new Stopwatch();
    private readonly Stopwatch _setPositionStopwatch = new Stopwatch();
    private readonly Stopwatch _stopwatch = new Stopwatch();
    private readonly StringBuilder _stringBuilder = new StringBuilder();
    private readonly Stopwatch _updateJunctionsStopwatch = new Stopwatch();

    internal ConveyorCargo FirstMaster;

    internal ConveyorCargo LastMaster;
    /// <summary>
    /// These counters are only shown by the debug panel.
    /// </summary>
    private int _created;
    private int _dequeued;

    private int _enqueued;

    private JobHandle _handle;

    /// <summary>
    /// Cargo moved this frame, filled up to _movedCargoesCount; it is sized to the transform
    /// capacity and MoveFrame stores each cargo once per frame.
    /// </summary>
    private ConveyorCargo[] _movedCargoes;

    private int _movedCargoesCount;

    private Transform _parent;

    private int _parentCapacity;

    /// <summary>
    /// Target local position per transform slot, indexed by cargo Index and read by
    /// UpdateTransformJob; its length follows _transforms.capacity.
    /// </summary>
    private NativeArray<Vector3> _positions;

    private bool _scheduled;

    private TransformAccessArray _transforms;

    /// <summary>
    /// Calls compile only when UNITY_EDITOR1 is defined; the color toggles whenever Helper.Set
    /// returns true for the current frame count.
    /// </summary>
    [Conditional("UNITY_EDITOR1")]
    public static void Log(string s) {
      if (Helper.Set(ref _frameCount, Time.frameCount)) _red = !_red;
      Color color1 = Color.Lerp(Color.red, Color.black, 0.5f);
      Color color2 = Color.Lerp(Color.green, Color.black, 0.5f);
      UnityEngine.Debug.Log(s.Colorify(_red ? color1 : color2));
    }

    /// <summary>
    /// Calls to Start and Stop, argument expressions included, are removed unless UNITY_EDITOR is
    /// defined.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public static void Start(Stopwatch stopwatch) {
      stopwatch.Start();
    }

    [Conditional("UNITY_EDITOR")]
    public static void Stop(Stopwatch stopwatch) {
      stopwatch.Stop();
    }

    /// <summary>
    /// The cargo is detached from its connection, given its default tint, stripped of its item and
    /// hidden, then queued for Spawn; a null cargo throws before any counter changes.
    /// </summary>
    public void Despawn(ConveyorCargo cargo) {
      if (cargo == null) throw new ArgumentNullException(nameof(cargo));
      _enqueued += 1;
      if (cargo.IsAttached) cargo.Detach();
      cargo.SetTint();
      cargo.Item = null;
      cargo.gameObject.SetActive(false);
      _pool.Enqueue(cargo);
    }

    /// <summary>
    /// Entries wait for an OnUpdate that runs its movement pass, which needs time unpaused and at
    /// least one master.
    /// </summary>
    public void MarkDirty(ConveyorCargo cargo) {
      _dirtyCargoes.Add(cargo);
    }

    /// <summary>
    /// Reads the layout Write produces: a group count, then for each group a cargo count, and for
    /// each cargo its item, connection and position. Each cargo after the first in a group becomes
    /// a slave of the cargo before it.
    /// </summary>
    public void Read(StateBinaryReader reader) {
      if (SchemaVersion<CargoManager>.OlderThan(1)) return;
      int groupCount = reader.ReadInt();
      for (int groupIndex = 0; groupIndex < groupCount; groupIndex++) {
        int cargoCount = reader.ReadInt();
        ConveyorCargo previous = null;
        for (int cargoIndex = 0; cargoIndex < cargoCount; cargoIndex++) {
          var item = reader.ReadAsset<Item>();
          var connection = reader.ReadTrackConnection() as ConveyorConnection;
          var connectionPosition = reader.ReadFloat();
          // If the item is null or the connection is null or not a ConveyorConnection, the cargo
          // is skipped and previous is cleared, so the next cargo in the group starts a new chain.
          if (item != null && connection != null) {
            var cargo = Spawn(item, connection, connectionPosition);
            if (previous != null) cargo.ConvertToSlave(previous);
            previous = cargo;
          } else {
            previous = null;
          }
        }
      }
    }

    /// <summary>
    /// Reactivates a pooled cargo if there is one, otherwise Create builds a new one; a pooled
    /// cargo's item is null after Despawn.
    /// </summary>
    public ConveyorCargo Spawn() {
      if (_pool.Count > 0) {
        _dequeued += 1;
        var cargo = _pool.Dequeue();
        cargo.gameObject.SetActive(true);
        return cargo;
      }

      return Create();
    }

    /// <summary>
    /// Both arguments are checked before a cargo leaves the pool, and the item is set before
    /// Attach.
    /// </summary>
    public ConveyorCargo Spawn(Item item, ConveyorConnection connection, float connectionPosition) {
      if (item == null) throw new ArgumentNullException(nameof(item));
      if (connection == null) throw new ArgumentNullException(nameof(connection));
      var cargo = Spawn();
      cargo.Item = item;
      cargo.Attach(connection, connectionPosition);
      return cargo;
    }

    public void Write(StateBinaryWriter writer) {
      // Builds one list per master along NextMaster, holding the master and its NextSlave
      // successors. The visited set writes a cargo reachable from two chains in the first chain
      // only and logs a warning; a master that was already visited still adds a list, which may be
      // empty.
      List<List<ConveyorCargo>> GetGroups(ConveyorCargo master) {
        var result = new List<List<ConveyorCargo>>();
        var visited = new HashSet<ConveyorCargo>();
        while (master != null) {
          var chain = new List<ConveyorCargo>();
          for (var slave = master; slave != null; slave = slave.NextSlave)
            if (visited.Add(slave))
              chain.Add(slave);
            else
              UnityEngine.Debug.LogWarning("Can't save same cargo twice.");

          master = master.NextMaster;
          result.Add(chain);
        }

        return result;
      }

      List<List<ConveyorCargo>> groups = GetGroups(FirstMaster);
      writer.WriteInt(groups.Count);
      foreach (List<ConveyorCargo> group in groups) {
        writer.WriteInt(group.Count);
        foreach (ConveyorCargo cargo in group) {
          // A cargo with no item is written with asset id 0.
          writer.WriteAsset(cargo.Item?.AssetId ?? 0);
          writer.WriteTrackConnection(cargo.Connection);
          writer.WriteFloat(cargo.ConnectionPosition);
        }
      }
    }

    protected override void OnDeinitialize() {
      base.OnDeinitialize();
      _transforms.Dispose();
      if (_positions.IsCreated) _positions.Dispose();
    }

    protected override void OnInitialize() {
      base.OnInitialize();
      // 1024 is only the starting capacity; Create calls InvalidateArrays after each Add so the
      // arrays follow capacity.
      _transforms = new TransformAccessArray(1024);
    }

    protected override void OnLateUpdate() {
      base.OnLateUpdate();
      // Waits for the transform job scheduled in OnUpdate, so transforms are final this frame
      // before _positions is written again.
      if (_scheduled) _handle.Complete();
    }

    protected override void OnUpdate() {
      base.OnUpdate();
      _stopwatch.Reset();
      _updateJunctionsStopwatch.Reset();
      _scanStopwatch.Reset();
      _moveStopwatch.Reset();
      _getPositionStopwatch.Reset();
      _setPositionStopwatch.Reset();
      _scheduleStopwatch.Reset();
      _stopwatch.Start();
      int scans = 0;
      int moves = 0;
      int dirtyCargoesCount = _dirtyCargoes.Count;
      ConveyorCargo master = FirstMaster;
      // Nothing moves while paused or when there is no master; dirty cargo then stays queued.
      if (!LazyManager<TimeManager>.Current.Paused && master != null) {
        ImmutableList<Conveyor> junctions = LazyManager<ConveyorManager>.Current.GetJunctions();
        for (int i = 0; i < junctions.Count; i++) junctions[i].OnUpdate();
        int frame = Time.frameCount;
        // This gives 0.5 units per second. At 60 fps smoothDeltaTime is about 0.0167, so a chain
        // moves at most about 0.0083 units.
        float maxDistance = 0.5f * Time.smoothDeltaTime;
        while (master != null) {
          // Read before Scan and ConvertToSlave so the walk goes on to the original successor
          // whatever they do to master's links.
          ConveyorCargo nextMaster = master.NextMaster;
          var (distance, connection, obstacle) = master.Scan(maxDistance);
          scans++;
          if (distance > 0f) {
            // Every cargo in the chain moves by the master's distance, so the chain moves as one.
            for (ConveyorCargo cargo = master; cargo != null; cargo = cargo.NextSlave) {
              cargo.Move(distance);
              moves++;
              // A cargo reached through more than one chain in a frame is stored only once.
              if (cargo.MoveFrame != frame) {
                cargo.MoveFrame = frame;
                _movedCargoes[_movedCargoesCount++] = cargo;
              }
            }

            // A master that hit an obstacle cargo with no connection left to continue on joins
            // that obstacle's chain as a slave.
            if (obstacle != null && connection == null) master.ConvertToSlave(obstacle);
          }

          master = nextMaster;
        }

        _scheduled = _movedCargoesCount > 0 || _dirtyCargoes.Count > 0;
        if (_scheduled) {
          for (int i = 0; i < _movedCargoesCount; i++) UpdatePosition(_movedCargoes[i]);
          _movedCargoesCount = 0;
          foreach (ConveyorCargo dirtyCargo in _dirtyCargoes)
            if (dirtyCargo.IsAttached)
              UpdatePosition(dirtyCargo);
          _dirtyCargoes.Clear();
          // DeltaTime is the rotation lerp factor. At 60 fps it is about 0.167, so a turning cargo
          // closes about a sixth of its angle per frame; Quaternion.Lerp clamps it, so at 10 fps
          // or less the rotation snaps.
          var job = new UpdateTransformJob {
            Positions = _positions,
            DeltaTime = Time.deltaTime * 10f
          };
          // The job covers every transform slot, pooled ones included, and their targets stay at
          // the last written position.
          _handle = IJobParallelForTransformExtensions.Schedule(job, _transforms);
        }
      }

      _stopwatch.Stop();
      if (DebugSettings.CargoManager) Debug(scans, moves, dirtyCargoesCount);
    }

    private ConveyorCargo Create() {
      _created += 1;
      InvalidateParent();
      var gameObject = new GameObject("ConveyorCargo");
      gameObject.transform.SetParent(_parent, false);
      var meshFilter = gameObject.AddComponent<MeshFilter>();
      var meshRenderer = gameObject.AddComponent<MeshRenderer>();
      meshRenderer.sharedMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;
      meshRenderer.lightProbeUsage = LightProbeUsage.Off;
      meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
      meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
      meshRenderer.receiveShadows = false;
      meshRenderer.allowOcclusionWhenDynamic = false;
      var cargo = gameObject.AddComponent<ConveyorCargo>();
      cargo.MeshFilter = meshFilter;
      cargo.MeshRenderer = meshRenderer;
      // Index is the slot this transform takes in _transforms, and so in _positions.
      cargo.Index = _transforms.length;
      _transforms.Add(cargo.transform);
      // Add can raise the capacity, so the arrays are resized after it.
      InvalidateArrays();
      return cargo;
    }

    private void Debug(int scans, int moves, int dirtyCargoesCount) {
      // The text is rebuilt only when OncePerUnscaledTime allows it, but it is drawn on every
      // call.
      if (TimeHelper.OncePerUnscaledTime()) {
        _stringBuilder.Clear();
        _stringBuilder.AppendLine($"Parent capacity: {ParentCapacity}");
        _stringBuilder.AppendLine($"Created count: {_created}");
        _stringBuilder.AppendLine($"Enqueued count: {_enqueued}");
        _stringBuilder.AppendLine($"Dequeued count: {_dequeued}");
        _stringBuilder.AppendLine($"Scans: {scans}");
        _stringBuilder.AppendLine($"Moves: {moves}");
        _stringBuilder.AppendLine($"Dirty cargoes count: {dirtyCargoesCount}");
        _stringBuilder.AppendLine($"Total ticks: {_stopwatch.ElapsedTicks}");
        _stringBuilder.AppendLine($"Update junctions ticks: {_updateJunctionsStopwatch.ElapsedTicks}");
        _stringBuilder.AppendLine($"Move ticks: {_moveStopwatch.ElapsedTicks}");
        _stringBuilder.AppendLine($"Get position ticks: {_getPositionStopwatch.ElapsedTicks}");
        _stringBuilder.AppendLine($"Set position ticks: {_setPositionStopwatch.ElapsedTicks}");
        _stringBuilder.AppendLine($"Schedule ticks: {_scheduleStopwatch.ElapsedTicks}");
      }

      GUIHelper.Draw(() => { GUILayout.TextArea(_stringBuilder.ToString().Trim()); });
    }

    private void InvalidateArrays() {
      int capacity = _transforms.capacity;
      // A new _positions array copies the earlier targets, while _movedCargoes is replaced without
      // copying.
      if (!_positions.IsCreated || _positions.Length != capacity) {
        var oldPositions = _positions;
        _positions = new NativeArray<Vector3>(capacity, Allocator.Persistent);
        if (oldPositions.IsCreated) {
          for (int i = 0; i < oldPositions.Length; i++) _positions[i] = oldPositions[i];
          oldPositions.Dispose();
        }
      }

      if (_movedCargoes == null || _movedCargoes.Length != capacity) _movedCargoes = new ConveyorCargo[capacity];
    }

    private void InvalidateParent() {
      // The first cargo creates a parent and sets the counter to 100, which drops to 99; the 100th
      // cargo takes it to 0, and the 101st creates a new parent.
      if (_parentCapacity <= 0) {
        _parent = new GameObject("CargoParent").transform;
        _parentCapacity = ParentCapacity;
      }

      _parentCapacity -= 1;
    }

    private void UpdatePosition(ConveyorCargo cargo) {
      Vector3 position = cargo.GetPosition();
      _positions[cargo.Index] = position;
    }

    /// <summary>
    /// Execute's index matches the slot order of _transforms, which is each cargo's Index.
    /// </summary>
    public struct UpdateTransformJob : IJobParallelForTransform {
      public float DeltaTime;

      [ReadOnly] public NativeArray<Vector3> Positions;

      public void Execute(int index, TransformAccess transform) {
        Vector3 current = transform.localPosition;
        Vector3 target = Positions[index];
        if (current != target) {
          transform.localPosition = target;
          Vector3 delta = target - current;
          // The cargo turns toward its direction of travel only when it has moved.
          if (delta != Vector3.zero)
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.LookRotation(delta), DeltaTime);
        }
      }
    }
  }
}
