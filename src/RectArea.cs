/*
 * Represents an inclusive rectangle of integer X/Z grid cells, indexable in row-major order and
 * testable for containment.
 */
using UnityEngine;

namespace QuateRel
{
    public struct RectArea
    {
        /// <summary>
        /// Row-major: with a width of 3, index 5 gives (MinX + 2, MinZ + 1).
        /// </summary>
        public Xz this[int i] =>
            new Xz(MinX + i % _sizeX, MinZ + i / _sizeX);

        private readonly int _sizeX;
        private readonly int _sizeZ;

        public readonly int Count;
        public readonly int MinX;
        public readonly int MinZ;
        public readonly int MaxX;
        public readonly int MaxZ;

        public RectArea(Xz min, Xz max)
        {
            MinX = min.X;
            MinZ = min.Z;
            MaxX = max.X;
            MaxZ = max.Z;
            // Both bounds are inclusive, so min 0 and max 2 give a size of 3.
            _sizeX = MaxX - MinX + 1;
            _sizeZ = MaxZ - MinZ + 1;
            Count = _sizeX * _sizeZ;
        }

        /// <summary>
        /// Builds a square of side 2 * halfSide + 1 around the cell under the shifted centre;
        /// halfSide 2 gives 5 x 5 = 25 cells.
        /// </summary>
        public RectArea(Vector3 center, int halfSide)
        {
            center = center.InverseOrigin();
            // The int casts truncate toward zero rather than flooring, which matters for negative
            // coordinates.
            MinX = (int)center.x - halfSide;
            MinZ = (int)center.z - halfSide;
            MaxX = (int)center.x + halfSide;
            MaxZ = (int)center.z + halfSide;
            _sizeX = MaxX - MinX + 1;
            _sizeZ = MaxZ - MinZ + 1;
            Count = _sizeX * _sizeZ;
        }

        public bool Contains(Xz xz)
        {
            // Bounds are inclusive on every side, matching how the sizes are computed.
            return xz.X >= MinX && xz.X <= MaxX && xz.Z >= MinZ && xz.Z <= MaxZ;
        }
    }
}
