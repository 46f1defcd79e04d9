/*
 * Base for buildings that take part in the storage network. Each one is a network node and a
 * storage, may hold one Storage, owns a set of conveyor connectors, and keeps a cached list of
 * nearby sibling buildings. MarkSiblingsDirty clears a flag, and the next GetSiblings asks the
 * StorageBuildingManager for candidates. It keeps those within either building's Range, sorts them
 * and raises SiblingsChanged. Network links follow the siblings, filtered by layer in each
 * direction. Saving writes connector ids, which OnRestored resolves back to connectors. Building,
 * restoring and removal register and unregister the building with the storage managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.Serialization;
using QuateRel.Storages;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.UI;

namespace QuateRel.Buildings
{
    [SchemaVersion(1)]
    public abstract class StorageNetworkBuilding : Building, IStorageNetworkNode, IStorage, IRefitableStorageProvider, IRefitableStorageIndicatorTarget, IStorageNetworkVisualizationNode, IPrimaryIndicatorProvider
    {
        #region Fields

        /// <summary>
        /// Connectors added through RegisterConnector. An entry is dropped when that connector is
        /// removed on its own, and all connectors are removed along with this building.
        /// </summary>
        private readonly List<ConveyorConnector> _connectors = new List<ConveyorConnector>();
        private readonly List<StorageBuildingSibling> _siblings = new List<StorageBuildingSibling>();

        /// <summary>
        /// Connector ids from a save, held only between Read and OnRestored, which resolves them
        /// and sets the field back to null.
        /// </summary>
        private int[] _connectorIds;
        private StorageIndicator _indicator;
        private bool _refitable;
        /// <summary>
        /// True means _siblings is current and InvalidateSiblings returns at once.
        /// MarkSiblingsDirty sets it to false to force a rebuild.
        /// </summary>
        private bool _siblingsInvalidated;
        private Storage _storage;

        #endregion

        #region Events

        public event PropertyChangedEventHandler<object, bool> RefitableChanged;
        public event Action<StorageNetworkBuilding> SiblingsChanged;
        public event PropertyChangedEventHandler<object, Storage> StorageChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Built with 30. GetRunningCostsToApply adds to it, and Read and Write persist it.
        /// </summary>
        public TimeSpanCounterDouble RunningCostsCounter { get; } = new TimeSpanCounterDouble(30);

        bool IStorageNetworkVisualizationNode.AllowConfigureConnection => GetStorageNetworkVisualizationAllowConfigureConnection();

        Building IStorageNetworkNode.Building => this;

        bool IRefitableStorageIndicatorTarget.IsHidden => false;

        bool IRefitableStorageIndicatorTarget.IsPointerOver => GameUI.Current.BuildingUnderCursor == this;

        public virtual StorageNetworkLayer Layer => StorageNetworkLayer.None;

        public int NodeId { get; private set; }

        Vector3 IRefitableStorageIndicatorTarget.Position => Center;

        public virtual WorldIndicator PrimaryIndicator => _indicator;

        /// <summary>
        /// Default sibling radius of 10. Store overrides it with 0, so a store can become a sibling
        /// only through the other building's range.
        /// </summary>
        public virtual int Range => 10;

        public bool Refitable
        {
            get => _refitable;
            set
            {
                // Only a real change raises RefitableChanged, passing the old value and then the
                // new one. Read assigns through this setter, so loading a save can raise it.
                if (_refitable != value)
                {
                    var prevValue = _refitable;
                    _refitable = value;
                    RefitableChanged?.Invoke(this, prevValue, _refitable);
                }
            }
        }

        Vector2 IStorageNetworkVisualizationNode.ScreenOffset => GetStorageNetworkVisualizationScreenOffset();

        bool IRefitableStorageIndicatorTarget.ShouldShowLockedIcon => ShouldShowLockedIcon;

        public ImmutableList<StorageBuildingSibling> Siblings => GetSiblings();

        public Storage Storage
        {
            get => _storage;
            set
            {
                // Assigning the same reference does nothing. Otherwise the old storage is detached
                // before the new one is attached to this building's transform, and then
                // StorageChanged reports the old and new values.
                if (!ReferenceEquals(_storage, value))
                {
                    var prevValue = _storage;
                    if (_storage != null)
                    {
                        _storage.Detach();
                    }

                    _storage = value;
                    if (_storage != null)
                    {
                        _storage.Attach(this, transform);
                    }

                    StorageChanged?.Invoke(this, prevValue, _storage);
                }
            }
        }

        public int StorageId { get; private set; }

        VisibilitySettingValue IRefitableStorageIndicatorTarget.Visibility => LazyManager<VisibilitySettings>.Current.StorageIndicators;

        Vector3 IStorageNetworkVisualizationNode.WorldPosition => GetStorageNetworkVisualizationWorldPosition();

        protected virtual bool ShouldShowLockedIcon => true;

        #endregion

        #region Methods

        public virtual void CommitTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction)
        {
        }

        public virtual IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target) => null;

        public virtual void GetAcceptedItems(List<Item> result)
        {
            // Accepts only the current storage's item, and nothing when no storage is set.
            if (Storage != null)
            {
                result.Add(Storage.Item);
            }
        }

        public virtual void GetAvailableItems(List<CargoGroup> result)
        {
            // A null Storage makes the comparison false, so a missing or empty storage adds no
            // cargo group.
            if (Storage?.Count > 0)
            {
                result.Add(new CargoGroup(Storage.Item, null, Storage.Count, 0f));
            }
        }

        public virtual void GetConnectedNodes(List<IStorageNetworkNode> targetNodes,
            List<IStorageNetworkNode> sourceNodes)
        {
            // Reading siblings may rebuild the cache and raise SiblingsChanged.
            var siblings = GetSiblings();
            for (var index = 0; index < siblings.Count; ++index)
            {
                var sibling = siblings[index];
                var building = sibling.Building;
                // Links are directional. A sibling is a target when this layer connects to its
                // layer, and a source when its layer connects to this one. It can be both or
                // neither.
                if (LazyManager<StorageNetworkLayerManager>.Current.IsConnected(Layer, building.Layer))
                {
                    targetNodes.Add(building);
                }

                if (LazyManager<StorageNetworkLayerManager>.Current.IsConnected(building.Layer, Layer))
                {
                    sourceNodes.Add(building);
                }
            }
        }

        public ImmutableList<ConveyorConnector> GetConnectors() => _connectors.ToImmutableList();

        public virtual void GetStorages(List<IStorage> result)
        {
        }

        /// <summary>
        /// Asked by asset id, so every building of the same asset gets the same answer.
        /// </summary>
        public virtual bool HasStorages() => LazyManager<StorageManager>.Current.HasStorages(AssetId);

        /// <summary>
        /// Does no work itself; the next GetSiblings or InvalidateSiblings queries the
        /// StorageBuildingManager again.
        /// </summary>
        public virtual void MarkSiblingsDirty()
        {
            _siblingsInvalidated = false;
        }

        public override void OnDrawGizmos()
        {
            base.OnDrawGizmos();

            if (DebugSettings.StorageBuildingSiblings)
            {
                // Colour comes from the building Id. An arrow is drawn from this building to each
                // sibling whose building is still set.
                Gizmos.color = ColorHelper.FromObject(Id);
                foreach (var sibling in _siblings)
                {
                    // Unity objects that were destroyed also compare equal to null and are
                    // skipped.
                    if (sibling.Building != null)
                    {
                        GizmosUtils.DrawArrow(transform.position, sibling.Building.transform.position);
                    }
                }
            }
        }

        /// <summary>
        /// Links both ways: the connector points back at this building, and its Removing event
        /// drops it from _connectors.
        /// </summary>
        public void RegisterConnector(ConveyorConnector connector)
        {
            _connectors.Add(connector);
            connector.StorageBuilding = this;
            connector.Removing += OnConveyorConnectorRemoving;
        }

        public virtual bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target,
            IStorageTransaction transaction, bool preview) => false;

        protected internal virtual void ForceIndicator()
        {
            if (PrimaryIndicator != null)
            {
                LazyManager<ForceIndicatorVisibilityManager>.Current.Force(PrimaryIndicator);
            }
        }

        protected internal override double GetRunningCostsToApply(float seconds)
        {
            var runningCostsToApply = base.GetRunningCostsToApply(seconds);
            // Records the cost scaled by 1/10800 but returns the unscaled amount. For example, a
            // cost of 21600 adds 2 to the counter, and 21600 is still returned.
            RunningCostsCounter.Add(runningCostsToApply * (1f / 10800f));
            return runningCostsToApply;
        }

        protected internal override void OnBuiltOrRestored()
        {
            base.OnBuiltOrRestored();

            // Runs for both new and loaded buildings. The indicator is created only when the asset
            // has storages.
            LazyManager<StorageBuildingManager>.Current.Register(this);
            LazyManager<StorageNetworkManager>.Current.RegisterNode(this);
            LazyManager<StorageNetworkManager>.Current.RegisterStorage(this);
            if (HasStorages())
            {
                _indicator = StorageIndicator.For(this);
            }
        }

        protected internal override void OnRestored()
        {
            base.OnRestored();

            // Each saved id must resolve to a ConveyorConnector, or the cast throws.
            // Re-registering restores the Removing subscription, which is not part of the save.
            foreach (var connector in _connectorIds.Select(x =>
                (ConveyorConnector)LazyManager<BuildingManager>.Current.FindById(x)))
            {
                RegisterConnector(connector);
            }

            _connectorIds = null;
        }

        /// <summary>
        /// Field order must match Write exactly: node id, storage id, refitable flag, storage,
        /// connector ids, then the running cost counter.
        /// </summary>
        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            NodeId = reader.ReadInt();
            StorageId = reader.ReadInt();
            Refitable = reader.ReadBool();
            // Goes through the Storage setter, so the loaded storage is attached and
            // StorageChanged is raised.
            Storage = reader.ReadStorage(AssetId);
            _connectorIds = reader.ReadIntArray();
            // Saves older than schema version 1 hold a month-period counter instead. It is read
            // into a discarded object to keep the reader aligned, and RunningCostsCounter keeps
            // its fresh state.
            if (SchemaVersion<StorageNetworkBuilding>.AtLeast(1))
            {
                RunningCostsCounter.Read(reader);
            }
            else
            {
                new PeriodCounterDouble(Period.Month).Read(reader);
            }
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteInt(NodeId);
            writer.WriteInt(StorageId);
            writer.WriteBool(Refitable);
            writer.WriteStorage(Storage);
            // Only ids are saved, and OnRestored turns them back into connector references.
            writer.WriteIntArray(_connectors.Select(x => x.Id).ToArray());
            RunningCostsCounter.Write(writer);
        }

        protected ImmutableList<StorageBuildingSibling> GetSiblings()
        {
            // InvalidateSiblings returns at once while the cache is current, so repeated calls are
            // cheap.
            InvalidateSiblings();
            return _siblings.ToImmutableList();
        }

        protected virtual bool GetStorageNetworkVisualizationAllowConfigureConnection() => true;

        protected virtual Vector2 GetStorageNetworkVisualizationScreenOffset() => new Vector2();

        protected virtual Vector3 GetStorageNetworkVisualizationWorldPosition()
        {
            // Center is used when an indicator exists, and HintPosition otherwise.
            return _indicator != null ? ((IRefitableStorageIndicatorTarget)this).Position : HintPosition;
        }

        protected void InvalidateSiblings()
        {
            if (_siblingsInvalidated)
            {
                return;
            }

            // The list is cleared before the query. If FindSiblings throws, the list stays empty
            // and the flag stays false, so the next call retries.
            _siblings.Clear();
            try
            {
                LazyManager<StorageBuildingManager>.Current.FindSiblings(this);
                // FindSiblingsResult belongs to the manager, and the finally block empties it even
                // when the query fails.
                foreach (StorageBuildingSibling item in LazyManager<StorageBuildingManager>.Current.FindSiblingsResult)
                {
                    // A candidate is kept if it lies within either range. Example: with this Range
                    // 10 and a store at distance 7, the store is kept, because 7 <= 10. Two stores
                    // at distance 7 both have Range 0, so neither keeps the other.
                    if ((double)item.Distance <= (double)Range || (double)item.Distance <= (double)item.Building.Range)
                    {
                        _siblings.Add(item);
                    }
                }

                // GetConnectedNodes visits siblings in the order this comparer gives.
                _siblings.Sort(StorageBuildingSiblingDistanceComparer.Default);
            }
            finally
            {
                LazyManager<StorageBuildingManager>.Current.FindSiblingsResult.Clear();
            }

            _siblingsInvalidated = true;
            // Raised after the flag is set, so a handler that calls GetSiblings gets the cached
            // list instead of starting another rebuild.
            SiblingsChanged?.Invoke(this);
        }

        protected override void OnBuilt()
        {
            base.OnBuilt();

            // Rebuilds this building's siblings, then marks each sibling dirty so its next query
            // starts fresh.
            MarkSiblingsDirty();
            var siblings = GetSiblings();
            for (var i = 0; i < siblings.Count; i++)
            {
                siblings[i].Building.MarkSiblingsDirty();
            }

            // New ids are generated here, while Read restores the saved ones.
            NodeId = LazyManager<StorageNetworkManager>.Current.GenerateNodeId();
            StorageId = LazyManager<StorageNetworkManager>.Current.GenerateStorageId();
        }

        protected override void OnRemoved()
        {
            base.OnRemoved();

            // The unregister and cleanup steps run only for a building that is built.
            if (IsBuilt)
            {
                LazyManager<StorageNetworkManager>.Current.UnregisterNode(this);
                LazyManager<StorageNetworkManager>.Current.UnregisterStorage(this);
                LazyManager<StorageBuildingManager>.Current.Unregister(this);
                // Siblings are read after unregistering and each one is marked dirty, so they
                // rebuild their lists on their next query.
                var siblings = GetSiblings();
                for (var i = 0; i < siblings.Count; i++)
                {
                    siblings[i].Building.MarkSiblingsDirty();
                }

                _indicator?.Remove();
                // Connectors belong to this building and are destroyed with it.
                RemoveConnectors();
            }
        }

        protected override void SetTintInternal(Color? color, bool ignoreWhiteMode)
        {
            base.SetTintInternal(color, ignoreWhiteMode);

            // The tint is passed on to every connector so they match the building.
            foreach (var conveyorConnector in _connectors)
            {
                conveyorConnector.SetTint(color);
            }
        }

        protected virtual void Update()
        {
            if (_connectors.Count > 0)
            {
                // Connectors get their per-frame update only through this building's Unity Update.
                for (var index = 0; index < _connectors.Count; index++)
                {
                    _connectors[index].OnUpdate();
                }
            }
        }

        private void OnConveyorConnectorRemoving(Building building)
        {
            var connector = (ConveyorConnector)building;
            // Unsubscribes and forgets a connector that is removed on its own.
            connector.Removing -= OnConveyorConnectorRemoving;
            _connectors.Remove(connector);
        }

        private void RemoveConnectors()
        {
            // Handlers are detached first. Removing a connector then cannot call
            // OnConveyorConnectorRemoving and change _connectors while the second loop enumerates
            // it.
            foreach (var conveyorConnector in _connectors)
            {
                conveyorConnector.Removing -= OnConveyorConnectorRemoving;
            }

            foreach (var connector in _connectors)
            {
                connector.Remove(destroy: true);
            }
        }

        #endregion
    }
}
