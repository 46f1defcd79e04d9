// Stand-in for the Steamworks.NET API: SteamAPICall_t, the handle of an asynchronous Steam call whose result a CallResult receives.
namespace Steamworks
{
    public readonly struct SteamAPICall_t
    {
        private readonly ulong _value;

        public SteamAPICall_t(ulong value)
        {
            _value = value;
        }

        public static explicit operator SteamAPICall_t(ulong value) => new SteamAPICall_t(value);

        public static explicit operator ulong(SteamAPICall_t that) => that._value;

        public static bool operator ==(SteamAPICall_t x, SteamAPICall_t y) => x._value == y._value;

        public static bool operator !=(SteamAPICall_t x, SteamAPICall_t y) => x._value != y._value;

        public override bool Equals(object other) => other is SteamAPICall_t that && this == that;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString();
    }
}
