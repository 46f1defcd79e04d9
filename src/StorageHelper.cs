/*
 * Routes storage operations for providers whose storage can be refitted to another item. A
 * transaction first passes through Refit, which may replace an empty storage with one matching the
 * transaction's item, and then goes to the storage itself. Set assigns a storage but keeps the
 * current one when it has the same asset id.
 */
using UnityEngine;
using QuateRel.Storages;

namespace QuateRel
{
    public static class StorageHelper
    {
        #region Methods

        public static void CommitTransaction(IRefitableStorageProvider storageProvider, NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction)
        {
            var storage = storageProvider.Storage;
            if (storage == null)
            {
                return;
            }

            storage.CommitTransaction(storageProvider, source, target, transaction);
        }

        /// <summary>
        /// Returns the smallest loading and unloading times among the storages registered for the
        /// target. Example: loading times 2 and 3 give 2. With none registered, both times are 0
        /// and the result is false.
        /// </summary>
        public static bool GetTime(int targetAssetId, out float minLoadingTime, out float minUnloadingTime)
        {
            var storages = StorageManager.Current.GetStorages(targetAssetId);
            if (storages.Count > 0)
            {
                minLoadingTime = float.MaxValue;
                minUnloadingTime = float.MaxValue;
                for (var i = 0; i < storages.Count; ++i)
                {
                    var storage = storages[i];
                    minLoadingTime = Mathf.Min(minLoadingTime, storage.LoadingTime);
                    minUnloadingTime = Mathf.Min(minUnloadingTime, storage.UnloadingTime);
                }

                return true;
            }

            minLoadingTime = 0;
            minUnloadingTime = 0;
            return false;
        }

        /// <summary>
        /// A null storage clears the provider. An equal asset id keeps the current instance and its
        /// contents; otherwise an empty copy is assigned.
        /// </summary>
        public static void Set(IRefitableStorageProvider storageProvider, bool refitable, Storage storage)
        {
            storageProvider.Refitable = refitable;
            if (Equals(storage, storageProvider.Storage))
            {
                return;
            }

            storageProvider.Storage = storage?.Instantiate();
        }

        public static bool TryAcceptTransaction(IRefitableStorageProvider storageProvider, NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview)
        {
            return TryAcceptTransaction(storageProvider, source, target, transaction, preview, out _);
        }

        public static bool TryAcceptTransaction(IRefitableStorageProvider storageProvider, NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview, out Storage storage)
        {
            storage = Refit(storageProvider, transaction, preview);
            return storage != null && storage.TryAcceptTransaction(storageProvider, source, target, transaction, preview);
        }

        /// <summary>
        /// Equality is by asset id pair, so two distinct instances of the same registered storage
        /// count as equal. Null matches only null.
        /// </summary>
        private static bool Equals(Storage storage1, Storage storage2)
        {
            if (storage1 == null && storage2 == null)
            {
                return true;
            }

            var assetId1 = storage1?.AssetId;
            var assetId2 = storage2?.AssetId;
            if (assetId1.HasValue != assetId2.HasValue)
            {
                return false;
            }

            if (!assetId1.HasValue)
            {
                return true;
            }

            return assetId1.GetValueOrDefault() == assetId2.GetValueOrDefault();
        }

        /// <summary>
        /// Refitting happens only on a refitable provider whose storage is missing or empty, and
        /// only when a storage is registered for its asset id and the transaction item. In preview,
        /// the registered storage itself is returned and the provider is left unchanged. Otherwise
        /// an empty copy is installed and refitting is turned off.
        /// </summary>
        private static Storage Refit(IRefitableStorageProvider storageProvider, IStorageTransaction transaction, bool preview)
        {
            if (storageProvider.Refitable)
            {
                var storage = storageProvider.Storage;
                if (storage == null || storage.Count == 0)
                {
                    if (StorageManager.Current.TryGetStorage(storageProvider.AssetId, transaction.Item, out var newStorage))
                    {
                        if (preview)
                        {
                            return newStorage;
                        }

                        storageProvider.Storage = newStorage.Instantiate();
                        storageProvider.Refitable = false;
                    }
                }
            }

            return storageProvider.Storage;
        }

        #endregion
    }
}
