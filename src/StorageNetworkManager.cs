/*
 * Moves contents between storages over a graph of node connections. Nodes and storages register
 * themselves, and any registration change marks the graph dirty. Invalidate rebuilds it lazily,
 * before queries and at the start of each update, into a list of source storage pairs, each with
 * its candidate targets. Each unpaused update sorts sources and targets by their last move id and
 * lets every source commit at most one transaction, so storages that moved least recently go
 * first. Each move makes both storages busy until a world time taken from the transaction. Read
 * and Write persist the id counters, the disabled connections and the per-storage move ids and
 * busy times.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks.Tasks;

namespace QuateRel
{
  // Handles the transfers between all the Storages
  [SchemaVersion(1)]
  public class StorageNetworkManager : LazyManager<StorageNetworkManager>, IStateSerializable
  {
    /// <summary>
    /// Raised when a node's connections change during a rebuild, and for both ends when a
    /// connection is enabled or disabled.
    /// </summary>
    public event Action<IStorageNetworkNode> NodeChanged;

    public const float DefaultTransferTime = 0.5f;

    readonly Dictionary<int, IStorageNetworkNode> _idToNode = new Dictionary<int, IStorageNetworkNode>();
    readonly Dictionary<int, IStorage> _idToStorage = new Dictionary<int, IStorage>();
    readonly Stopwatch _invalidateStopwatch = new Stopwatch();
    /// <summary>
    /// Keyed by source and target node ids. A missing key means the connection is enabled.
    /// </summary>
    readonly Dictionary<(int, int), bool> _isEnabled = new Dictionary<(int, int), bool>();
    readonly Stopwatch _moveStopwatch = new Stopwatch();
    readonly Stopwatch _nodeChangedStopwatch = new Stopwatch();
    readonly UniqueList<IStorageNetworkNode> _nodes = new UniqueList<IStorageNetworkNode>();
    /// <summary>
    /// Reverse adjacency: each node maps to the nodes that feed it. It is rebuilt together with
    /// _nodeToTargetNodes.
    /// </summary>
    readonly NodeCollection _nodeToSourceNodes = new NodeCollection();
    readonly NodeCollection _nodeToTargetNodes = new NodeCollection();
    /// <summary>
    /// Holds the same pairs and lists as _sourceToTargets, but as a list that Move can sort. The
    /// pooled lists are returned in Invalidate.
    /// </summary>
    readonly List<(NodeStoragePair, PooledList<NodeStoragePair>)> _sources = new List<(NodeStoragePair, PooledList<NodeStoragePair>)>();
    /// <summary>
    /// Stores the move id of each storage's last unload. A missing id reads as 0, so storages that
    /// never moved sort first.
    /// </summary>
    readonly Dictionary<int, int> _sourceStorageIdToMoveId = new Dictionary<int, int>();
    /// <summary>
    /// Stores the world time until which each storage is busy unloading. A missing entry reads as
    /// 0, which leaves the storage free.
    /// </summary>
    readonly Dictionary<int, float> _sourceStorageIdToTime = new Dictionary<int, float>();
    readonly Dictionary<NodeStoragePair, PooledList<NodeStoragePair>> _sourceToTargets = new Dictionary<NodeStoragePair, PooledList<NodeStoragePair>>();
    readonly UniqueList<IStorage> _storages = new UniqueList<IStorage>();
    readonly Dictionary<int, int> _targetStorageIdToMoveId = new Dictionary<int, int>();
    readonly Dictionary<int, float> _targetStorageIdToTime = new Dictionary<int, float>();
    /// <summary>
    /// Removes duplicate connections within one rebuild, since both ends of a link can report it.
    /// </summary>
    readonly HashSet<(IStorageNetworkNode source, IStorageNetworkNode target)> _tempConnections = new HashSet<(IStorageNetworkNode source, IStorageNetworkNode target)>();
    readonly List<IStorageNetworkNode> _tempSourceNodes = new List<IStorageNetworkNode>();
    readonly List<IStorage> _tempSourceStorages = new List<IStorage>();
    readonly List<IStorage> _tempStorages = new List<IStorage>();
    /// <summary>
    /// Holds storages that have already unloaded this tick, so that they are not used as targets in
    /// the same tick.
    /// </summary>
    readonly HashSet<IStorage> _tempStoragesHashSet = new HashSet<IStorage>();
    readonly List<IStorageNetworkNode> _tempTargetNodes = new List<IStorageNetworkNode>();
    readonly List<IStorage> _tempTargetStorages = new List<IStorage>();
    bool _dirty;
    int _moveId;
    int _nodeId;
    int _storageId;
    /// <summary>
    /// Holds the world time of the last unpaused update. IsTransfering compares busy times against
    /// it.
    /// </summary>
    float _time;

    /// <summary>
    /// Dry-runs transactions from every storage on each enabled source node into this target, and
    /// stops at the first one accepted. Busy times are not checked, so a true result does not mean
    /// a transfer happens this tick.
    /// </summary>
    public bool CanLoad(IStorageNetworkNode targetNode, IStorage targetStorage)
    {
      var targetPair = new NodeStoragePair(targetNode, targetStorage);
      var sourceNodes = GetSourceNodes(targetNode);
      for (var i = 0; i < sourceNodes.Count; i++)
      {
        var sourceNode = sourceNodes[i];
        if (!GetIsEnabled(sourceNode, targetNode))
        {
          continue;
        }
        try
        {
          // _tempStorages is a shared buffer, so it is cleared in finally to leave it empty even
          // if a call throws.
          sourceNode.GetStorages(_tempStorages);
          for (var j = 0; j < _tempStorages.Count; j++)
          {
            var sourceStorage = _tempStorages[j];
            var sourcePair = new NodeStoragePair(sourceNode, sourceStorage);
            var transaction = sourceStorage.CreateTransaction(sourcePair, targetPair);
            if (transaction != null && targetStorage.TryAcceptTransaction(sourcePair, targetPair, transaction, true))
            {
              return true;
            }
          }
        }
        finally
        {
          _tempStorages.Clear();
        }
      }
      return false;
    }

    /// <summary>
    /// Mirrors CanLoad: tries this source storage against every storage on each enabled target
    /// node.
    /// </summary>
    public bool CanUnload(IStorageNetworkNode sourceNode, IStorage sourceStorage)
    {
      var sourcePair = new NodeStoragePair(sourceNode, sourceStorage);
      var targetNodes = GetTargetNodes(sourceNode);
      for (var i = 0; i < targetNodes.Count; i++)
      {
        var targetNode = targetNodes[i];
        if (!GetIsEnabled(sourceNode, targetNode))
        {
          continue;
        }
        try
        {
          targetNode.GetStorages(_tempStorages);
          for (var j = 0; j < _tempStorages.Count; j++)
          {
            var targetStorage = _tempStorages[j];
            var targetPair = new NodeStoragePair(targetNode, targetStorage);
            var transaction = sourceStorage.CreateTransaction(sourcePair, targetPair);
            if (transaction != null && targetStorage.TryAcceptTransaction(sourcePair, targetPair, transaction, true))
            {
              return true;
            }
          }
        }
        finally
        {
          _tempStorages.Clear();
        }
      }
      return false;
    }

    /// <summary>
    /// Pre-increments, so the first id is 1. The counter is saved, so ids issued after loading do
    /// not repeat saved ones.
    /// </summary>
    public int GenerateNodeId() => ++_nodeId;

    public int GenerateStorageId() => ++_storageId;

    /// <summary>
    /// Connections are enabled unless they are explicitly stored as false.
    /// </summary>
    public bool GetIsEnabled(IStorageNetworkNode source, IStorageNetworkNode target) => !_isEnabled.TryGetValue((source.NodeId, target.NodeId), out var isEnabled) || isEnabled;

    /// <summary>
    /// Rebuilds the graph first if it is dirty. An unknown node gets an empty list.
    /// </summary>
    public ImmutableList<IStorageNetworkNode> GetSourceNodes(IStorageNetworkNode node)
    {
      Invalidate();
      return _nodeToSourceNodes[node];
    }

    public ImmutableList<IStorageNetworkNode> GetTargetNodes(IStorageNetworkNode node)
    {
      Invalidate();
      return _nodeToTargetNodes[node];
    }

    /// <summary>
    /// A storage counts as transferring while either of its busy-until times is at or after the
    /// last update time.
    /// </summary>
    public bool IsTransfering(IStorage storage)
    {
      return IsTransferingInternal(_sourceStorageIdToTime, storage) || IsTransferingInternal(_targetStorageIdToTime, storage);
    }

    public void MarkDirty()
    {
      _dirty = true;
    }

    /// <summary>
    /// Must read in the same order Write uses. Add throws on keys that are already present, so this
    /// expects a fresh manager.
    /// </summary>
    public void Read(StateBinaryReader reader)
    {
      _nodeId = reader.ReadInt();
      _storageId = reader.ReadInt();

      if (SchemaVersion<StorageNetworkManager>.AtLeast(1))
      {
        _moveId = reader.ReadInt();
      }

      var count = reader.ReadInt();
      for (var i = 0; i < count; i++)
      {
        // Only disabled connections are saved, so each pair read back is stored as false.
        _isEnabled.Add((reader.ReadInt(), reader.ReadInt()), false);
      }

      if (SchemaVersion<StorageNetworkManager>.AtLeast(1))
      {
        var moveCount = reader.ReadInt();
        for (var i = 0; i < moveCount; i++)
        {
          // Each record holds the storage id, its source and target move ids, then its source and
          // target busy-until times.
          var storageId = reader.ReadInt();
          _sourceStorageIdToMoveId.Add(storageId, reader.ReadInt());
          _targetStorageIdToMoveId.Add(storageId, reader.ReadInt());
          _sourceStorageIdToTime.Add(storageId, reader.ReadFloat());
          _targetStorageIdToTime.Add(storageId, reader.ReadFloat());
        }
      }
      else
      {
        // Older data holds two lists of id triples that are skipped to keep the stream aligned.
        count = reader.ReadInt();
        for (var i = 0; i < count; i++)
        {
          reader.ReadInt(); // source storage id
          reader.ReadInt(); // target storage id
          reader.ReadInt(); // item id
        }

        count = reader.ReadInt();
        for (var i = 0; i < count; i++)
        {
          reader.ReadInt(); // source storage id
          reader.ReadInt(); // target storage id
          reader.ReadInt(); // item id
        }
      }
    }

    public void RegisterNode(IStorageNetworkNode node)
    {
      if (DebugSettings.StorageNetwork)
      {
        UnityEngine.Debug.Log($"Register node {node.NodeId}");
      }
      // Registering the same node twice throws.
      if (!_nodes.Add(node))
      {
        throw new InvalidOperationException();
      }
      _idToNode.Add(node.NodeId, node);
      // The graph is rebuilt lazily at the next Invalidate.
      MarkDirty();
    }

    /// <summary>
    /// Does not mark the graph dirty. Storages join transfers when a rebuild next asks their node
    /// for its storages.
    /// </summary>
    public void RegisterStorage(IStorage storage)
    {
      if (DebugSettings.StorageNetwork)
      {
        UnityEngine.Debug.Log($"Register storage {storage.StorageId}");
      }
      if (!_storages.Add(storage))
      {
        throw new InvalidOperationException();
      }
      _idToStorage.Add(storage.StorageId, storage);
    }

    public void SetIsEnabled(IStorageNetworkNode source, IStorageNetworkNode target, bool isEnabled)
    {
      // Returns early when nothing changes, so no events are raised and no rebuild is triggered.
      if (GetIsEnabled(source, target) == isEnabled)
      {
        return;
      }
      _isEnabled[(source.NodeId, target.NodeId)] = isEnabled;
      OnNodeChanged(source);
      OnNodeChanged(target);
      MarkDirty();
    }

    public void UnregisterNode(IStorageNetworkNode node)
    {
      if (DebugSettings.StorageNetwork)
      {
        UnityEngine.Debug.Log($"Unregister node {node.NodeId}");
      }
      // Unregistering a node that is not registered throws.
      if (!_nodes.QuickRemove(node))
      {
        throw new InvalidOperationException();
      }
      _idToNode.Remove(node.NodeId);
      MarkDirty();
    }

    public void UnregisterStorage(IStorage storage)
    {
      if (DebugSettings.StorageNetwork)
      {
        UnityEngine.Debug.Log($"Unregister storage {storage.StorageId}");
      }
      if (!_storages.QuickRemove(storage))
      {
        throw new InvalidOperationException();
      }
      _idToStorage.Remove(storage.StorageId);
    }

    public void Write(StateBinaryWriter writer)
    {
      writer.WriteInt(_nodeId);
      writer.WriteInt(_storageId);
      writer.WriteInt(_moveId);

      // Keeps only disabled pairs whose two nodes are both still registered, so pairs for removed
      // nodes are dropped.
      var values = _isEnabled.Where(x => !x.Value && _idToNode.ContainsKey(x.Key.Item1) && _idToNode.ContainsKey(x.Key.Item2)).ToList();
      writer.WriteInt(values.Count);
      foreach (var x in values)
      {
        writer.WriteInt(x.Key.Item1);
        writer.WriteInt(x.Key.Item2);
      }
      // Writes one record for every registered storage. Storages with no entry are written as 0.
      writer.WriteInt(_storages.Count);
      for (var i = 0; i < _storages.Count; i++)
      {
        var storage = _storages[i];
        var id = storage.StorageId;
        writer.WriteInt(id);
        writer.WriteInt(_sourceStorageIdToMoveId.GetValueOrDefault(id));
        writer.WriteInt(_targetStorageIdToMoveId.GetValueOrDefault(id));
        writer.WriteFloat(_sourceStorageIdToTime.GetValueOrDefault(id));
        writer.WriteFloat(_targetStorageIdToTime.GetValueOrDefault(id));
      }
    }

    protected override void OnUpdate()
    {
      // Runs even while paused so that the graph and NodeChanged stay current.
      Invalidate();

      if (TimeManager.Current.Paused)
      {
        return;
      }

      Move();

      // Recorded after Move, so IsTransfering measures busy times against this update.
      _time = TimeManager.Current.WorldTime;
    }

    /// <summary>
    /// Orders pairs by the move id of their storage. A missing id counts as 0.
    /// </summary>
    int Compare(Dictionary<int, int> dictionary, NodeStoragePair p1, NodeStoragePair p2)
    {
      dictionary.TryGetValue(p1.Storage.StorageId, out var moveId1);
      dictionary.TryGetValue(p2.Storage.StorageId, out var moveId2);
      return moveId1.CompareTo(moveId2);
    }

    void Connect(IStorageNetworkNode sourceNode, IStorageNetworkNode targetNode)
    {
      if (!_tempConnections.Add((sourceNode, targetNode)))
      {
        return;
      }
      // The graph records every connection, even disabled ones. Only enabled connections get
      // storage pairs for transfers.
      _nodeToTargetNodes.Add(sourceNode, targetNode);
      _nodeToSourceNodes.Add(targetNode, sourceNode);
      if (!GetIsEnabled(sourceNode, targetNode))
      {
        return;
      }
      try
      {
        sourceNode.GetStorages(_tempSourceStorages);
        targetNode.GetStorages(_tempTargetStorages);
        // Every source storage is paired with every target storage. For example, 2 source storages
        // and 3 target storages give 6 pairs.
        for (var i = 0; i < _tempSourceStorages.Count; i++)
        {
          var sourceStorage = _tempSourceStorages[i];
          for (var j = 0; j < _tempTargetStorages.Count; j++)
          {
            var targetStorage = _tempTargetStorages[j];
            var sourcePair = new NodeStoragePair(sourceNode, sourceStorage);
            var targetPair = new NodeStoragePair(targetNode, targetStorage);
            if (!_sourceToTargets.TryGetValue(sourcePair, out var targets))
            {
              _sourceToTargets[sourcePair] = targets = PooledList<NodeStoragePair>.Take();
              _sources.Add((sourcePair, targets));
            }
            targets.Add(targetPair);
          }
        }
      }
      finally
      {
        _tempSourceStorages.Clear();
        _tempTargetStorages.Clear();
      }
    }

    void Debug(NodeStoragePair source, NodeStoragePair target, Color color)
    {
      if (!DebugSettings.StorageNetwork)
      {
        return;
      }
      var sourcePosition = source.Storage.transform.position;
      var targetPosition = target.Storage.transform.position;
      var up = Vector3.up;
      var position = targetPosition - sourcePosition;
      position = Vector3.Cross(up, position.normalized);
      var positionOffset = position.normalized * 0.05f;
    }

    float GetTime(Dictionary<int, float> storageIdToTime, IStorage storage)
    {
      storageIdToTime.TryGetValue(storage.StorageId, out var time);
      return time;
    }

    void Invalidate()
    {
      if (!_dirty)
      {
        return;
      }
      _dirty = false;
      _invalidateStopwatch.Restart();
      // Returns the pooled target lists before the collections that refer to them are cleared.
      foreach (var item in _sources)
      {
        item.Item2.Dispose();
      }
      _sources.Clear();
      _sourceToTargets.Clear();
      _nodeToSourceNodes.Clear();
      _nodeToTargetNodes.Clear();
      try
      {
        for (var i = 0; i < _nodes.Count; i++)
        {
          try
          {
            var node = _nodes[i];
            // Each node reports both its targets and its sources. _tempConnections merges the
            // reports from both ends.
            node.GetConnectedNodes(_tempTargetNodes, _tempSourceNodes);
            for (var j = 0; j < _tempTargetNodes.Count; j++)
            {
              var targetNode = _tempTargetNodes[j];
              Connect(node, targetNode);
            }
            for (var j = 0; j < _tempSourceNodes.Count; j++)
            {
              var sourceNode = _tempSourceNodes[j];
              Connect(sourceNode, node);
            }
          }
          finally
          {
            _tempTargetNodes.Clear();
            _tempSourceNodes.Clear();
          }
        }
      }
      finally
      {
        _tempConnections.Clear();
      }
      _invalidateStopwatch.Stop();
      _nodeChangedStopwatch.Restart();
      // The new hash for each node is compared with the hash from the previous rebuild. On the
      // first rebuild there is no earlier hash, so every node raises NodeChanged.
      for (var i = 0; i < _nodes.Count; i++)
      {
        var node = _nodes[i];
        var sourceChanged = _nodeToTargetNodes.IsHashcodeChanged(node);
        var targetChanged = _nodeToSourceNodes.IsHashcodeChanged(node);
        if (sourceChanged || targetChanged)
        {
          OnNodeChanged(node);
        }
      }
      // Swaps the maps so that this rebuild's hashes become the baseline for the next one.
      _nodeToTargetNodes.ResetHashcodes();
      _nodeToSourceNodes.ResetHashcodes();
      _nodeChangedStopwatch.Stop();
      if (DebugSettings.StorageNetwork)
      {
        UnityEngine.Debug.Log($"Invalidate {_invalidateStopwatch.ElapsedTicks} Node changed {_nodeChangedStopwatch.ElapsedTicks}");
      }
    }

    bool IsTransferingInternal(Dictionary<int, float> storageIdToTime, IStorage storage)
    {
      return storageIdToTime.TryGetValue(storage.StorageId, out var time) && time >= _time;
    }

    void Move()
    {
      _moveStopwatch.Restart();
      // Sorting by ascending move id lets the storages that unloaded longest ago try first.
      _sources.Sort((x, y) => Compare(_sourceStorageIdToMoveId, x.Item1, y.Item1));
      try
      {
        for (var i = 0; i < _sources.Count; i++)
        {
          var (sourcePair, targetPairs) = _sources[i];
          // Targets are sorted the same way, so a source spreads its deliveries over its targets
          // in turn.
          targetPairs.Sort((x, y) => Compare(_targetStorageIdToMoveId, x, y));
          for (var j = 0; j < targetPairs.Count; j++)
          {
            var targetPair = targetPairs[j];
            if (!_tempStoragesHashSet.Contains(targetPair.Storage) && Move(sourcePair, targetPair))
            {
              // Wraps from int.MaxValue back to 0 instead of overflowing.
              _moveId = _moveId == int.MaxValue ? 0 : _moveId + 1;
              _sourceStorageIdToMoveId[sourcePair.Storage.StorageId] = _moveId;
              _targetStorageIdToMoveId[targetPair.Storage.StorageId] = _moveId;
              _tempStoragesHashSet.Add(sourcePair.Storage);
              Debug(sourcePair, targetPair, Color.red);
              // Each source commits at most one transaction per tick.
              break;
            }
          }
        }
      }
      finally
      {
        _tempStoragesHashSet.Clear();
      }
      _moveStopwatch.Stop();
    }

    bool Move(NodeStoragePair source, NodeStoragePair target)
    {
      var time = TimeManager.Current.WorldTime;
      var sourceStorage = source.Storage;
      var targetStorage = target.Storage;
      // Both storages must be idle: the current world time must have reached both of their
      // busy-until times.
      if (time < GetTime(_sourceStorageIdToTime, sourceStorage) || time < GetTime(_targetStorageIdToTime, targetStorage))
      {
        return false;
      }
      var transaction = sourceStorage.CreateTransaction(source, target);
      // The final false argument makes this a real acceptance, unlike the dry runs in CanLoad and
      // CanUnload.
      if (transaction == null || !targetStorage.TryAcceptTransaction(source, target, transaction, false))
      {
        return false;
      }
      sourceStorage.CommitTransaction(source, target, transaction);
      // For example, at time 10 with an unloading time of 0.5 and a loading time of 1, the source
      // is busy until 10.5 and the target until 11.
      SetTime(_sourceStorageIdToTime, sourceStorage, time + transaction.UnloadingTime);
      SetTime(_targetStorageIdToTime, targetStorage, time + transaction.LoadingTime);
      return true;
    }

    void OnNodeChanged(IStorageNetworkNode node)
    {
      NodeChanged?.Invoke(node);
    }

    void SetTime(Dictionary<int, float> storageIdToTime, IStorage storage, float time)
    {
      storageIdToTime[storage.StorageId] = time;
    }

    /// <summary>
    /// Maps each node to a unique, pooled list of neighbours. It also keeps one hash per node from
    /// the previous rebuild, so that changes in neighbours can be detected.
    /// </summary>
    class NodeCollection
    {
      readonly Dictionary<IStorageNetworkNode, PooledUniqueList<IStorageNetworkNode>> _dictionary = new Dictionary<IStorageNetworkNode, PooledUniqueList<IStorageNetworkNode>>();
      readonly UniqueList<IStorageNetworkNode> _empty = new UniqueList<IStorageNetworkNode>();
      readonly List<PooledUniqueList<IStorageNetworkNode>> _lists = new List<PooledUniqueList<IStorageNetworkNode>>();
      Dictionary<IStorageNetworkNode, int> _nodeToHashcode = new Dictionary<IStorageNetworkNode, int>();
      Dictionary<IStorageNetworkNode, int> _nodeToHashcode2 = new Dictionary<IStorageNetworkNode, int>();

      public ImmutableList<IStorageNetworkNode> this[IStorageNetworkNode parent]
      {
        get
        {
          // Unknown parents get a shared empty list.
          return _dictionary.TryGetValue(parent, out var children) ? children.ToImmutableList() : _empty.ToImmutableList();
        }
      }

      public void Add(IStorageNetworkNode parent, IStorageNetworkNode child)
      {
        if (!_dictionary.TryGetValue(parent, out var children))
        {
          // The list is also recorded in _lists so that Clear can return it to the pool.
          _lists.Add((_dictionary[parent] = children = PooledUniqueList<IStorageNetworkNode>.Take()));
        }
        children.Add(child);
      }

      public void Clear()
      {
        _dictionary.Clear();
        foreach (var list in _lists)
        {
          list.Dispose();
        }
        _lists.Clear();
      }

      public bool IsHashcodeChanged(IStorageNetworkNode node)
      {
        // Stores the current hash in the map that ResetHashcodes will turn into the baseline.
        var hashcode = _nodeToHashcode[node] = GetHashcode(node);
        return !_nodeToHashcode2.TryGetValue(node, out var hashcode2) || hashcode != hashcode2;
      }

      public void ResetHashcodes()
      {
        Helper.Swap(ref _nodeToHashcode, ref _nodeToHashcode2);
        _nodeToHashcode.Clear();
      }

      /// <summary>
      /// Combines the children's hash codes in list order from a fixed seed, so a change in order
      /// also counts as a change. A node with no children gets the seed itself.
      /// </summary>
      int GetHashcode(IStorageNetworkNode node)
      {
        var num = 831869499;
        var children = this[node];
        for (var i = 0; i < children.Count; i++)
        {
          num = num * -1521134295 + children[i].GetHashCode();
        }
        return num;
      }
    }
  }
}
