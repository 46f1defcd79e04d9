/*
 * Drives cargo generation for one warehouse building. It wraps each storage of the virtual
 * warehouse in a CargoStorageHandler and sets each handler's monthly count from the cargo
 * generators found on the building and its siblings. A sibling change only sets a flag. Invalidate
 * then rebuilds the list of generator buildings, sums the monthly counts per item, passes the
 * counts to the handlers and lets each handler spawn. OnDestroy unsubscribes from the building's
 * event.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Generators.Cargo
{
    public class WarehouseHandler
    {
        private readonly StorageNetworkBuilding _building;
        /// <summary>
        /// A random offset within one week, so that different warehouses refresh their item counts
        /// at different times.
        /// </summary>
        private readonly float _timerOffset;
        private readonly VirtualWarehouse _warehouse;
        /// <summary>
        /// One week is a quarter of the 900-second month in CargoStorageHandler; item counts are
        /// recomputed on this period.
        /// </summary>
        private static readonly float _gameSecondsInWeek = 225;
        private readonly UniqueList<StorageNetworkBuilding> _availableBuildings = new UniqueList<StorageNetworkBuilding>();
        private readonly UniqueList<Item> _availableItems = new UniqueList<Item>();
        /// <summary>
        /// Entries for items that are no longer available remain, but they are ignored because
        /// _availableItems is checked first.
        /// </summary>
        private readonly Dictionary<Item, int> _availableItemsPerMonth = new Dictionary<Item, int>();
        private readonly UniqueList<CargoStorageHandler> _storageHandlers = new UniqueList<CargoStorageHandler>();
        private bool _dirtyItemsPerMonth;
        private bool _dirtySiblings;
        private float _itemsPerMonthTime;

        public WarehouseHandler(StorageNetworkBuilding building, VirtualWarehouse warehouse)
        {
            _building = building;
            _warehouse = warehouse;
            _dirtySiblings = true;
            _timerOffset = _gameSecondsInWeek * Random.value;
            _itemsPerMonthTime = LazyManager<TimeManager>.Current.WorldTime + _timerOffset;

            var storages = new List<IStorage>();
            warehouse.GetStorages(storages);
            for (var i = 0; i < storages.Count; i++)
            {
                // The cast throws InvalidCastException if a storage is not an IVirtualStorage.
                _storageHandlers.Add(new CargoStorageHandler((IVirtualStorage) storages[i]));
            }

            building.SiblingsChanged += OnSiblingsChanged;
        }

        public void Invalidate()
        {
            // Siblings are handled first because rebuilding the building list sets
            // _dirtyItemsPerMonth, and the next check picks that up in the same call.
            if (Helper.Set(ref _dirtySiblings, false))
            {
                InvalidateSiblings();
            }

            // Runs after a sibling change or once the weekly timer has passed.
            if (Helper.Set(ref _dirtyItemsPerMonth, false) ||
                _itemsPerMonthTime < LazyManager<TimeManager>.Current.WorldTime)
            {
                InvalidateItemsPerMonth();
            }

            for (var i = 0; i < _storageHandlers.Count; i++)
            {
                var storageHandler = _storageHandlers[i];
                var item = storageHandler.Item;
                if (_availableItems.Contains(item))
                {
                    storageHandler.CountPerMonth = _availableItemsPerMonth[item];
                }
                else
                {
                    // Items that are no longer produced get zero, which disables the handler.
                    storageHandler.CountPerMonth = 0;
                }
                storageHandler.Invalidate();
            }
        }

        public void OnDestroy()
        {
            if (_building != null)
            {
                _building.SiblingsChanged -= OnSiblingsChanged;
            }
        }

        private void InvalidateItemsPerMonth()
        {
            var generator = LazyManager<CargoGeneratorDefinition>.Current;
            var items = PooledList<(Item, int)>.Take();
            for (var i = 0; i < _availableBuildings.Count; i++)
            {
                generator.Get(_availableBuildings[i], items);
            }
            _availableItems.Clear();
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var it = item.Item1;
                if (_warehouse.IsSupported(it))
                {
                    if (_availableItems.Add(it))
                    {
                        // The first occurrence of an item resets its sum, so totals from an
                        // earlier refresh don't carry over; two generators giving 3 and 5 of one
                        // item yield 8.
                        _availableItemsPerMonth[it] = 0;
                    }
                    _availableItemsPerMonth[it] += item.Item2;
                }
            }
            // Advances from the previous mark rather than from now, so after several missed weeks
            // the refresh runs on later calls until the timer catches up.
            _itemsPerMonthTime += _gameSecondsInWeek;
        }

        private void InvalidateSiblings()
        {
            var siblings = _building.Siblings;
            var generator = LazyManager<CargoGeneratorDefinition>.Current;
            _availableBuildings.Clear();
            // The warehouse's own building counts as a source if it has a generator.
            if (generator.Exist(_building))
            {
                _availableBuildings.Add(_building);
            }
            for (var i = 0; i < siblings.Count; i++)
            {
                var building = siblings[i].Building;
                if (generator.Exist(building))
                {
                    _availableBuildings.Add(building);
                }
            }
            _dirtyItemsPerMonth = true;
        }

        private void OnSiblingsChanged(StorageNetworkBuilding building)
        {
            _dirtySiblings = true;
        }
    }
}
