// Stand-in for the Steamworks.NET API: AccountID_t, the account part of a Steam user id.
namespace Steamworks
{
    public readonly struct AccountID_t
    {
        private readonly uint _value;

        public AccountID_t(uint value)
        {
            _value = value;
        }

        public static explicit operator AccountID_t(uint value) => new AccountID_t(value);

        public static explicit operator uint(AccountID_t that) => that._value;

        public static bool operator ==(AccountID_t x, AccountID_t y) => x._value == y._value;

        public static bool operator !=(AccountID_t x, AccountID_t y) => x._value != y._value;

        public override bool Equals(object other) => other is AccountID_t that && this == that;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString();
    }
}
