/*
 * Keeps a city's buildings in a list and builds two caches from it when asked: counts per asset
 * and livery pair, and a set of buildings the city reports as removable. Add and Remove only mark
 * the caches dirty. GetCount and IsObsolete rebuild their cache on the first call after a change,
 * and later queries reuse it until the next change.
 */
using System;
using System.Collections.Generic;
using QuateRel.Buildings;

namespace QuateRel.Cities
{
    public class CityBuildingCollection
    {
        private readonly List<Building> _buildings = new List<Building>();
        private readonly City _city;
        private readonly Dictionary<(int AssetId, string LiveryName), int> _counters = new Dictionary<(int, string), int>();
        private readonly UniqueList<Building> _obsoleteBuildings = new UniqueList<Building>();
        
        private bool _countersDirty;
        private bool _obsoleteBuildingsDirty;

        public CityBuildingCollection(City city)
        {
            _city = city;
        }

        public int Count => _buildings.Count;

        public Building this[int index] => _buildings[index];

        public void Add(Building building)
        {
            _buildings.Add(building);
            MarkCountersDirty();
            MarkObsoleteBuildingsDirty();
        }

        public int GetCount(int assetId, string liveryName)
        {
            InvalidateCounters();
            // A pair with no buildings has no key after a rebuild, so TryGetValue leaves count at
            // 0.
            _counters.TryGetValue((assetId, liveryName), out var count);
            return count;
        }

        public bool IsObsolete(Building building)
        {
            InvalidateObsoleteBuildings();
            return _obsoleteBuildings.Contains(building);
        }

        public void Remove(Building building)
        {
            // Removing a building that is not in the list throws, and neither cache is marked
            // dirty.
            if (!_buildings.Remove(building))
                throw new InvalidOperationException();
            MarkCountersDirty();
            MarkObsoleteBuildingsDirty();
        }

        public ImmutableList<Building> ToImmutableList()
        {
            return _buildings.ToImmutableList();
        }

        private void InvalidateCounters()
        {
            if (!_countersDirty)
                return;
            _countersDirty = false;
            _counters.Clear();
            foreach (var building in _buildings)
            {
                var key = (building.AssetId, building.LiveryName);
                _counters.TryGetValue(key, out var value);
                _counters[key] = value + 1;
            }
        }

        private void InvalidateObsoleteBuildings()
        {
            if (!_obsoleteBuildingsDirty)
                return;
            _obsoleteBuildingsDirty = false;
            // Scanning stops once one fifth of the buildings are marked: with 20 buildings the
            // limit is 4. The check comes after the Add, so with fewer than 5 buildings the limit
            // is 0 and the first removable building is still marked.
            var limit = _buildings.Count / 5;
            foreach (var building in _buildings)
            {
                if (!_city.IsRemovable(building))
                    continue;
                _obsoleteBuildings.Add(building);
                if (_obsoleteBuildings.Count >= limit)
                    break;
            }
        }

        private void MarkCountersDirty()
        {
            _countersDirty = true;
        }

        private void MarkObsoleteBuildingsDirty()
        {
            // The set is emptied here, because the rebuild only adds to it and never clears it.
            _obsoleteBuildings.Clear();
            _obsoleteBuildingsDirty = true;
        }
    }
}
