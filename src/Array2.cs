using System;

namespace QuateRel
{
    /// <summary>
    /// A 2D array over a rectangle that may start at any coordinate, stored flat with x varying
    /// fastest.
    /// </summary>
    public class Array2<T>
    {
        private readonly T[] _data;
        public readonly int OffsetX;
        public readonly int OffsetZ;
        public readonly int LengthX;
        public readonly int LengthZ;

        public T this[int x, int z]
        {
            get { return _data[GetIndex(x, z)]; }
            set { _data[GetIndex(x, z)] = value; }
        }

        public Array2(int offsetX, int offsetZ, int lengthX, int lengthZ)
        {
            OffsetX = offsetX;
            OffsetZ = offsetZ;
            LengthX = lengthX;
            LengthZ = lengthZ;
            // Indices run from the offset to offset plus length minus one along each axis.
            _data = new T[lengthX * lengthZ];
        }

        public void Initialize(Func<int, int, T> func)
        {
            for (var x = OffsetX; x < OffsetX + LengthX; x++)
            {
                for (var z = OffsetZ; z < OffsetZ + LengthZ; z++)
                {
                    this[x, z] = func(x, z);
                }
            }
        }

        private int GetIndex(int x, int z)
        {
            x -= OffsetX;
            z -= OffsetZ;

            // With offset (10, 20) and LengthX 4, cell (12, 21) maps to index 2 + 4 * 1 = 6.
            return x + (LengthX * z);
        }
    }
}
