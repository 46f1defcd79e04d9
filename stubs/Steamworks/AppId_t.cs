// Stand-in for the Steamworks.NET API: AppId_t, a Steam application id.
namespace Steamworks
{
    public readonly struct AppId_t
    {
        private readonly uint _value;

        public AppId_t(uint value)
        {
            _value = value;
        }

        public static explicit operator AppId_t(uint value) => new AppId_t(value);

        public static explicit operator uint(AppId_t that) => that._value;

        public static bool operator ==(AppId_t x, AppId_t y) => x._value == y._value;

        public static bool operator !=(AppId_t x, AppId_t y) => x._value != y._value;

        public override bool Equals(object other) => other is AppId_t that && this == that;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString();
    }
}
