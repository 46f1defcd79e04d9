// Stand-in for the Steamworks.NET API: RemoteStoragePublishedFileSubscribed_t, posted when the user subscribes to a Workshop item.
namespace Steamworks
{
    public struct RemoteStoragePublishedFileSubscribed_t
    {
        public AppId_t m_nAppID;
    }
}
