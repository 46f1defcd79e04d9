using System;

namespace QuateRel.Tracks
{
    /// <summary>
    /// Fingerprint of a consist: Units covers the recipes, their orientation, sections and
    /// liveries; Storages covers what each unit is fitted to carry. Two consists with equal hashes
    /// are treated as the same formation. The int conversion combines both parts.
    /// </summary>
    public readonly struct VehicleConsistHash : IEquatable<VehicleConsistHash>
    {
        public VehicleConsistHash(int units, int storages)
        {
            Units = units;
            Storages = storages;
        }

        public int Storages { get; }

        public int Units { get; }

        public static explicit operator int(VehicleConsistHash hash) => hash.GetHashCode();

        public static bool operator ==(VehicleConsistHash left, VehicleConsistHash right) => left.Equals(right);

        public static bool operator !=(VehicleConsistHash left, VehicleConsistHash right) => !left.Equals(right);

        public bool Equals(VehicleConsistHash other) => Units == other.Units && Storages == other.Storages;

        public override bool Equals(object obj) => obj is VehicleConsistHash other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Units, Storages);

        public override string ToString() => $"{Units:X8}:{Storages:X8}";
    }
}
