/*
 * Identifies a pack by its Steam Workshop published file id. It converts implicitly to ulong and
 * to Steamworks.PublishedFileId_t, and it compares and hashes by that id alone, so two instances
 * with the same number are equal.
 */
using System.Diagnostics;

namespace QuateRel.AssetManagement {
    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    public class SteamPackId : PackId {
        public SteamPackId(ulong publishedFileId) {
            PublishedFileId = publishedFileId;
        }

        public SteamPackId(Steamworks.PublishedFileId_t publishedFileId) {
            PublishedFileId = (ulong)publishedFileId;
        }

        public ulong PublishedFileId {
            get;
        }

        public static implicit operator Steamworks.PublishedFileId_t(SteamPackId id) {
            // The argument goes through the ulong conversion below, so a null id throws a
            // NullReferenceException there.
            return new Steamworks.PublishedFileId_t(id);
        }

        public static implicit operator ulong(SteamPackId id) {
            return id.PublishedFileId;
        }

        public static bool operator !=(SteamPackId left, SteamPackId right) {
            return !(left == right);
        }

        /// <summary>
        /// This overload is used only when both operands are typed as SteamPackId. Comparisons
        /// through PackId references use the base operator, which reaches the same Equals through
        /// virtual dispatch.
        /// </summary>
        public static bool operator ==(SteamPackId left, SteamPackId right) {
            if (ReferenceEquals(left, null)) {
                return ReferenceEquals(right, null);
            }
            return left.Equals(right);
        }

        public override bool Equals(object obj) {
            // Equality needs both objects to be SteamPackId. Another PackId subclass carrying the
            // same number is never equal.
            return obj is SteamPackId id && PublishedFileId == id.PublishedFileId;
        }

        public override int GetHashCode() {
            return GetHashCodeImpl();
        }

        public override string ToString() {
            return PublishedFileId.ToString();
        }

        /// <summary>
        /// Hashes only the id, which matches Equals, so HashSet lookups in PackManager find packs
        /// by number.
        /// </summary>
        protected override int GetHashCodeImpl() {
            return System.HashCode.Combine(PublishedFileId);
        }

        private string GetDebuggerDisplay() {
            return ToString();
        }
    }
}
