/*
 * Splits a vector's x and z components into two axis directions, ranking the longer one as
 * primary, and compares and hashes directions by axis and length together.
 */
using System;
using UnityEngine;

namespace QuateRel
{
    public struct AxisDirection : IEquatable<AxisDirection>
    {
        public BuildingRotation Axis;

        public float Length;

        /// <summary>
        /// Length must not be negative; FromVector passes absolute values, so it never trips this
        /// check.
        /// </summary>
        public AxisDirection(BuildingRotation axis, float length)
        {
            if (length < 0) throw new ArgumentException("length can't be less then 0.");
            Axis = axis;
            Length = length;
        }

        public bool IsX => Axis.Is90Or270();

        public bool IsZ => Axis.Is0Or180();

        /// <summary>
        /// Example: (-3, 0, 1) gives |x|=3 &gt; |z|=1, so primary is Rotate270 with length 3 and
        /// secondary is Rotate0 with length 1; on a tie such as (2, 0, -2) the else branch makes z
        /// primary.
        /// </summary>
        public static void FromVector(Vector3 vector, out AxisDirection primary, out AxisDirection secondary)
        {
            var x = Mathf.Abs(vector.x);
            var z = Mathf.Abs(vector.z);
            BuildingRotation a, b;
            float l, s;
            if (x > z)
            {
                l = x;
                s = z;
                DeconstructAxes(vector, out a, out b);
            }
            else
            {
                l = z;
                s = x;
                // Arguments are swapped so that a receives the z axis and b the x axis.
                DeconstructAxes(vector, out b, out a);
            }

            primary = new AxisDirection(a, l);
            secondary = new AxisDirection(b, s);
        }

        public static AxisDirection FromVector(Vector3 vector)
        {
            FromVector(vector, out var a, out _);
            return a;
        }

        public static void DeconstructAxes(Vector3 vector, out BuildingRotation xAxis, out BuildingRotation zAxis)
        {
            // Zero counts as positive, so a zero component maps to Rotate90 or Rotate0.
            xAxis = vector.x >= 0 ? BuildingRotation.Rotate90 : BuildingRotation.Rotate270;
            zAxis = vector.z >= 0 ? BuildingRotation.Rotate0 : BuildingRotation.Rotate180;
        }

        public AxisDirection GetOtherDirection(Vector3 originalVector)
        {
            FromVector(originalVector, out var primary, out var secondary);
            // Is same direction
            if (IsX && primary.IsX || IsZ && primary.IsZ) return secondary;
            return primary;
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so the length hash is scaled by 397 before
            // the axis hash is mixed in.
            return Length.GetHashCode() * 397 ^ Axis.GetHashCode();
        }

        public bool Equals(AxisDirection other)
        {
            return Length == other.Length && Axis == other.Axis;
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            return obj is AxisDirection d && Equals(d);
        }

        public static bool operator ==(AxisDirection a, AxisDirection b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(AxisDirection a, AxisDirection b)
        {
            return !a.Equals(b);
        }
    }
}
