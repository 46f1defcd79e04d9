// Stand-in for the Steamworks.NET API: EWorkshopFileType, the kind of a new Workshop item.
namespace Steamworks
{
    public enum EWorkshopFileType
    {
        k_EWorkshopFileTypeCommunity
    }
}
