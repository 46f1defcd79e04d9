/*
 * Draws an outlined selection on the terrain surface through one bordered voxel selection. It
 * handles three kinds of input: a list of cells in one color, a square cursor, and building
 * ghosts. For ghosts, each footprint is grown by one cell on every side and each grown cell is
 * weighted by how crowded its neighbourhood is. Valid and invalid ghosts are merged per cell by
 * weight, with valid ghosts going first. Every public select call clears its buffers and the
 * previous outline before drawing.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public class OuterAreaSelection
    {
        /// <summary>
        /// _areaList and _colors are parallel: entry i of one pairs with entry i of the other, and
        /// _areaHashSet holds the same cells for membership checks by the surface drawer.
        /// </summary>
        private readonly HashSet<Xz> _areaHashSet = new HashSet<Xz>();
        private readonly List<Xz> _areaList = new List<Xz>();
        private readonly List<Color> _colors = new List<Color>();

        /// <summary>
        /// Holds the winning color and weight per cell across both ghost groups. _hashSet and _list
        /// are scratch space for one group's grown footprint, and _list keeps the first-seen order
        /// without duplicates.
        /// </summary>
        private readonly Dictionary<Xz, ColorWeight> _dictionary = new Dictionary<Xz, ColorWeight>();
        private readonly HashSet<Xz> _hashSet = new HashSet<Xz>();
        private readonly List<Xz> _list = new List<Xz>();
        private readonly BorderedVoxelSelection _voxelSelection;

        public OuterAreaSelection()
        {
            _voxelSelection = new BorderedVoxelSelection(R.Materials.OuterBorderedSelection, true);
        }

        public void Clear()
        {
            _voxelSelection.Clear();
        }

        public void Destroy()
        {
            _voxelSelection.Destroy();
        }

        public void SelectArea(UniqueList<Xz> positions, Color color)
        {
            _areaList.Clear();
            _areaHashSet.Clear();
            _colors.Clear();
            for (var i = 0; i < positions.Count; i++)
            {
                var xz = positions[i];
                _areaList.Add(xz);
                _areaHashSet.Add(xz);
                _colors.Add(color);
            }

            _voxelSelection.Clear();
            _voxelSelection.SelectAreaSurface(_areaList, _areaHashSet, _colors);
        }

        public void SelectCursor(Xz center, int halfSide)
        {
            // The rect is asymmetric around center: center (10,10) with halfSide 1 gives min (8,8)
            // and max (11,11).
            var xz = new Xz(halfSide);
            _voxelSelection.Clear();
            _voxelSelection.SelectRectSurface(new RectArea(center - xz * 2, center + xz),
                GameColors.GetBuildSelectionColor(true));
        }

        public void SelectCursor(Vector3 center, float halfSide)
        {
            var vector = new Vector3(halfSide, 0f, halfSide);
            // One extra cell is taken off the low side before rounding, so center (10.4,0,10.4)
            // with halfSide 1 gives a rounded min from 8.4 and a rounded max from 11.4.
            var min = (Xz) Xyz.Round(center - vector - new Vector3(1f, 0f, 1f));
            var max = (Xz) Xyz.Round(center + vector);
            _voxelSelection.Clear();
            _voxelSelection.SelectRectSurface(new RectArea(min, max), GameColors.GetBuildSelectionColor(true));
        }

        public void SelectGhost(Building ghost)
        {
            // Both pooled lists go back to the pool when the method exits. The second list is
            // passed empty, so only the valid color is drawn.
            using var pooledList = PooledList<Building>.Take();
            using var pooledList2 = PooledList<Building>.Take();
            pooledList.Add(ghost);
            SelectGhosts(pooledList, pooledList2);
        }

        public void SelectGhosts(List<Building> ghosts, List<Building> invalidGhosts = null)
        {
            _dictionary.Clear();
            _areaList.Clear();
            _areaHashSet.Clear();
            _colors.Clear();
            // Valid ghosts are captured first, so an invalid ghost only recolors a cell when its
            // weight there is strictly higher.
            SelectGhosts(ghosts, GameColors.GetBuildSelectionColor(true));
            SelectGhosts(invalidGhosts, GameColors.GetBuildSelectionColor(false));
            // Dictionary order is not fixed, but cells and colors are appended together, so they
            // stay paired.
            foreach (var keyValuePair in _dictionary)
            {
                _areaList.Add(keyValuePair.Key);
                _areaHashSet.Add(keyValuePair.Key);
                _colors.Add(keyValuePair.Value.Color);
            }

            _voxelSelection.Clear();
            _voxelSelection.SelectAreaSurface(_areaList, _areaHashSet, _colors);
        }

        private void Capture(Xz xz, Color color, int weight)
        {
            // A tie keeps the existing entry, so the group captured earlier wins on equal weight.
            if (!_dictionary.TryGetValue(xz, out var colorWeight) || colorWeight.Weight < weight)
            {
                _dictionary[xz] = new ColorWeight
                {
                    Color = color,
                    Weight = weight
                };
            }
        }

        private void SelectGhosts(List<Building> ghosts, Color color)
        {
            if (ghosts == null)
            {
                return;
            }

            _list.Clear();
            _hashSet.Clear();
            foreach (var building in ghosts)
            {
                using var pooledList = building.TakeXzPositions();
                foreach (var xz in pooledList)
                {
                    // Adds the 3x3 block around each footprint cell. Overlaps between cells or
                    // buildings are stored once.
                    for (var i = -1; i < 2; i++)
                    {
                        for (var j = -1; j < 2; j++)
                        {
                            var item = xz + new Xz(i, j);
                            if (_hashSet.Add(item))
                            {
                                _list.Add(item);
                            }
                        }
                    }
                }
            }

            foreach (var xz2 in _list)
            {
                // Counts the grown cells in the 3x3 block that includes the cell itself, giving a
                // range of 1 to 9. For a one-cell ghost the centre scores 9, an edge cell scores 6
                // and a corner scores 4.
                var num = 0;
                for (var k = -1; k < 2; k++)
                {
                    for (var l = -1; l < 2; l++)
                    {
                        if (_hashSet.Contains(xz2 + new Xz(k, l)))
                        {
                            num++;
                        }
                    }
                }

                Capture(xz2, color, num);
            }
        }

        /// <summary>
        /// Carries a color with the neighbourhood weight that won it.
        /// </summary>
        private struct ColorWeight
        {
            public Color Color { get; set; }

            public int Weight { get; set; }
        }
    }
}
