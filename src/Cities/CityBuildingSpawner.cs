/*
 * Grows a city one building at a time. SpawnBuilding picks a road sidewalk whose facing cell holds
 * no blocking building. It then weighs the loaded spawn infos against local density, city status
 * and how common each variant already is. Last, it tries to place the chosen asset facing that
 * sidewalk. Placement checks terrain, region, the facade's road and existing buildings, and it may
 * replace buildings whose combined house population is lower. OnInitialize fills _spawnInfos, and
 * _probabilities is a scratch list reused across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tracks.Roads;

namespace QuateRel.Cities
{
    public class CityBuildingSpawner : LazyManager<CityBuildingSpawner>
    {
        private CityBuildingSpawnInfo[] _spawnInfos;

        /// <summary>
        /// The distance from the center, measured in city radii with the radius floored at 1, goes
        /// through a configured curve. That value is then scaled by population: InverseLerp gives 0
        /// at 250 people or fewer, 0.5 at 1375 and 1 at 2500 or more. The product is clamped to
        /// 0..1.
        /// </summary>
        public float GetDensity(City city, Xz xz)
        {
            return Mathf.Clamp01(R.Prefabs.DistanceToDensity.Value.Evaluate(Xz.Distance(city.Position, xz) / Mathf.Max(city.Radius, 1f)) * Mathf.InverseLerp(250f, 2500f, city.Population));
        }

        public bool SpawnBuilding(City city, CityRoadCollection cityRoads, CityBuildingCollection cityBuildings, QuickRandom random, int attempts, out int attempt)
        {
            // On success attempt holds the 1-based number of the try that worked. If every try
            // fails it ends at attempts + 1.
            for (attempt = 1; attempt <= attempts; ++attempt)
            {
                if (SpawnBuilding(city, cityRoads, cityBuildings, random))
                    return true;
            }
            return false;
        }

        public bool SpawnBuilding(City city, CityRoadCollection cityRoads, CityBuildingCollection cityBuildings, QuickRandom random)
        {
            // Density is sampled at the sidewalk cell. Each step short-circuits, so a failed
            // sidewalk search skips variant selection.
            if (TryGetSidewalk(city, cityRoads, cityBuildings, random, out var road, out var sidewalk) && TryGetSpawnInfo(city, cityBuildings, random, GetDensity(city, (Xz)sidewalk.GetPosition(road.Position)), out var variant) && TrySpawnBuilding<Building>(city, cityBuildings, random, road, sidewalk, variant.Building.AssetId, variant.LiveryName, variant.Spacing, out var _))
                return true;
            return false;
        }

        public bool TryGetSidewalk(City city, CityRoadCollection cityRoads, CityBuildingCollection cityBuildings, QuickRandom random, out Road road, out OffsetDirection sidewalk)
        {
            // The search starts at a random road and a random sidewalk on it and wraps with
            // modulo, so every sidewalk is visited once in a rotated order. The single-cell
            // CanBuild used here does not ignore obsolescence, so any non-plant building in the
            // facing cell must be obsolete.
            var roadOffset = random.RangeInt(0, cityRoads.Count);
            for (var i = 0; i < cityRoads.Count; ++i)
            {
                var candidate = cityRoads[(i + roadOffset) % cityRoads.Count];
                var sidewalks = candidate.GetSidewalks();
                var sidewalkOffset = random.RangeInt(0, sidewalks.Length);
                for (var j = 0; j < sidewalks.Length; ++j)
                {
                    var offsetDirection = sidewalks[(j + sidewalkOffset) % sidewalks.Length];
                    if (!CanBuild(city, cityBuildings, offsetDirection.GetOppositePosition(candidate.Position)))
                        continue;
                    road = candidate;
                    sidewalk = offsetDirection;
                    return true;
                }
            }
            road = null;
            sidewalk = new OffsetDirection();
            return false;
        }

        public bool TrySpawnBuilding<T>(City city, CityBuildingCollection cityBuildings, QuickRandom random, Road road, OffsetDirection sidewalk, int assetId, string liveryName, int spacing, out T building) where T : Building
        {
            // Roads belonging to bridges or tunnels are refused. Only the four horizontal unit
            // directions map to a rotation.
            if (CheckRoad(road) && TryGetRotation(sidewalk.Direction, out var rotation))
            {
                var rotatedAsset = BuildingManager.Current.GetRotatedAsset<T>(assetId, rotation);
                using (var facades = rotatedAsset.TakeFacades())
                {
                    var facade = facades.Random(random);
                    // The base position is the cell across the sidewalk, moved back by the facade
                    // offset. It is tried shifted 2, 1, then 0 cells toward the city center, and
                    // the first shift that passes every check wins. The facade stays the same for
                    // all shifts.
                    for (var shift = 2; shift >= 0; --shift)
                    {
                        var position = sidewalk.GetOppositePosition(road.Position) - facade.Offset;
                        position += GetOffsetDirection(city, position, rotation) * shift;
                        if (CheckFacade(facade, position) && !BuildingHelper.TooClose(rotatedAsset.AssetId, rotatedAsset.Size, position, spacing))
                        {
                            using (var list = PooledUniqueList<Building>.Take())
                            {
                                // Stores ignore obsolescence, so they may replace any of this
                                // city's buildings that are not roads, stores, city halls or
                                // company-owned, whether obsolete or not.
                                if (CanBuild(city, cityBuildings, position, rotatedAsset.Size, rotatedAsset is Store, list))
                                {
                                    var replacedPopulation = 0;
                                    foreach (var existing in list)
                                    {
                                        if (existing is House existingHouse)
                                            replacedPopulation += existingHouse.Population;
                                    }
                                    // A non-house asset gets int.MaxValue, so it always beats the
                                    // replaced population. A house gets its capacity times a
                                    // random 0.5..1, and at least 1 when capacity is positive:
                                    // capacity 10 and a roll of 0.73 give 7.
                                    var population = int.MaxValue;
                                    if (rotatedAsset is House houseAsset)
                                        population = Mathf.Max(Mathf.RoundToInt(houseAsset.SharedData.Capacity * random.RangeFloat(0.5f, 1f)), houseAsset.SharedData.Capacity > 0 ? 1 : 0);
                                    // The new building must hold more people than the houses it
                                    // replaces: 7 against 8 is refused, except on a 0.1% chance.
                                    if (population > replacedPopulation || random.UnitFloat() < 0.001f)
                                    {
                                        foreach (var existing in list)
                                            existing.Remove(true);
                                        building = UnityEngine.Object.Instantiate(rotatedAsset);
                                        building.City = city;
                                        building.LiveryName = liveryName;
                                        FlattenHelper.Flatten(position, building.Size);
                                        building.Build(position);
                                        if (building is House house)
                                            house.Population = population;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            building = default;
            return false;
        }

        protected override void OnInitialize()
        {
            // _spawnInfos stays null until this runs, and TryGetSpawnInfo iterates it directly.
            _spawnInfos = AssetLibrary.Current.GetAll<CityBuildingSpawnInfo>().ToArray();
        }

        private bool CanBuild(City city, CityBuildingCollection cityBuildings, Xyz position, Xyz size, bool ignoreObsolescence, UniqueList<Building> buildingsToRemove)
        {
            // Every cell of the footprint box is checked. Bottom-layer cells also need an allowed
            // region and a surface within 3 of the ground level, which is one below the base: base
            // Y 10 gives ground 9, so surface heights 6 to 12 pass. The voxel under the cell must
            // also not be liquid.
            for (var y = position.Y; y < position.Y + size.Y; ++y)
            {
                for (var x = position.X; x < position.X + size.X; ++x)
                {
                    for (var z = position.Z; z < position.Z + size.Z; ++z)
                    {
                        var xyz = new Xyz(x, y, z);
                        if (y == position.Y)
                        {
                            var xz = new Xz(x, z);
                            if (!CheckRegion(city, xz))
                                return false;
                            var surface = WorldManager.Current.GetSurface(xz);
                            var groundY = position.Y - 1;
                            if (Mathf.Abs(groundY - surface.Y) > 3 || !FlattenHelper.CanFlatten(surface, groundY))
                                return false;
                            if (WorldManager.Current.GetVoxel(new Xyz(x, position.Y - 1, z)).IsLiquid)
                                return false;
                        }
                        if (!CanBuild(city, cityBuildings, xyz, ignoreObsolescence, buildingsToRemove))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Plants never block and are not queued for removal. Roads, stores, city halls, other
        /// cities' buildings and company-owned buildings always block. Anything else blocks unless
        /// obsolescence is ignored or the collection marks it obsolete. Buildings that pass are
        /// added to buildingsToRemove when a list is given.
        /// </summary>
        private bool CanBuild(City city, CityBuildingCollection cityBuildings, Xyz xyz, bool ignoreObsolescence = false, UniqueList<Building> buildingsToRemove = null)
        {
            using (var buildings = WorldManager.Current.TakeBuildings<Building>(xyz))
            {
                foreach (var building in buildings)
                {
                    if (!(building is Plant))
                    {
                        if (building is Road || building is Store || building is CityHall || building.City != city || building.Company != null || !ignoreObsolescence && !cityBuildings.IsObsolete(building))
                            return false;
                        buildingsToRemove?.Add(building);
                    }
                }
            }
            return true;
        }

        private bool CheckFacade(OffsetDirection facade, Xyz position)
        {
            // The facade passes only if the cell beyond it is a road that has a sidewalk at
            // exactly that cell, pointing opposite to the facade.
            var xyz = facade.GetOppositePosition(position);
            var building = BuildingHelper.GetBuilding<Road>(xyz);
            if (building != null)
            {
                foreach (var sidewalk in building.GetSidewalks())
                {
                    if (sidewalk.IsOpposite(facade) && sidewalk.GetPosition(building.Position) == xyz)
                        return true;
                }
            }
            return false;
        }

        private bool CheckRegion(City city, Xz xz)
        {
            var region = RegionManager.Current.GetRegion(xz);
            // A city in an unlocked region may build in any unlocked region. A city in a region in
            // any other state must stay inside its own region.
            if (city.Region.State == RegionState.Unlocked)
            {
                if (region.State != RegionState.Unlocked)
                    return false;
            }
            else if (region != city.Region)
                return false;
            return true;
        }

        private bool CheckRoad(Road road)
        {
            if (road.Parent is RoadBridge || road.Parent is RoadTunnel)
                return false;
            return true;
        }

        /// <summary>
        /// Returns how far value lies outside [min, max], or 0 inside it: min 0.2, max 0.5 and
        /// value 0.7 give 0.2.
        /// </summary>
        private float GetDistance(float min, float max, float value)
        {
            if (value < min)
                return min - value;
            if (value > max)
                return value - max;
            return 0f;
        }

        private Xyz GetOffsetDirection(City city, Xyz position, BuildingRotation rotation)
        {
            // Rotations 90 and 270 shift along Z, and 0 and 180 shift along X, each toward the
            // city center. When the center is on the same coordinate, the shift is -1.
            if (!rotation.Is0Or180())
                return new Xyz(0, 0, city.Position.Z > position.Z ? 1 : -1);
            return new Xyz(city.Position.X > position.X ? 1 : -1, 0, 0);
        }

        private bool TryGetRotation(Xyz direction, out BuildingRotation rotation)
        {
            var xz = (Xz)direction;
            if (xz == new Xz(0, -1))
            {
                rotation = BuildingRotation.Rotate0;
                return true;
            }

            if (xz == new Xz(-1, 0))
            {
                rotation = BuildingRotation.Rotate90;
                return true;
            }

            if (xz == new Xz(0, 1))
            {
                rotation = BuildingRotation.Rotate180;
                return true;
            }

            if (xz == new Xz(1, 0))
            {
                rotation = BuildingRotation.Rotate270;
                return true;
            }
            rotation = BuildingRotation.Rotate0;
            return false;
        }
        
        /// <summary>
        /// The finally block in TryGetSpawnInfo empties this list, so no entries carry over between
        /// calls, even after an exception.
        /// </summary>
        private readonly List<ValueProbability<CityBuildingSpawnInfo>> _probabilities = new List<ValueProbability<CityBuildingSpawnInfo>>();

        private bool TryGetSpawnInfo(City city, CityBuildingCollection cityBuildings, QuickRandom random, float density, out CityBuildingSpawnInfo result)
        {
            try
            {
                var status01 = city.GetStatus01();
                foreach (var spawnInfo in _spawnInfos)
                {
                    // Before the city has a city hall, only city hall variants qualify, and
                    // afterwards city halls are excluded. The variant's tag must also be among the
                    // region biome's tags.
                    if (city.CityHall == null == (spawnInfo.Building is CityHall) && city.Region.Biome.Tags.Contains(spawnInfo.Tag))
                    {
                        var count = cityBuildings.GetCount(spawnInfo.Building.AssetId, spawnInfo.Building.LiveryName);
                        // shareFactor reaches 0 once the variant's share of the city equals its
                        // Probability: 10 of 100 buildings with Probability 0.2 give 1 - 0.1 / 0.2
                        // = 0.5.
                        var shareFactor = 1f - Mathf.Clamp01(count / Mathf.Max(cityBuildings.Count, 1f) / spawnInfo.Probability);
                        var densityFactor = 1f - GetDistance(spawnInfo.MinDensity, spawnInfo.MaxDensity, density);
                        var statusFactor = 1f - GetDistance(spawnInfo.MinStatus, spawnInfo.MaxStatus, status01);
                        // Each factor is raised to a power and floored at 0.001, so no eligible
                        // variant gets zero weight. Status is penalized hardest (power 16), then
                        // density (8), then share (4). Share 0.5 and density factor 0.8 give terms
                        // of 0.0625 and about 0.168.
                        var probability = spawnInfo.Probability * Mathf.Max(Mathf.Pow(shareFactor, 4f), 0.001f) * Mathf.Max(Mathf.Pow(densityFactor, 8f), 0.001f) * Mathf.Max(Mathf.Pow(statusFactor, 16f), 0.001f);
                        _probabilities.Add(new ValueProbability<CityBuildingSpawnInfo>(spawnInfo, probability));
                    }
                }
                if (_probabilities.Count > 0)
                {
                    result = random.FromProbability(_probabilities);
                    return true;
                }
            }
            finally
            {
                _probabilities.Clear();
            }
            result = null;
            return false;
        }
    }
}
