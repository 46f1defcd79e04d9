// Stand-in for the Steamworks.NET API: PublishedFileId_t, the id of a Workshop item.
namespace Steamworks
{
    public readonly struct PublishedFileId_t
    {
        private readonly ulong _value;

        public PublishedFileId_t(ulong value)
        {
            _value = value;
        }

        public static explicit operator PublishedFileId_t(ulong value) => new PublishedFileId_t(value);

        public static explicit operator ulong(PublishedFileId_t that) => that._value;

        public static bool operator ==(PublishedFileId_t x, PublishedFileId_t y) => x._value == y._value;

        public static bool operator !=(PublishedFileId_t x, PublishedFileId_t y) => x._value != y._value;

        public override bool Equals(object other) => other is PublishedFileId_t that && this == that;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString();
    }
}
