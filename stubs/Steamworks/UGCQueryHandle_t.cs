// Stand-in for the Steamworks.NET API: UGCQueryHandle_t, the handle of a Workshop query.
namespace Steamworks
{
    public readonly struct UGCQueryHandle_t
    {
        private readonly ulong _value;

        public UGCQueryHandle_t(ulong value)
        {
            _value = value;
        }

        public static explicit operator UGCQueryHandle_t(ulong value) => new UGCQueryHandle_t(value);

        public static explicit operator ulong(UGCQueryHandle_t that) => that._value;

        public static bool operator ==(UGCQueryHandle_t x, UGCQueryHandle_t y) => x._value == y._value;

        public static bool operator !=(UGCQueryHandle_t x, UGCQueryHandle_t y) => x._value != y._value;

        public override bool Equals(object other) => other is UGCQueryHandle_t that && this == that;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString();
    }
}
