/*
 * Central registry of placed buildings. Register and Unregister keep the global list, the id map
 * and the building counter in step, while AddToCompany and RemoveFromCompany keep per-company
 * lists and raise company events. Rotated asset prototypes are created lazily under an inactive
 * "Assets" object and serve as templates when loading. Write saves each building's asset id, id,
 * child ids, position, rotation and own data; Read rebuilds them in two passes so parent links are
 * set only after every building exists. During gameplay, each company is charged its buildings'
 * running costs once per world-time minute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Game;
using QuateRel.SceneControl;
using QuateRel.Serialization;

namespace QuateRel.Buildings
{
    public class BuildingManager : LazyManager<BuildingManager>, IStateSerializable
    {
        /// <summary>
        /// Global list of registered buildings; Register throws on a duplicate and Unregister
        /// throws on a missing entry.
        /// </summary>
        private readonly UniqueList<Building> _buildings = new UniqueList<Building>();

        /// <summary>
        /// Creates an empty list the first time a company is looked up, using the factory set in
        /// OnInitialize.
        /// </summary>
        private readonly LazyDictionary<Company, UniqueList<Building>> _companyToBuildings =
            new LazyDictionary<Company, UniqueList<Building>>();

        private readonly Dictionary<int, Building> _idToBuilding = new Dictionary<int, Building>();

        /// <summary>
        /// Cache of rotated prototypes keyed by asset id and rotation, built on first access by the
        /// factory set in OnInitialize.
        /// </summary>
        private readonly LazyDictionary2<int, BuildingRotation, Building> _rotatedBuildings =
            new LazyDictionary2<int, BuildingRotation, Building>();

        /// <summary>
        /// Highest id handed out so far. GenerateId pre-increments it, so the first id is 1, and
        /// Read resets it to the largest loaded id; after loading ids 3 and 7, the next id is 8.
        /// </summary>
        private int _lastId;
        private Transform _parent;

        public void AddToCompany(Building building)
        {
            // The company must be set and the building must not already be in its list; either
            // failure throws before the event is raised.
            if (building.Company == null || !_companyToBuildings[building.Company].Add(building))
            {
                throw new InvalidOperationException("Can't add building to company");
            }

            building.Company.RaiseBuildingAddedEvent(building);
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public Building FindById(int id)
        {
            _idToBuilding.TryGetValue(id, out var building);
            return building;
        }

        public int GenerateId()
        {
            return ++_lastId;
        }

        public ImmutableUniqueList<Building> GetAll(Company company)
        {
            return _companyToBuildings[company].ToImmutableUniqueList();
        }

        public ImmutableList<Building> GetAll()
        {
            return _buildings.ToImmutableList();
        }

        public ImmutableList<T> GetAll<T>()
        {
            return _idToBuilding.Select(x => x.Value).OfType<T>().ToList().ToImmutableList();
        }

        public T GetRotatedAsset<T>(int assetId, BuildingRotation rotation) where T : Building
        {
            return (T) _rotatedBuildings[assetId, rotation];
        }

        public T GetRotatedAsset<T>(string assetUri, BuildingRotation rotation) where T : Building
        {
            var assetId = Manager<AssetLibrary>.Current.GetAssetId(assetUri);
            return GetRotatedAsset<T>(assetId, rotation);
        }

        public event Action<Building> BuildingBuilt;
        public event Action<Building> BuildingRemoved;

        /// <summary>
        /// Must match Write field for field: the count, then for each building its asset id, id,
        /// child ids, position, rotation and the building's own data.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            var buildingsCount = reader.ReadInt();
            var datas = new BuildingData[buildingsCount];

            for (var index = 0; index < buildingsCount; index++)
            {
                var assetId = reader.ReadInt();
                var buildingId = reader.ReadInt();
                var children = reader.ReadIntArray();
                var position = reader.ReadXyz();
                var rotation = (BuildingRotation) reader.ReadInt();
                // Each instance is cloned from the cached prototype for its asset and rotation.
                var asset = GetRotatedAsset<Building>(assetId, rotation);
                var building = UnityEngine.Object.Instantiate(asset);

                building.Read(reader);
                building.Restore(position, buildingId);

                datas[index] = new BuildingData
                {
                    Building = building,
                    Children = children
                };
            }

            // Second pass: parents are linked only after all buildings are read, because a child
            // may come later in the stream than its parent. _idToBuilding must hold every child id
            // by now, or the indexer throws.
            for (var index = 0; index < buildingsCount; index++)
            {
                var data = datas[index];
                foreach (var childId in data.Children)
                {
                    _idToBuilding[childId].Parent = data.Building;
                }

                // OnRestored and then OnBuiltOrRestored run for each building right after its own
                // children are attached.
                data.Building.OnRestored();
                data.Building.OnBuiltOrRestored();
            }

            InvalidateLastId();
        }

        public void Register(Building building)
        {
            if (!_buildings.Add(building))
            {
                throw new InvalidOperationException("Building already registered.");
            }

            Counters.BuildingCount++;
            _idToBuilding.Add(building.Id, building);
        }

        public void RemoveFromCompany(Building building)
        {
            if (building.Company == null || !_companyToBuildings[building.Company].QuickRemove(building))
            {
                throw new InvalidOperationException("Can't remove building from company");
            }

            building.Company.RaiseBuildingRemovedEvent(building);
        }

        public void Unregister(Building building)
        {
            if (!_buildings.QuickRemove(building))
            {
                throw new InvalidOperationException("Building already unregistered.");
            }

            Counters.BuildingCount--;
            _idToBuilding.Remove(building.Id);
        }

        public void Write(StateBinaryWriter writer)
        {
            // The count excludes null entries, which are then skipped, so it matches the written
            // records.
            writer.WriteInt(_idToBuilding.Count(x => x.Value != null));
            foreach (var idToBuildingPair in _idToBuilding)
            {
                var building = idToBuildingPair.Value;
                if (building == null)
                {
                    Debug.LogWarning("Attempt to write null building.");
                    continue;
                }

                writer.WriteInt(building.AssetId);
                writer.WriteInt(building.Id);
                // Children are saved as ids so Read can relink them once all buildings exist.
                writer.WriteIntArray(GetChildren(building));
                writer.WriteXyz(building.Position);
                writer.WriteInt((int) building.Rotation);
                building.Write(writer);
            }
        }

        internal void RaiseBuildingBuiltEvent(Building building)
        {
            BuildingBuilt?.Invoke(building);
        }

        internal void RaiseBuildingRemovedEvent(Building building)
        {
            BuildingRemoved?.Invoke(building);
        }

        protected override void OnInitialize()
        {
            // Prototypes live under a deactivated child of the manager, so the cached copies stay
            // inactive in the scene.
            _parent = new GameObject("Assets") {transform = {parent = Behaviour.transform}}.transform;
            _parent.gameObject.SetActive(false);
            _rotatedBuildings.ValueFactory = (assetId, rotation) =>
            {
                var asset = Manager<AssetLibrary>.Current.Get<Building>(assetId);
                var building = UnityEngine.Object.Instantiate(asset, _parent);
                building.transform.name = asset.name;
                // Each prototype is rotated and placed at the default position once; Read clones
                // it from here.
                building.Rotate(rotation, true);
                building.Place(default, true);
                return building;
            };
            _companyToBuildings.ValueFactory = company => new UniqueList<Building>();
        }

        protected override void OnUpdate()
        {
            if (!(SceneController.Current is GameController))
            {
                return;
            }

            const int longIntervalMinutes = 1;

            // Runs only in the gameplay scene and at most once per world-time minute.
            if (LazyManager<TimeManager>.Current.OncePerWorldTime(longIntervalMinutes, 0d))
            {
                var companies = Manager<CompanyManager>.Current.GetAll();
                for (var index = 0; index < companies.Count; index++)
                {
                    var company = companies[index];
                    var total = 0.0;
                    var buildings = GetAll(company);
                    for (var index_ = 0; index_ < buildings.Count; index_++)
                    {
                        // Each building reports its cost for the one-minute interval. The sum is
                        // scaled by a fixed factor and subtracted from the company's money under
                        // BuildingRunningCosts.
                        total += buildings[index_].GetRunningCostsToApply(longIntervalMinutes);
                    }

                    company.AddMoney(-total * 9.259259240934625E-05, BudgetItem.BuildingRunningCosts, true);
                }
            }
        }

        private int[] GetChildren(Building building)
        {
            var result = new List<int>();
            for (var index = 0; index < building.ChildrenCount; index++)
            {
                result.Add(building.GetChild(index).Id);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Scans all ids for the maximum; with no buildings it resets to 0, so the next id is 1.
        /// </summary>
        private void InvalidateLastId()
        {
            var maxBuildingId = 0;
            foreach (var buildingId in _idToBuilding.Keys)
            {
                maxBuildingId = Mathf.Max(maxBuildingId, buildingId);
            }

            _lastId = maxBuildingId;
        }

        /// <summary>
        /// Holds a freshly read building with its child ids until the second pass of Read.
        /// </summary>
        private struct BuildingData
        {
            public Building Building;

            public int[] Children;
        }
    }
}
