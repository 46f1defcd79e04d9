// Stand-in for the Steamworks.NET API: EUserUGCList, which list of a user's Workshop items a query reads.
namespace Steamworks
{
    public enum EUserUGCList
    {
        k_EUserUGCList_Subscribed
    }
}
