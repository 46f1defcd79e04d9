// Stand-in for the Steamworks.NET API: ERemoteStoragePublishedFileVisibility, who may see a Workshop item.
namespace Steamworks
{
    public enum ERemoteStoragePublishedFileVisibility
    {
        k_ERemoteStoragePublishedFileVisibilityPublic,
        k_ERemoteStoragePublishedFileVisibilityPrivate
    }
}
