// Stand-in for the Steamworks.NET API: EUserUGCListSortOrder, the order of a user's Workshop item list.
namespace Steamworks
{
    public enum EUserUGCListSortOrder
    {
        k_EUserUGCListSortOrder_CreationOrderDesc
    }
}
