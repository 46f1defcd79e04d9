/*
 * Declares a storage with an id and a transform that creates, test-accepts with a preview flag,
 * and commits transactions for a source and target pair. The lower-case transform lets a Unity
 * component satisfy it with its inherited property.
 */
using UnityEngine;

namespace QuateRel
{
    public interface IStorage
    {
        int StorageId { get; }

        Transform transform { get; }

        void CommitTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction);

        IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target);

        bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview);
    }
}
