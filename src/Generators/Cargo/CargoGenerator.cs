/*
 * Keeps one warehouse handler for each registered storage-network building and, from a coroutine
 * started on initialization, invalidates one handler per frame in turn. Registering adds the
 * handler to both collections and listens for the building's removal. Removal takes it out of both
 * collections and destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuateRel.Buildings;
using UnityEngine;

namespace QuateRel.Generators.Cargo
{
    public class CargoGenerator : LazyManager<CargoGenerator>
    {
        /// <summary>
        /// The dictionary finds a building's handler, and the list gives the coroutine stable
        /// indexes; both must always hold the same handlers.
        /// </summary>
        private readonly Dictionary<StorageNetworkBuilding, WarehouseHandler> _buildingToHandler =
            new();
        private readonly List<WarehouseHandler> _handlers = new();
        
        public void Register(StorageNetworkBuilding building, VirtualWarehouse warehouse)
        {
            // A building may be registered only once; a second call throws before anything is
            // changed.
            if (_buildingToHandler.ContainsKey(building))
            {
                throw new InvalidOperationException("Building is already registered");
            }
                
            WarehouseHandler handler = new(building, warehouse);
            _buildingToHandler[building] = handler;
            _handlers.Add(handler);

            building.Removing += OnBuildingRemoving;
        }
        
        protected override void OnInitialize()
        {
            StartCoroutine(ProceedSpawn());
        }
        
        private void OnBuildingRemoving(Building building)
        {
            // Removal is ignored unless the building is built, is a storage-network building, and
            // has been registered.
            if (!building.IsBuilt ||
                !(building is StorageNetworkBuilding storageNetworkBuilding) ||
                !_buildingToHandler.ContainsKey(storageNetworkBuilding))
            {
                return;
            }

            WarehouseHandler handler = _buildingToHandler[storageNetworkBuilding];
            _handlers.Remove(handler);
            _buildingToHandler.Remove(storageNetworkBuilding);
            handler.OnDestroy();
        }
        
        /// <summary>
        /// After one frame it advances the index modulo the count each frame. With three handlers
        /// the order is 1, 2, 0, 1, and the modulo also pulls the index back into range when
        /// removals shrink the list.
        /// </summary>
        private IEnumerator ProceedSpawn()
        {
            yield return null;
            int index = 0;

            while (true)
            {
                if (_handlers.Count > 0)
                {
                    ++index;
                    index %= _handlers.Count;
                    _handlers[index].Invalidate();
                }
                
                yield return null;
            }
        }
    }
}
