// Stand-in for the Steamworks.NET API: EUGCMatchingUGCType, the kind of Workshop content a query matches.
namespace Steamworks
{
    public enum EUGCMatchingUGCType
    {
        k_EUGCMatchingUGCType_Items
    }
}
