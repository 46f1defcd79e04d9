// Stand-in for the Steamworks.NET API: SteamUGCDetails_t, the details of one Workshop item in a query result.
namespace Steamworks
{
    public struct SteamUGCDetails_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public ulong m_ulSteamIDOwner;
        public uint m_rtimeUpdated;
        public string m_rgchTitle;
        public string m_rgchDescription;
        public int m_nFileSize;
        public uint m_unNumChildren;
    }
}
