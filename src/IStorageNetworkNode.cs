/*
 * Describes a node by its building, layer flags and id. It fills caller-supplied lists with
 * accepted items, available cargo groups, storages, and connected nodes split into targets and
 * sources.
 */
using System.Collections.Generic;

namespace QuateRel
{
    public interface IStorageNetworkNode
    {
        QuateRel.Buildings.Building Building { get; }

        StorageNetworkLayer Layer { get; }

        int NodeId { get; }

        void GetAcceptedItems(List<Item> result);

        void GetAvailableItems(List<CargoGroup> result);

        void GetConnectedNodes(List<IStorageNetworkNode> targetNodes, List<IStorageNetworkNode> sourceNodes);

        void GetStorages(List<IStorage> result);
    }
}
