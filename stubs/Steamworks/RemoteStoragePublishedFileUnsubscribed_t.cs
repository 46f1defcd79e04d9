// Stand-in for the Steamworks.NET API: RemoteStoragePublishedFileUnsubscribed_t, posted when the user unsubscribes from a Workshop item.
namespace Steamworks
{
    public struct RemoteStoragePublishedFileUnsubscribed_t
    {
        public AppId_t m_nAppID;
    }
}
