using System;
using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Integer voxel coordinate. A mutable value type with value equality, so it serves as a
    /// dictionary key for voxels, chunks and building positions.
    /// </summary>
    public struct Xyz : IEquatable<Xyz>
    {
        public int X;
        public int Y;
        public int Z;

        public Xyz(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The voxel that contains the point: each coordinate is floored.
        /// </summary>
        public Xyz(Vector3 point)
        {
            X = Mathf.FloorToInt(point.x);
            Y = Mathf.FloorToInt(point.y);
            Z = Mathf.FloorToInt(point.z);
        }

        public static Xyz Zero => new Xyz(0, 0, 0);

        public static Xyz One => new Xyz(1, 1, 1);

        public static Xyz Up => new Xyz(0, 1, 0);

        /// <summary>
        /// Axis 0 is X, 1 is Y and 2 is Z; any other index throws.
        /// </summary>
        public int this[int axis]
        {
            get
            {
                switch (axis)
                {
                    case 0:
                        return X;
                    case 1:
                        return Y;
                    case 2:
                        return Z;
                    default:
                        throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (axis)
                {
                    case 0:
                        X = value;
                        break;
                    case 1:
                        Y = value;
                        break;
                    case 2:
                        Z = value;
                        break;
                    default:
                        throw new IndexOutOfRangeException();
                }
            }
        }

        public static Xyz Round(Vector3 vector)
        {
            return new Xyz(Mathf.RoundToInt(vector.x), Mathf.RoundToInt(vector.y), Mathf.RoundToInt(vector.z));
        }

        public static Xyz Ceil(Vector3 vector)
        {
            return new Xyz(Mathf.CeilToInt(vector.x), Mathf.CeilToInt(vector.y), Mathf.CeilToInt(vector.z));
        }

        public static Xyz Min(Xyz a, Xyz b)
        {
            return new Xyz(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
        }

        public static Xyz Max(Xyz a, Xyz b)
        {
            return new Xyz(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
        }

        public static float Distance(Xyz a, Xyz b)
        {
            var d = a - b;
            return (float)Math.Sqrt((double)d.X * d.X + (double)d.Y * d.Y + (double)d.Z * d.Z);
        }

        public Xyz WithX(int x) => new Xyz(x, Y, Z);

        public Xyz WithY(int y) => new Xyz(X, y, Z);

        public Xyz WithZ(int z) => new Xyz(X, Y, z);

        public Xz ToXz() => new Xz(X, Z);

        /// <summary>
        /// The voxel one above.
        /// </summary>
        public Xyz Above => new Xyz(X, Y + 1, Z);

        /// <summary>
        /// Centre of the voxel, or of a box whose size this is.
        /// </summary>
        public Vector3 Center => new Vector3(X + 0.5f, Y + 0.5f, Z + 0.5f);

        /// <summary>
        /// Centre of the voxel's bottom face.
        /// </summary>
        public Vector3 Origin => new Vector3(X + 0.5f, Y, Z + 0.5f);

        /// <summary>
        /// Footprint area of a size, X by Z.
        /// </summary>
        public int Area => X * Z;

        public int Volume => X * Y * Z;

        public bool ContainsZero() => X == 0 || Y == 0 || Z == 0;

        public Xyz Abs() => new Xyz(Math.Abs(X), Math.Abs(Y), Math.Abs(Z));

        /// <summary>
        /// Turns the point clockwise about the Y axis (seen from above) by the rotation's quarter
        /// turns, then adds the translation. A quarter turn takes forward (+Z) to right (+X):
        /// (x, z) becomes (z, -x).
        /// </summary>
        public Xyz Rotate(BuildingRotation rotation, Xyz translation)
        {
            var xz = new Xz(X, Z).Rotate(rotation, new Xz(translation.X, translation.Z));
            return new Xyz(xz.X, Y + translation.Y, xz.Z);
        }

        /// <summary>
        /// Size of a box after the rotation: a quarter or three-quarter turn swaps X and Z.
        /// </summary>
        public Xyz RotateSize(BuildingRotation rotation)
        {
            return rotation == BuildingRotation.Rotate90 || rotation == BuildingRotation.Rotate270
                ? new Xyz(Z, Y, X)
                : this;
        }

        public static Xyz operator +(Xyz a, Xyz b) => new Xyz(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Xyz operator -(Xyz a, Xyz b) => new Xyz(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Xyz operator -(Xyz a) => new Xyz(-a.X, -a.Y, -a.Z);

        public static Xyz operator *(Xyz a, int b) => new Xyz(a.X * b, a.Y * b, a.Z * b);

        /// <summary>
        /// Integer division truncates toward zero, as C# division does.
        /// </summary>
        public static Xyz operator /(Xyz a, int b) => new Xyz(a.X / b, a.Y / b, a.Z / b);

        public static Vector3 operator /(Xyz a, float b) => new Vector3(a.X / b, a.Y / b, a.Z / b);

        public static bool operator ==(Xyz a, Xyz b) => a.Equals(b);

        public static bool operator !=(Xyz a, Xyz b) => !a.Equals(b);

        /// <summary>
        /// Drops Y, so a voxel converts to its column.
        /// </summary>
        public static implicit operator Xz(Xyz xyz) => new Xz(xyz.X, xyz.Z);

        /// <summary>
        /// The voxel's minimum corner in world space.
        /// </summary>
        public static implicit operator Vector3(Xyz xyz) => new Vector3(xyz.X, xyz.Y, xyz.Z);

        public bool Equals(Xyz other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public override bool Equals(object obj)
        {
            return obj is Xyz other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Large odd multipliers spread neighbouring voxels over the hash range.
            unchecked
            {
                return (X * 73856093) ^ (Y * 19349663) ^ (Z * 83492791);
            }
        }

        public override string ToString()
        {
            return $"({X}, {Y}, {Z})";
        }
    }
}
