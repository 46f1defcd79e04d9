// Stand-in for the Steamworks.NET API: UGCUpdateHandle_t, the handle of a pending Workshop item update.
namespace Steamworks
{
    public readonly struct UGCUpdateHandle_t
    {
        private readonly ulong _value;

        public UGCUpdateHandle_t(ulong value)
        {
            _value = value;
        }

        public static explicit operator UGCUpdateHandle_t(ulong value) => new UGCUpdateHandle_t(value);

        public static explicit operator ulong(UGCUpdateHandle_t that) => that._value;

        public static bool operator ==(UGCUpdateHandle_t x, UGCUpdateHandle_t y) => x._value == y._value;

        public static bool operator !=(UGCUpdateHandle_t x, UGCUpdateHandle_t y) => x._value != y._value;

        public override bool Equals(object other) => other is UGCUpdateHandle_t that && this == that;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString();
    }
}
