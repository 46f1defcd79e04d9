using System;
using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Integer column coordinate on the ground plane: Xyz without its height. A mutable value type
    /// with value equality, used as a dictionary key for columns, regions and selections.
    /// </summary>
    public struct Xz : IEquatable<Xz>
    {
        public int X;
        public int Z;

        public Xz(int x, int z)
        {
            X = x;
            Z = z;
        }

        /// <summary>
        /// Sets both components to the same value.
        /// </summary>
        public Xz(int value) : this(value, value)
        {
        }

        /// <summary>
        /// The column that contains the point: X and Z are floored, Y is ignored.
        /// </summary>
        public Xz(Vector3 point)
        {
            X = Mathf.FloorToInt(point.x);
            Z = Mathf.FloorToInt(point.z);
        }

        public static Xz One => new Xz(1, 1);

        public static Xz Min(Xz a, Xz b)
        {
            return new Xz(Math.Min(a.X, b.X), Math.Min(a.Z, b.Z));
        }

        public static Xz Max(Xz a, Xz b)
        {
            return new Xz(Math.Max(a.X, b.X), Math.Max(a.Z, b.Z));
        }

        public static float Distance(Xz a, Xz b)
        {
            return (float)Math.Sqrt(SquaredDistance(a, b));
        }

        public static int SquaredDistance(Xz a, Xz b)
        {
            var x = a.X - b.X;
            var z = a.Z - b.Z;
            return x * x + z * z;
        }

        /// <summary>
        /// The voxel at the given height in this column.
        /// </summary>
        public Xyz WithY(int y) => new Xyz(X, y, Z);

        /// <summary>
        /// Turns the point clockwise about the origin (seen from above) by the rotation's quarter
        /// turns, then adds the translation: a quarter turn takes (x, z) to (z, -x).
        /// </summary>
        public Xz Rotate(BuildingRotation rotation, Xz translation)
        {
            Xz rotated;
            switch (rotation)
            {
                case BuildingRotation.Rotate90:
                    rotated = new Xz(Z, -X);
                    break;
                case BuildingRotation.Rotate180:
                    rotated = new Xz(-X, -Z);
                    break;
                case BuildingRotation.Rotate270:
                    rotated = new Xz(-Z, X);
                    break;
                default:
                    rotated = this;
                    break;
            }

            return rotated + translation;
        }

        public static Xz operator +(Xz a, Xz b) => new Xz(a.X + b.X, a.Z + b.Z);

        public static Xz operator -(Xz a, Xz b) => new Xz(a.X - b.X, a.Z - b.Z);

        public static Xz operator *(Xz a, int b) => new Xz(a.X * b, a.Z * b);

        /// <summary>
        /// Multiplies component by component.
        /// </summary>
        public static Xz operator *(Xz a, Xz b) => new Xz(a.X * b.X, a.Z * b.Z);

        /// <summary>
        /// Integer division truncates toward zero, as C# division does.
        /// </summary>
        public static Xz operator /(Xz a, int b) => new Xz(a.X / b, a.Z / b);

        /// <summary>
        /// A point on the ground plane: Y is 0.
        /// </summary>
        public static Vector3 operator /(Xz a, float b) => new Vector3(a.X / b, 0f, a.Z / b);

        public static bool operator ==(Xz a, Xz b) => a.Equals(b);

        public static bool operator !=(Xz a, Xz b) => !a.Equals(b);

        /// <summary>
        /// Puts the column at height 0.
        /// </summary>
        public static explicit operator Xyz(Xz xz) => new Xyz(xz.X, 0, xz.Z);

        /// <summary>
        /// The column's minimum corner on the ground plane, at height 0.
        /// </summary>
        public static implicit operator Vector3(Xz xz) => new Vector3(xz.X, 0f, xz.Z);

        /// <summary>
        /// Z becomes the vector's y, for 2D maths on the ground plane such as Rect.
        /// </summary>
        public static implicit operator Vector2(Xz xz) => new Vector2(xz.X, xz.Z);

        public bool Equals(Xz other)
        {
            return X == other.X && Z == other.Z;
        }

        public override bool Equals(object obj)
        {
            return obj is Xz other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (X * 73856093) ^ (Z * 83492791);
            }
        }

        public override string ToString()
        {
            return $"({X}, {Z})";
        }
    }
}
