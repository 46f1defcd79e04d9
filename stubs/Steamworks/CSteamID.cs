// Stand-in for the Steamworks.NET API: CSteamID, the 64-bit id of a Steam user.
namespace Steamworks
{
    public readonly struct CSteamID
    {
        // The upper 32 bits say what kind of id this is; the lower 32 bits are the account id.
        private const ulong IndividualAccountBits = 0x0110000100000000UL;

        private readonly ulong _value;

        public CSteamID(ulong value)
        {
            _value = value;
        }

        internal CSteamID(AccountID_t accountId)
            : this(IndividualAccountBits | (uint)accountId)
        {
        }

        public AccountID_t GetAccountID() => new AccountID_t((uint)(_value & 0xFFFFFFFFUL));

        public static explicit operator ulong(CSteamID that) => that._value;

        public static bool operator ==(CSteamID x, CSteamID y) => x._value == y._value;

        public static bool operator !=(CSteamID x, CSteamID y) => x._value != y._value;

        public override bool Equals(object other) => other is CSteamID that && this == that;

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString();
    }
}
