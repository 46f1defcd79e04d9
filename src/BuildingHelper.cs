/*
 * Static queries and edits over the building grid held by WorldManager. They answer which
 * buildings occupy a cell and whether any fall outside given types or asset ids, and they measure
 * grid distances between boxes, turn footprints by a rotation and remove buildings. Most cell
 * queries fill a pooled list through GetBuildingList and pass it to an overload that takes a list,
 * so a caller that already holds a list can skip the lookup. GetBuildings returns null, a single
 * Building or a List<Building>, and GetBuilding and RemoveBuildings handle all three. The static
 * buffers are scratch space shared between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel
{
    public static class BuildingHelper
    {
        /// <summary>
        /// Result buffer for OverlapBoxNonAlloc in TooClose; hits beyond its 8192 slots are not
        /// returned.
        /// </summary>
        private static readonly Collider[] _colliders = new Collider[8192];

        /// <summary>
        /// Scratch for CalcExplicitPositions: the set drops duplicate cells and the list keeps them
        /// in first-seen order.
        /// </summary>
        private static readonly HashSet<Xz> _hashSet = new HashSet<Xz>();

        private static readonly List<Xz> _list = new List<Xz>();

        /// <summary>
        /// Returns the distinct footprint cells hit by mesh vertices. Each vertex is shifted by
        /// half the size on X and Z, so a mesh centred on the origin lands on 0..size. With size
        /// 4x4 the offset is (2,0,2): vertex (-2,0,1) becomes (0,0,3) and is kept, while (2,0,0)
        /// becomes (4,0,2) and is dropped because X must be below 4.
        /// </summary>
        public static Xz[] CalcExplicitPositions(Mesh mesh, Xyz size)
        {
            var offset = new Vector3(size.X / 2f, 0, size.Z / 2f);
            foreach (var vertex in mesh.vertices)
            {
                var xz = new Xz(vertex + offset);
                if (xz.X >= 0 && xz.X < size.X && xz.Z >= 0 && xz.Z < size.Z)
                {
                    if (_hashSet.Add(xz))
                    {
                        _list.Add(xz);
                    }
                }
            }
            // The result is copied out before clearing so the shared scratch is empty for the next
            // call.
            var result = _list.ToArray();
            _hashSet.Clear();
            _list.Clear();
            return result;
        }

        public static bool ContainsBuildings(Xyz xyz)
        {
            using var list = PooledList<Building>.Take();
            Manager<WorldManager>.Current.GetBuildingList(xyz, list);
            return list.Count > 0;
        }

        public static bool ContainsBuildingsExcept(Xyz xyz, int assetId)
        {
            using var list = PooledList<Building>.Take();
            Manager<WorldManager>.Current.GetBuildingList(xyz, list);
            return ContainsBuildingsExcept(list, assetId);
        }

        /// <summary>
        /// Returns true at the first building whose Id differs from assetId; an empty list gives
        /// false.
        /// </summary>
        public static bool ContainsBuildingsExcept(List<Building> buildings, int assetId)
        {
            Counters.ContainsBuildingsExcept++;
            for (int i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].Id != assetId)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ContainsBuildingsExcept<T>(Xyz xyz, UniqueList<Building> whiteList = null, List<Building> result = null)
            where T : Building
        {
            using var list = PooledList<Building>.Take();
            Manager<WorldManager>.Current.GetBuildingList(xyz, list);
            return ContainsBuildingsExcept<T>(list, whiteList, result);
        }

        /// <summary>
        /// Looks for buildings that are neither T nor in whiteList, and a null whiteList excuses
        /// nothing. With result null it stops at the first such building. Otherwise it adds every
        /// such building to result without duplicates and reports whether any was found.
        /// </summary>
        public static bool ContainsBuildingsExcept<T>(List<Building> buildings, UniqueList<Building> whiteList, List<Building> result = null) 
            where T : Building
        {
            Counters.ContainsBuildingsExceptT++;
            bool result2 = false;
            for (int i = 0; i < buildings.Count; i++)
            {
                if (!(buildings[i] is T))
                {
                    if (whiteList == null || !whiteList.Contains(buildings[i]))
                    {
                        if (result == null)
                        {
                            return true;
                        }
                        result.SlowUniqueAdd(buildings[i]);
                        result2 = true;
                    }
                }
            }
            return result2;
        }

        public static bool ContainsBuildingsExcept<T1, T2>(Xyz xyz)
            where T1 : Building
            where T2 : Building
        {
            using var list = PooledList<Building>.Take();
            Manager<WorldManager>.Current.GetBuildingList(xyz, list);
            return ContainsBuildingsExcept<T1, T2>(list);
        }

        /// <summary>
        /// True if any building is neither T1 nor T2; an empty list gives false.
        /// </summary>
        public static bool ContainsBuildingsExcept<T1, T2>(List<Building> buildings)
            where T1 : Building
            where T2 : Building
        {
            Counters.ContainsBuildingsExceptT1T2++;
            for (int i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i];
                if (!(building is T1) && !(building is T2))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first building of type T, in list order, or null when the cell is empty or
        /// holds no T.
        /// </summary>
        public static T GetBuilding<T>(Xyz xyz)
            where T : Building
        {
            Counters.GetBuildingT++;
            var result = Manager<WorldManager>.Current.GetBuildings(xyz);
            if (result == null)
            {
                return default(T);
            }
            var building = result as Building;
            if (building != null)
            {
                if (building is T)
                {
                    return (T)building;
                }
            }
            else if (result is List<Building> buildings)
            {
                foreach (var item in buildings)
                {
                    if (item is T)
                    {
                        return (T)item;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Gap between two boxes: for each axis, the empty space between the two ranges, zero when
        /// they touch or overlap, then the largest of the three. With X ranges starting at 0 and 5,
        /// both of size 2, the X gap is 5-(0+2)=3.
        /// </summary>
        public static int GetDistance(Xyz position1, Xyz size1, Xyz position2, Xyz size2)
        {
            int x = GetDistance(position1.X, size1.X, position2.X, size2.X);
            int y = GetDistance(position1.Y, size1.Y, position2.Y, size2.Y);
            int z = GetDistance(position1.Z, size1.Z, position2.Z, size2.Z);
            return Mathf.Max(Mathf.Max(x, y), z);
        }

        /// <summary>
        /// Same as GetDistance, but an axis where the boxes overlap gives a negative depth. Ranges
        /// [0,4) and [2,5) give 2-4=-2.
        /// </summary>
        public static int GetDistanceSigned(Xyz position1, Xyz size1, Xyz position2, Xyz size2)
        {
            int x = GetDistanceSigned(position1.X, size1.X, position2.X, size2.X);
            int y = GetDistanceSigned(position1.Y, size1.Y, position2.Y, size2.Y);
            int z = GetDistanceSigned(position1.Z, size1.Z, position2.Z, size2.Z);
            return Mathf.Max(Mathf.Max(x, y), z);
        }

        /// <summary>
        /// Abs turns the rotated extents back into positive sizes.
        /// </summary>
        public static Xyz GetSize(Xyz size, BuildingRotation rotation) => size.Rotate(rotation, default(Xyz)).Abs();

        /// <summary>
        /// Shift that keeps a rotated footprint in non-negative local space. The far corner (size -
        /// One) is rotated, and each negative component is negated into a positive offset;
        /// non-negative components give no shift.
        /// </summary>
        public static Xyz GetTranslation(Xyz size, BuildingRotation rotation)
        {
            var toLocalTranslation = (size - Xyz.One).Rotate(rotation, default(Xyz));
            return -Xyz.Min(toLocalTranslation, default(Xyz));
        }

        public static void RemoveAllBuildings(Xyz xyz)
        {
            Counters.RemoveAllBuildings++;
            // With T as Building and except false, every building in the cell is removed.
            RemoveBuildings<Building>(xyz, false);
        }

        public static void RemoveBuildings<T>(Xyz xyz)
            where T : Building
        {
            Counters.RemoveBuildings++;
            RemoveBuildings<T>(xyz, false);
        }

        /// <summary>
        /// Passes except true, so buildings that are not T are removed and those of type T are
        /// kept.
        /// </summary>
        public static void RemoveBuildingsExcept<T>(Xyz xyz)
            where T : Building
        {
            Counters.RemoveBuildingsExcept++;
            RemoveBuildings<T>(xyz, true);
        }

        /// <summary>
        /// True if a built building with the same asset id lies closer than spacing to the proposed
        /// footprint. Spacing below 1 turns the check off. Physics gathers candidates from a box at
        /// the footprint centre, and GetDistance decides. For size 2x3 and spacing 4, the
        /// horizontal half-extent is 3*1.5+4=8.5.
        /// </summary>
        public static bool TooClose(int assetId, Xyz size, Xyz position, int spacing)
        {
            if (spacing < 1)
            {
                return false;
            }
            var center = new Vector3(position.X + size.X / 2f, 0, position.Z + size.Z / 2f);
            float boxSize = Mathf.Max(size.X, size.Z) * 1.5f + spacing;
            var extents = new Vector3(boxSize, 31, boxSize);
            int count = Physics.OverlapBoxNonAlloc(center, extents, _colliders, Quaternion.identity, 1024);
            for (int i = 0; i < count; i++)
            {
                var building = _colliders[i].GetComponent<Building>();
                // Releases the slot so the shared buffer does not keep the collider once it has
                // been read.
                _colliders[i] = null;
                if (building != null && building.AssetId == assetId && building.IsBuilt && GetDistance(position, size, building.Position, building.Size) < spacing)
                {
                    return true;
                }
            }
            return false;
        }

        public static Xz TranslatePoint(Xyz size, Xz point, BuildingRotation rotation) => point.Rotate(rotation, (Xz)GetTranslation(size, rotation));

        /// <summary>
        /// Orders the two intervals by start, then measures from the end of the first to the start
        /// of the second, floored at zero. Inputs (5,2) and (0,2) are swapped, giving 5-(0+2)=3.
        /// </summary>
        private static int GetDistance(int position1, int size1, int position2, int size2)
        {
            if (position1 > position2)
            {
                Helper.Swap(ref position1, ref position2);
                Helper.Swap(ref size1, ref size2);
            }
            return Mathf.Max(position2 - (position1 + size1), 0);
        }

        private static int GetDistanceSigned(int position1, int size1, int position2, int size2)
        {
            if (position1 > position2)
            {
                Helper.Swap(ref position1, ref position2);
                Helper.Swap(ref size1, ref size2);
            }
            return position2 - (position1 + size1);
        }

        /// <summary>
        /// (building is T) XOR except picks what goes: except false removes buildings of type T,
        /// and except true removes all others. Removal goes through Root, so the whole building is
        /// taken away.
        /// </summary>
        private static void RemoveBuildings<T>(Xyz xyz, bool except)
            where T : Building
        {
            var result = Manager<WorldManager>.Current.GetBuildings(xyz);
            if (result == null)
            {
                return;
            }
            var building = result as Building;
            if (!ReferenceEquals(building, null))
            {
                if (building is T ^ except)
                {
                    building.Root.Remove();
                }
            }
            else if (result is List<Building> buildings)
            {
                // Walks a pooled copy, not the list from GetBuildings, so removals during the loop
                // do not alter the sequence being iterated.
                using var list = PooledList<Building>.Take();
                list.AddRange(buildings);
                foreach (var item in list)
                {
                    // Unlike the single-building branch, buildings that are not yet built are
                    // skipped here.
                    if (item.IsBuilt && item is T ^ except)
                    {
                        item.Root.Remove();
                    }
                }
            }
        }
    }
}
