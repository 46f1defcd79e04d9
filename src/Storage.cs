/*
 * Defines the base storage: capacity, timings, item and asset ids are read from shared data, while
 * subclasses supply count, transactions, copying and save data. StorageExtensions saves a storage
 * as a presence flag, its asset id pair and its own data. It restores a storage by instantiating
 * an empty copy of the registered storage for that id and then reading the contents into it.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Storages;

namespace QuateRel
{
    public abstract class Storage
    {
        #region Events

        public event PropertyChangedEventHandler<Storage, int> CountChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Pairs the shared-data asset id with the item asset id. Serialization and StorageManager
        /// use this pair to find the registered storage.
        /// </summary>
        public StorageAssetId AssetId => new StorageAssetId(SharedData.AssetId, Item.AssetId);

        public int Capacity => SharedData.Capacity;

        public virtual int Count { get; }

        public bool Explosive => Item.Explosive;

        public float? ExplosiveStrength => Item.ExplosiveStrength;

        public bool IsUnlocked => ItemManager.Current.IsUnlocked(Item);

        public Item Item
        {
            [return: NotNull]
            get => SharedData.Item;
        }

        public float LoadingTime => SharedData.LoadingTime;

        public float MaxWeight => Item.Weight * Capacity;

        /// <summary>
        /// Clamped so that a count above capacity yields 0 rather than a negative value.
        /// </summary>
        public int RemainingCapacity => Mathf.Max(Capacity - Count, 0);

        public StorageSharedData SharedData { get; set; }

        public int TargetAssetId => SharedData.TargetAssetId;

        public float UnloadingTime => SharedData.UnloadingTime;

        /// <summary>
        /// Example: item weight 2 with count 3 gives 6. MaxWeight uses Capacity in the same way.
        /// </summary>
        public float Weight => Item.Weight * Count;

        #endregion

        #region Methods

        public virtual void Attach(MonoBehaviour parent, Transform transform)
        {
        }

        public virtual void CommitTransaction(object parent, NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction)
        {
        }

        public virtual IStorageTransaction CreateTransaction(object parent, NodeStoragePair source, NodeStoragePair target)
        {
            return null;
        }

        public virtual void Detach()
        {
        }

        public virtual string GetTooltip()
        {
            return null;
        }

        /// <summary>
        /// Asks for a copy without contents.
        /// </summary>
        public Storage Instantiate()
        {
            return Instantiate(false);
        }

        public abstract Storage Instantiate(bool preserveContents);

        public virtual bool TryAcceptTransaction(object parent, NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview)
        {
            return false;
        }

        public abstract bool TryMoveContents(Storage targetStorage);

        internal virtual void Read(StateBinaryReader reader)
        {
        }

        internal virtual void Write(StateBinaryWriter writer)
        {
        }

        /// <summary>
        /// Raises CountChanged only when the value actually differs.
        /// </summary>
        protected virtual void OnCountChanged(int oldValue, int newValue)
        {
            if (oldValue != newValue)
            {
                CountChanged?.Invoke(this, oldValue, newValue);
            }
        }

        #endregion
    }

    public static class StorageExtensions
    {
        #region Methods

        /// <summary>
        /// A false flag yields null. Otherwise the asset id is resolved through StorageManager,
        /// which throws if the id is not registered.
        /// </summary>
        public static Storage ReadStorage(this StateBinaryReader reader, int fallbackTargetAssetId)
        {
            if (reader.ReadBool())
            {
                var storage = StorageManager.Current.GetStorage(reader.ReadStorageAssetId()).Instantiate();
                storage.Read(reader);
                return storage;
            }

            return null;
        }

        public static StorageAssetId ReadStorageAssetId(this StateBinaryReader reader)
        {
            return new StorageAssetId(reader.ReadInt(), reader.ReadInt());
        }

        /// <summary>
        /// Must match ReadStorage's order: flag, storage asset id, item asset id, then the
        /// storage's own data.
        /// </summary>
        public static void WriteStorage(this StateBinaryWriter writer, Storage storage)
        {
            writer.WriteBool(storage != null);
            if (storage != null)
            {
                writer.WriteStorageAssetId(storage.AssetId);
                storage.Write(writer);
            }
        }

        public static void WriteStorageAssetId(this StateBinaryWriter writer, StorageAssetId storageAssetId)
        {
            writer.WriteInt(storageAssetId.AssetId);
            writer.WriteInt(storageAssetId.ItemAssetId);
        }

        #endregion
    }
}
