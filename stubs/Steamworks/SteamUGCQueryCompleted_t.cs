// Stand-in for the Steamworks.NET API: SteamUGCQueryCompleted_t, the result of SteamUGC.SendQueryUGCRequest (one page).
namespace Steamworks
{
    public struct SteamUGCQueryCompleted_t
    {
        public UGCQueryHandle_t m_handle;
        public EResult m_eResult;
        public uint m_unNumResultsReturned;
        public uint m_unTotalMatchingResults;
        public bool m_bCachedData;
    }
}
