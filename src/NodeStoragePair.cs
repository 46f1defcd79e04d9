/*
 * Pairs a storage network node with a storage and gives the pair value equality, so two pairs
 * match only when both members are the same objects.
 */
using System;

namespace QuateRel
{
    public struct NodeStoragePair : IEquatable<NodeStoragePair>
    {
        public NodeStoragePair(IStorageNetworkNode node, IStorage storage)
        {
            Node = node;
            Storage = storage;
        }

        public IStorageNetworkNode Node
        {
            get;
            set;
        }

        public IStorage Storage
        {
            get;
            set;
        }

        public static bool operator !=(NodeStoragePair left, NodeStoragePair right)
        {
            // Defined as the negation of == so the two operators can never disagree.
            return !(left == right);
        }

        public static bool operator ==(NodeStoragePair left, NodeStoragePair right)
        {
            return left.Equals(right);
        }

        public override bool Equals(object obj)
        {
            if (obj is NodeStoragePair)
            {
                NodeStoragePair other = (NodeStoragePair)obj;
                // Unboxes and hands off to the typed overload, so both Equals paths share one
                // rule.
                return Equals(other);
            }

            return false;
        }

        public bool Equals(NodeStoragePair other)
        {
            // Both members are interface-typed, so == here compares references.
            return Node == other.Node && Storage == other.Storage;
        }

        public override int GetHashCode()
        {
            // Mixes the two member hashes by multiply-and-add, so swapping Node and Storage
            // usually changes the result.
            return ((unchecked(831869499 * -1521134295) + Node.GetHashCode()) * -1521134295) + Storage.GetHashCode();
        }
    }
}
