using System;
using System.Collections.Generic;

namespace QuateRel.Electricity
{
    /// <summary>
    /// Value type joining two poles; equality and hashing ignore which pole is first.
    /// </summary>
    public struct Wire : IEquatable<Wire>
    {
        public Pole Pole1 { get; set; }

        public Pole Pole2 { get; set; }

        public WireRenderer Renderer { get; set; }

        public Pole GetOtherPole(Pole thisPole)
        {
            // Any pole other than Pole1, including one not on this wire, yields Pole1.
            return thisPole == Pole1 ? Pole2 : Pole1;
        }

        public void InvalidateRenderer()
        {
            // Does nothing when no renderer is attached.
            Renderer?.Invalidate(this);
        }

        public void Apply()
        {
            // Both ends register the same wire value, so each pole can later find the other
            // through GetOtherPole.
            Pole1.ApplyWire(this);
            Pole2.ApplyWire(this);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            return obj is Wire && Equals((Wire)obj);
        }

        public bool Equals(Wire other)
        {
            // Pole order is irrelevant: a wire from A to B equals one from B to A.
            return Pole1 == other.Pole1 && Pole2 == other.Pole2 ||
                   Pole1 == other.Pole2 && Pole2 == other.Pole1;
        }

        public override int GetHashCode()
        {
            // XOR is symmetric, so swapped poles give the same hash, matching Equals.
            return EqualityComparer<Pole>.Default.GetHashCode(Pole1) ^ EqualityComparer<Pole>.Default.GetHashCode(Pole2);
        }

        public static bool operator ==(Wire a, Wire b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Wire a, Wire b)
        {
            return !a.Equals(b);
        }
    }
}
