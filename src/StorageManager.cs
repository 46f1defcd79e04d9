/*
 * Registers storage templates and indexes them three ways: by asset id pair, by target asset id
 * and item id, and as an ordered list per target asset id. Once RecipeManager is available, each
 * per-target list is sorted by the recipe item order. BubbleUp can change that order, and it is
 * saved and restored as item ids. Lookups by asset id pair first remap old asset ids through
 * AssetLibrary.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuateRel.Serialization;
using QuateRel.Storages;

namespace QuateRel
{
    public class StorageManager : LazyManager<StorageManager>, IStateSerializable
    {
        #region Fields

        private readonly Dictionary<StorageAssetId, Storage> _storageAssetIdToStorage = new Dictionary<StorageAssetId, Storage>();

        private readonly Dictionary<(int, int), Storage> _targetAssetIdItemIdToStorage = new Dictionary<(int, int), Storage>();

        /// <summary>
        /// Ordered storages per target asset id, holding the same storages as the dictionary above.
        /// </summary>
        private readonly LazyDictionary<int, List<Storage>> _targetAssetIdToStorages = new LazyDictionary<int, List<Storage>>();

        #endregion

        #region Methods

        /// <summary>
        /// Moves the storage to the front of its target's list. A storage that is already first, or
        /// not in the list, leaves the order unchanged.
        /// </summary>
        public void BubbleUp(Storage storage, int targetAssetId)
        {
            var storages = _targetAssetIdToStorages[targetAssetId];
            var index = storages.IndexOf(storage);
            if (index > 0)
            {
                storages.RemoveAt(index);
                storages.Insert(0, storage);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when no visible storage exists for the pair.
        /// </summary>
        public Storage GetStorage(int targetAssetId, int itemAssetId)
        {
            return _targetAssetIdItemIdToStorage[(targetAssetId, itemAssetId)];
        }

        public Storage GetStorage(StorageAssetId assetId)
        {
            if (!TryGetStorage(assetId, out var storage))
            {
                ThrowStorageNotFound(assetId);
            }

            return storage;
        }

        public ImmutableList<Storage> GetStorages(int targetAssetId)
        {
            return _targetAssetIdToStorages[targetAssetId].ToImmutableList();
        }

        public bool HasStorages(int targetAssetId)
        {
            return _targetAssetIdToStorages[targetAssetId].Count > 0;
        }

        /// <summary>
        /// Restores the saved order by swapping each known storage into the next front slot.
        /// Unknown item ids are skipped, and storages missing from the save stay behind. Example:
        /// [A, B, C] with saved [C, A] becomes [C, B, A] and then [C, A, B].
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            var storageGroupCount = reader.ReadInt();
            for (var i = 0; i < storageGroupCount; ++i)
            {
                var targetAssetId = reader.ReadInt();
                var storages = _targetAssetIdToStorages[targetAssetId];
                var storageCount = reader.ReadInt();
                var index = 0;
                for (var j = 0; j < storageCount; ++j)
                {
                    var itemAssetId = reader.ReadInt();
                    if (TryGetStorage(targetAssetId, itemAssetId, out var storage))
                    {
                        var storageIndex = storages.IndexOf(storage);
                        storages[storageIndex] = storages[index];
                        storages[index] = storage;
                        ++index;
                    }
                }
            }
        }

        /// <summary>
        /// Every storage is indexed by asset id, and a duplicate key makes Dictionary.Add throw.
        /// Hidden storages enter the per-target lookups only when the debug settings show them.
        /// </summary>
        public void Register(Storage storage)
        {
            _storageAssetIdToStorage.Add(storage.AssetId, storage);
            if (!storage.SharedData.IsHidden || DebugSettings.ShowHiddenStorages)
            {
                _targetAssetIdItemIdToStorage.Add((storage.TargetAssetId, storage.Item.AssetId), storage);
                _targetAssetIdToStorages[storage.TargetAssetId].Add(storage);
            }
        }

        /// <summary>
        /// Before the lookup, remaps the storage and item asset ids to their AssetLibrary
        /// replacements when any exist.
        /// </summary>
        public bool TryGetStorage(StorageAssetId assetId, out Storage storage)
        {
            if (Manager<AssetLibrary>.Current.TryGetNewAssetId(assetId.AssetId, out var newAssetId))
            {
                assetId.AssetId = newAssetId;
            }

            if (Manager<AssetLibrary>.Current.TryGetNewAssetId(assetId.ItemAssetId, out var newItemAssetId))
            {
                assetId.ItemAssetId = newItemAssetId;
            }

            return _storageAssetIdToStorage.TryGetValue(assetId, out storage);
        }

        public bool TryGetStorage(int targetAssetId, int itemAssetId, out Storage storage)
        {
            return _targetAssetIdItemIdToStorage.TryGetValue((targetAssetId, itemAssetId), out storage);
        }

        public bool TryGetStorage(int targetAssetId, Item item, out Storage storage)
        {
            return TryGetStorage(targetAssetId, item.AssetId, out storage);
        }

        /// <summary>
        /// Writes a group count, then for each group its target id, storage count and item asset
        /// ids. Read consumes them in the same order.
        /// </summary>
        public void Write(StateBinaryWriter writer)
        {
            var targetAssetIds = _targetAssetIdToStorages.Keys.ToList();
            writer.WriteInt(targetAssetIds.Count);
            foreach (var targetAssetId in targetAssetIds)
            {
                var storages = _targetAssetIdToStorages[targetAssetId];
                writer.WriteInt(targetAssetId);
                writer.WriteInt(storages.Count);
                foreach (var storage in storages)
                {
                    writer.WriteInt(storage.Item.AssetId);
                }
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            StartCoroutine(WaitForRecipeManager());
        }

        private static void ThrowStorageNotFound(StorageAssetId assetId)
        {
            // The error names the resolved asset URIs when available and falls back to the numeric
            // ids.
            Manager<AssetLibrary>.Current.TryResolveMissingAssetUri(assetId.AssetId, out var assetUri);
            Manager<AssetLibrary>.Current.TryResolveMissingAssetUri(assetId.ItemAssetId, out var itemAssetUri);
            throw new KeyNotFoundException("Storage not found, assetId: " + (assetUri ?? assetId.AssetId.ToString()) + ", itemAssetUri: " +
                (itemAssetUri ?? assetId.ItemAssetId.ToString()));
        }

        /// <summary>
        /// Sorts each target's storages by the position of their item in RecipeManager's ordered
        /// item list.
        /// </summary>
        private IEnumerator WaitForRecipeManager()
        {
            yield return new WaitForManager<RecipeManager>();
            var orderedItems = RecipeManager.Current.GetOrderedItems();
            var comparer = Comparer<int>.Default;
            foreach (var storages in _targetAssetIdToStorages.Values)
            {
                storages.Sort((x, y) => comparer.Compare(orderedItems.IndexOf(x.Item), orderedItems.IndexOf(y.Item)));
            }
        }

        #endregion
    }
}
