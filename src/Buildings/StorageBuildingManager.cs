using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Buildings
{
    /// <summary>
    /// Registry of built storage network buildings, used to find the buildings near a given one.
    /// FindSiblings writes into the shared FindSiblingsResult list, which the caller reads and
    /// then clears.
    /// </summary>
    public class StorageBuildingManager : LazyManager<StorageBuildingManager>
    {
        private readonly UniqueList<StorageNetworkBuilding> _buildings = new UniqueList<StorageNetworkBuilding>();

        public List<StorageBuildingSibling> FindSiblingsResult { get; } = new List<StorageBuildingSibling>();

        /// <summary>
        /// Horizontal gap between two footprints, 0 when they touch or overlap. For example
        /// footprints x 0..1 and x 4..5 on the same row are 3 apart.
        /// </summary>
        private static float GetDistance(Building a, Building b)
        {
            var dx = Mathf.Max(0, Mathf.Max(a.Position.X - (b.Position.X + b.Size.X), b.Position.X - (a.Position.X + a.Size.X)));
            var dz = Mathf.Max(0, Mathf.Max(a.Position.Z - (b.Position.Z + b.Size.Z), b.Position.Z - (a.Position.Z + a.Size.Z)));
            return Mathf.Sqrt(dx * dx + dz * dz);
        }

        /// <summary>
        /// Adds every registered building other than the given one that lies within the larger of
        /// the two ranges. The building itself need not be registered (builder ghosts are not).
        /// </summary>
        public void FindSiblings(StorageNetworkBuilding building)
        {
            for (var i = 0; i < _buildings.Count; i++)
            {
                var other = _buildings[i];
                if (other == building || other == null || other.IsDestroyed)
                {
                    continue;
                }

                var distance = GetDistance(building, other);
                if (distance <= Mathf.Max(building.Range, other.Range))
                {
                    FindSiblingsResult.Add(new StorageBuildingSibling(other, distance));
                }
            }
        }

        public ImmutableList<StorageNetworkBuilding> GetAll()
        {
            return _buildings.ToImmutableList();
        }

        public void Register(StorageNetworkBuilding building)
        {
            if (!_buildings.Add(building))
            {
                throw new InvalidOperationException("Storage building already registered.");
            }
        }

        public void Unregister(StorageNetworkBuilding building)
        {
            if (!_buildings.QuickRemove(building))
            {
                throw new InvalidOperationException("Storage building not registered.");
            }
        }
    }
}
