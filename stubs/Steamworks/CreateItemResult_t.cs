// Stand-in for the Steamworks.NET API: CreateItemResult_t, the result of SteamUGC.CreateItem.
namespace Steamworks
{
    public struct CreateItemResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
    }
}
