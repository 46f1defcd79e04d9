/*
 * Placement checks for buildings, city buildings, city roads and plants over a box of cells. Each
 * method visits every cell from position up to position+size. On the bottom layer it applies the
 * region rule, then checks the ground height, or for roads whether FlattenHelper can level it, and
 * checks that the voxel below is not liquid. On every layer it rejects cells occupied by buildings
 * other than plants; for plants, any building blocks. When size has a zero component the loops
 * visit no cells, so only the region of position is checked.
 */
using System.Collections.Generic;
using QuateRel.Buildings;

namespace QuateRel
{
    public static class CanBuildHelper
    {
        /// <summary>
        /// Buildings in whiteList do not block. Columns present in xzToHeight use that height
        /// instead of WorldManager.GetHeight.
        /// </summary>
        public static bool CanBuild(Xyz position, Xyz size, UniqueList<Building> whiteList = null, bool ignoreRegions = false, Dictionary<Xz, int> xzToHeight = null)
        {
            var max = position + size;
            for (int y = position.Y; y < max.Y; y++)
            {
                for (int x = position.X; x < max.X; x++)
                {
                    for (int z = position.Z; z < max.Z; z++)
                    {
                        if (y == position.Y)
                        {
                            var xz = new Xz(x, z);
                            if (!CheckRegion(xz, ignoreRegions))
                            {
                                return false;
                            }
                            if (xzToHeight == null || !xzToHeight.TryGetValue(xz, out int height))
                            {
                                height = Manager<WorldManager>.Current.GetHeight(xz);
                            }
                            // Ground must sit exactly one below the base: with position.Y 10,
                            // every column needs height 9, and ground that is higher or lower
                            // fails.
                            if (height != position.Y - 1)
                            {
                                return false;
                            }
                            if (Manager<WorldManager>.Current.GetVoxel(new Xyz(x, position.Y - 1, z)).IsLiquid)
                            {
                                return false;
                            }
                        }
                        // Plants never block a building, and neither do whitelisted buildings.
                        if (BuildingHelper.ContainsBuildingsExcept<Plant>(new Xyz(x, y, z), whiteList))
                        {
                            return false;
                        }
                    }
                }
            }
            // An empty box skips the loops, so the region of its anchor column is checked here.
            if (size.ContainsZero() && !CheckRegion((Xz)position, ignoreRegions))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as CanBuild, but with the city region rule and without a whitelist or height
        /// overrides.
        /// </summary>
        public static bool CanBuildCityBuilding(Xyz position, Xyz size, Region cityRegion)
        {
            var max = position + size;
            for (int y = position.Y; y < max.Y; y++)
            {
                for (int x = position.X; x < max.X; x++)
                {
                    for (int z = position.Z; z < max.Z; z++)
                    {
                        if (y == position.Y)
                        {
                            var xz = new Xz(x, z);
                            if (!CheckCityRegion(xz, cityRegion))
                            {
                                return false;
                            }
                            if (Manager<WorldManager>.Current.GetHeight(xz) != position.Y - 1)
                            {
                                return false;
                            }
                            if (Manager<WorldManager>.Current.GetVoxel(new Xyz(x, position.Y - 1, z)).IsLiquid)
                            {
                                return false;
                            }
                        }
                        if (BuildingHelper.ContainsBuildingsExcept<Plant>(new Xyz(x, y, z)))
                        {
                            return false;
                        }
                    }
                }
            }
            if (size.ContainsZero() && !CheckCityRegion((Xz)position, cityRegion))
            {
                return false;
            }
            return true;
        }

        public static bool CanBuildCityRoad(Xyz position, Xyz size, Region cityRegion)
        {
            var max = position + size;
            for (int y = position.Y; y < max.Y; y++)
            {
                for (int x = position.X; x < max.X; x++)
                {
                    for (int z = position.Z; z < max.Z; z++)
                    {
                        if (y == position.Y)
                        {
                            if (!CheckCityRegion(new Xz(x, z), cityRegion))
                            {
                                return false;
                            }
                            // Roads accept uneven ground as long as it can be flattened to
                            // position.Y - 1.
                            if (!FlattenHelper.CanFlatten(new Xz(x, z), position.Y - 1))
                            {
                                return false;
                            }
                            if (Manager<WorldManager>.Current.GetVoxel(new Xyz(x, position.Y - 1, z)).IsLiquid)
                            {
                                return false;
                            }
                        }
                        if (BuildingHelper.ContainsBuildingsExcept<Plant>(new Xyz(x, y, z)))
                        {
                            return false;
                        }
                    }
                }
            }
            if (size.ContainsZero() && !CheckCityRegion((Xz)position, cityRegion))
            {
                return false;
            }
            return true;
        }

        public static bool CanBuildPlant(Xyz position, Xyz size, bool ignoreRegions = false)
        {
            var max = position + size;
            for (int y = position.Y; y < max.Y; y++)
            {
                for (int x = position.X; x < max.X; x++)
                {
                    for (int z = position.Z; z < max.Z; z++)
                    {
                        if (y == position.Y)
                        {
                            var xz = new Xz(x, z);
                            if (!CheckRegion(xz, ignoreRegions))
                            {
                                return false;
                            }
                            if (Manager<WorldManager>.Current.GetHeight(xz) != position.Y - 1)
                            {
                                return false;
                            }
                            if (Manager<WorldManager>.Current.GetVoxel(new Xyz(x, position.Y - 1, z)).IsLiquid)
                            {
                                return false;
                            }
                        }
                        // Plants are blocked by every building, other plants included.
                        if (BuildingHelper.ContainsBuildings(new Xyz(x, y, z)))
                        {
                            return false;
                        }
                    }
                }
            }
            if (size.ContainsZero() && !CheckRegion((Xz)position, ignoreRegions))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For an unlocked city region, any unlocked column passes. Otherwise the column's region
        /// must equal the city region.
        /// </summary>
        private static bool CheckCityRegion(Xz xz, Region cityRegion)
        {
            var region = Manager<RegionManager>.Current.GetRegion(xz);
            if (cityRegion.State == RegionState.Unlocked)
            {
                if (region.State != RegionState.Unlocked)
                {
                    return false;
                }
            }
            else if (region != cityRegion)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ignoreRegions skips the unlock check entirely.
        /// </summary>
        private static bool CheckRegion(Xz xz, bool ignoreRegions) => ignoreRegions || Manager<RegionManager>.Current.IsUnlocked(xz);
    }
}
