/*
 * Groups per-item virtual storages into one storage-network node tied to a vehicle station.
 * AddStorage indexes each storage by its item and relays its count changes through
 * StorageCountChanged. Register adds the node and every storage to the StorageNetworkManager and
 * creates the indicator; Remove unregisters them and unhooks the events. Saved state is a count
 * followed by item id and storage state pairs. The station is the node's only connection, both as
 * target and as source.
 */
using System;
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel
{
    public class VirtualWarehouse : IStorageNetworkNode, IStateSerializable
    {
        public VirtualWarehouse(StorageNetworkBuilding building, int nodeId)
        {
            NodeId = nodeId;
            // The cast throws if the building is not a VehicleStation.
            VehicleStation = (VehicleStation)building;
        }

        /// <summary>
        /// Takes a fresh node id from the manager.
        /// </summary>
        public VirtualWarehouse(StorageNetworkBuilding building) : this(building,
            LazyManager<StorageNetworkManager>.Current.GenerateNodeId())
        {
        }

        public event Action<IVirtualStorage, int> StorageCountChanged;

        public static Item PassengerItem => Manager<AssetLibrary>.Current.Get<Item>("base/passenger.item");

        public Building Building => VehicleStation;
        public VirtualWarehouseIndicator Indicator { get; private set; }
        public StorageNetworkLayer Layer => VehicleStation.Layer;

        public int NodeId { get; private set; }

        public VehicleStation VehicleStation { get; }

        public ImmutableList<IVirtualStorage> VirtualStorages => _storages.ToImmutableList();

        public void AddStorage(IVirtualStorage storage)
        {
            _storages.Add(storage);
            // A second storage for the same item replaces the lookup entry, but both stay in the
            // list.
            _itemToStorage[storage.Item] = storage;

            storage.CountChanged += OnStorageCargoChanged;
        }

        public void GetAcceptedItems(List<Item> result)
        {
            for (var i = 0; i < _storages.Count; i++)
            {
                result.Add(_storages[i].Item);
            }
        }

        public void GetAvailableItems(List<CargoGroup> result)
        {
            for (var i = 0; i < _storages.Count; i++)
            {
                _storages[i].GetAvailableItems(result);
            }
        }

        public void GetConnectedNodes(List<IStorageNetworkNode> targetNodes, List<IStorageNetworkNode> sourceNodes)
        {
            targetNodes.Add(VehicleStation);
            sourceNodes.Add(VehicleStation);
        }

        public IVirtualStorage GetStorage(Item item)
        {
            // Throws for unsupported items, so callers check IsSupported first.
            if (!_itemToStorage.ContainsKey(item))
            {
                throw new InvalidOperationException();
            }

            return _itemToStorage[item];
        }

        public void GetStorages(List<IStorage> result)
        {
            result.AddRange(_storages);
        }

        public bool IsSupported(Item item)
        {
            return _itemToStorage.ContainsKey(item);
        }

        public void OnRestored()
        {
            for (var i = 0; i < _storages.Count; i++)
            {
                _storages[i].OnRestored();
            }
        }

        public void Read(StateBinaryReader reader)
        {
            var num = reader.ReadInt();
            for (var i = 0; i < num; i++)
            {
                var asset = reader.ReadAsset<Item>();
                // Throws if a saved item has no matching storage, so the storages must be added
                // before Read. Each item is looked up by its id, so the order of storages need not
                // match the order they were saved in.
                var storage = _itemToStorage[asset];

                storage.Read(reader);
            }
        }

        public void Register()
        {
            LazyManager<StorageNetworkManager>.Current.RegisterNode(this);
            for (var i = 0; i < _storages.Count; i++)
            {
                _storages[i].Register();
            }

            // Created only after the node and its storages are registered.
            Indicator = VirtualWarehouseIndicator.For(this);
        }

        public void Remove()
        {
            LazyManager<StorageNetworkManager>.Current.UnregisterNode(this);
            for (var i = 0; i < _storages.Count; i++)
            {
                var storage = _storages[i];
                // Unhooked so that removed storages stop raising StorageCountChanged.
                storage.CountChanged -= OnStorageCargoChanged;

                LazyManager<StorageNetworkManager>.Current.UnregisterStorage(storage);
            }
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_storages.Count);
            for (var i = 0; i < _storages.Count; i++)
            {
                var storage = _storages[i];
                // The item id is written before the storage state so that Read can route the state
                // to the right storage.
                writer.WriteAsset(storage.Item.AssetId);
                _storages[i].Write(writer);
            }
        }

        internal void OnDrawGizmos()
        {
            for (var i = 0; i < _storages.Count; i++) _storages[i].OnDrawGizmos();
        }

        private void OnStorageCargoChanged(IVirtualStorage storage, int count)
        {
            StorageCountChanged?.Invoke(storage, count);
        }

        private readonly Dictionary<Item, IVirtualStorage> _itemToStorage = new Dictionary<Item, IVirtualStorage>();
        private readonly List<IVirtualStorage> _storages = new List<IVirtualStorage>();
    }
}
