/*
 * Joins a conveyor track to the storage network as a node whose only storage is itself. Its
 * direction depends on whether the spawn connection is a track start. An output connector accepts
 * item transactions and puts the items onto the conveyor, and an input connector offers the cargo
 * it finds there. For input, CreateTransaction stores the offered cargo and CommitTransaction
 * despawns it, so each commit must follow its own create. An optional item filter limits both
 * directions, and a FilterIndicator is shown while a filter is set.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Conveyors {
  public class ConveyorConnector : ConveyorOperator, IStorageNetworkNode, IStorage, IFilterIndicatorTarget {
    public const string InputLiveryName = "input";
    public const string OutputLiveryName = "default";
    private ConveyorCargo _cargo;
    private Item _filter;
    private FilterIndicator _indicator;

    /// <summary>
    /// Direction seen by the last built OnUpdate; it is null until then, so the first such update
    /// always sets the livery and marks the network dirty.
    /// </summary>
    private bool? _isOutput;

    Building IStorageNetworkNode.Building => this;

    public Item Filter {
      get => _filter;
      set {
        // The indicator changes only when the filter actually changes.
        if (_filter != value) {
          _filter = value;
          InvalidateIndicator();
        }
      }
    }

    public bool IsOutput => SpawnConnection.IsStart;

    bool IFilterIndicatorTarget.IsPointerOver =>
      GameUI.Current.BuildingUnderCursor == this;

    public StorageNetworkLayer Layer {
      get {
        // Once built the connector sits on one layer; before that it reports both.
        if (IsBuilt)
          return IsOutput
            ? StorageNetworkLayer.ConveyorOutput
            : StorageNetworkLayer.ConveyorInput;

        return StorageNetworkLayer.ConveyorInput | StorageNetworkLayer.ConveyorOutput;
      }
    }

    public int NodeId { get; private set; }

    Vector3 IFilterIndicatorTarget.Position => Center;

    public TrackConnection SpawnConnection => SpawnConnections[0];

    public StorageNetworkBuilding StorageBuilding { get; set; }

    public int StorageId { get; private set; }

    VisibilitySettingValue IFilterIndicatorTarget.Visibility =>
      LazyManager<VisibilitySettings>.Current.DeviceIndicators;

    public void CommitTransaction(NodeStoragePair source, NodeStoragePair target,
      IStorageTransaction transaction) {
      // Despawns the cargo stored by CreateTransaction; if none was stored, Despawn throws
      // ArgumentNullException.
      Manager<ConveyorCargoManager>.Current.Despawn(_cargo);
    }

    public IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target) {
      // Only input connectors offer cargo, and only cargo whose item the filter allows.
      if (!IsOutput) {
        var cargo = ConveyorCargoHelper.GetCargo(SpawnConnections[0]);
        if (cargo != null && CheckItem(cargo.Item)) {
          _cargo = cargo;
          return ItemTransaction.Take(cargo.Item);
        }
      }

      return null;
    }

    /// <summary>
    /// This method and GetAvailableItems leave their lists as passed.
    /// </summary>
    public void GetAcceptedItems(List<Item> result) {
    }

    public void GetAvailableItems(List<CargoGroup> result) {
    }

    public void GetConnectedNodes(List<IStorageNetworkNode> targetNodes,
      List<IStorageNetworkNode> sourceNodes) {
      // An output draws from the storage building, so that building is a source; an input feeds
      // it, so it is a target.
      if (IsOutput)
        sourceNodes.Add(StorageBuilding);
      else
        targetNodes.Add(StorageBuilding);
    }

    public void GetStorages(List<IStorage> result) {
      result.Add(this);
    }

    public void OnUpdate() {
      if (!IsBuilt) return;
      bool isOutput = IsOutput;
      if (_isOutput != isOutput) {
        string liveryName = isOutput ? OutputLiveryName : InputLiveryName;
        if (LiveryName != liveryName) LiveryName = liveryName;
        LazyManager<StorageNetworkManager>.Current.MarkDirty();
        _isOutput = isOutput;
      }
    }

    public bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target,
      IStorageTransaction transaction, bool preview) {
      // Checks run in order: an item transaction, a filter match, an output direction; only then
      // is OutputItem asked, with preview passed through.
      return transaction is ItemTransaction itemTransaction && CheckItem(itemTransaction.Item) &&
             IsOutput &&
             ConveyorCargoHelper.OutputItem(SpawnConnection, itemTransaction.Item, preview);
    }

    protected internal override void OnBuiltOrRestored() {
      base.OnBuiltOrRestored();
      LazyManager<StorageNetworkManager>.Current.RegisterNode(this);
      LazyManager<StorageNetworkManager>.Current.RegisterStorage(this);
      InvalidateIndicator();
    }

    /// <summary>
    /// The field order must match Write. The filter is set without InvalidateIndicator, and
    /// OnBuiltOrRestored creates the indicator later.
    /// </summary>
    protected internal override void Read(StateBinaryReader reader) {
      base.Read(reader);
      NodeId = reader.ReadInt();
      StorageId = reader.ReadInt();
      _filter = reader.ReadAsset<Item>();
    }

    protected internal override void Write(StateBinaryWriter writer) {
      base.Write(writer);
      writer.WriteInt(NodeId);
      writer.WriteInt(StorageId);
      writer.WriteAsset(_filter?.AssetId ?? 0);
    }

    protected override void OnBuilt() {
      base.OnBuilt();
      // New ids are made only on build; Read supplies them when state is loaded.
      NodeId = LazyManager<StorageNetworkManager>.Current.GenerateNodeId();
      StorageId = LazyManager<StorageNetworkManager>.Current.GenerateStorageId();
    }

    protected override void OnRemoved() {
      base.OnRemoved();
      // Registration happens only once built, so unregistering is skipped otherwise.
      if (IsBuilt) {
        LazyManager<StorageNetworkManager>.Current.UnregisterNode(this);
        LazyManager<StorageNetworkManager>.Current.UnregisterStorage(this);
        if (_indicator != null) _indicator.Remove();
      }
    }

    private bool CheckItem(Item item) {
      // A null filter accepts every item.
      return Filter == null || Filter == item;
    }

    private void InvalidateIndicator() {
      // A set filter refreshes the existing indicator or creates one; a cleared filter removes it.
      if (_filter != null) {
        if (_indicator != null)
          _indicator.MarkContentDirty();
        else
          _indicator = FilterIndicator.For(this);
      } else {
        if (_indicator != null) _indicator.Remove();
        _indicator = null;
      }
    }
  }
}
