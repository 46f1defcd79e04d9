/*
 * Collects the cells covered by boxes: each 3D cell once, in first-added order, and each ground
 * column with the lowest Y of any box over it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tools.Builder
{
    public class PositionCollection
    {
        /// <summary>
        /// Covers x and z from position up to but not including position plus size. For example,
        /// position (2,5,3) and size (2,1,1) add columns (2,3) and (3,3) with Y 5, and cells
        /// (2,5,3) and (3,5,3). A zero Y size still records the columns but no cells.
        /// </summary>
        public void Add(Xyz position, Xyz size)
        {
            for (int x = position.X; x < position.X + size.X; x++)
            {
                for (int z = position.Z; z < position.Z + size.Z; z++)
                {
                    AddXz(new Xz(x, z), position.Y);

                    for (int y = position.Y; y < position.Y + size.Y; y++)
                    {
                        AddXyz(new Xyz(x, y, z));
                    }
                }
            }
        }

        public void Clear()
        {
            _xzPositionToMinY.Clear();
            _xzPositions.Clear();
            _xyzPositions.Clear();
            _xyzPositionsHashSet.Clear();
        }

        /// <summary>
        /// Throws for a column that was never added.
        /// </summary>
        public int GetMinY(Xz xz)
        {
            return _xzPositionToMinY[xz];
        }

        /// <summary>
        /// Returns the cell one below the lowest Y; in the example above, column (2,3) gives
        /// (2,4,3).
        /// </summary>
        public Xyz GetTargetXyz(Xz xz)
        {
            return new Xyz(xz.X, _xzPositionToMinY[xz] - 1, xz.Z);
        }

        public ImmutableList<Xyz> GetXyzPositions()
        {
            return _xyzPositions.ToImmutableList();
        }

        public ImmutableList<Xz> GetXzPositions()
        {
            return _xzPositions.ToImmutableList();
        }

        private void AddXyz(Xyz xyz)
        {
            if (_xyzPositionsHashSet.Add(xyz))
            {
                _xyzPositions.Add(xyz);
            }
        }

        private void AddXz(Xz xz, int y)
        {
            if (_xzPositionToMinY.TryGetValue(xz, out int min))
            {
                _xzPositionToMinY[xz] = Mathf.Min(y, min);
            }
            else
            {
                _xzPositionToMinY[xz] = y;
                _xzPositions.Add(xz);
            }
        }

        private readonly List<Xyz> _xyzPositions = new List<Xyz>();
        private readonly HashSet<Xyz> _xyzPositionsHashSet = new HashSet<Xyz>();
        private readonly List<Xz> _xzPositions = new List<Xz>();
        private readonly Dictionary<Xz, int> _xzPositionToMinY = new Dictionary<Xz, int>();
    }
}
