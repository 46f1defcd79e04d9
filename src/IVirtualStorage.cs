/*
 * Extends IStorage with state serialization around one Item: Count, IsFull, and a CountChanged
 * event carrying the storage and an int. It also declares cargo add and spawn calls, item and
 * gizmo hooks, Register and OnRestored.
 */
using System;
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Serialization;

namespace QuateRel
{
    public interface IVirtualStorage : IStorage, IStateSerializable
    {
        event Action<IVirtualStorage, int> CountChanged;

        StorageNetworkBuilding Building { get; }

        int Count { get; }

        bool IsFull { get; }

        Item Item { get; }

        void AddCargo(Cargo cargo);

        void GetAvailableItems(List<CargoGroup> result);

        void InvalidateItems();

        void OnDrawGizmos();

        void OnRestored();

        void Register();

        bool TrySpawnCargo(Cargo cargo);
    }
}
