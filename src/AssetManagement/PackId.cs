/*
 * Base type for pack identifiers. The == and != operators count two nulls as equal and a null
 * against a non-null as unequal, and otherwise call the virtual Equals. Hashing is left to each
 * subclass's GetHashCodeImpl.
 */
using System;

namespace QuateRel.AssetManagement {
    public abstract class PackId {
        protected abstract int GetHashCodeImpl();

        public static bool operator !=(PackId left, PackId right) {
            return !(left == right);
        }

        public static bool operator ==(PackId left, PackId right) {
            if (ReferenceEquals(left, null)) {
                return ReferenceEquals(right, null);
            }
            return left.Equals(right);
        }

        public override bool Equals(object obj) {
            return obj is PackId id && Equals(id);
        }

        public override int GetHashCode() {
            return GetHashCodeImpl();
        }
    }
}
