// Stand-in for the Steamworks.NET API: SubmitItemUpdateResult_t, the result of SteamUGC.SubmitItemUpdate.
namespace Steamworks
{
    public struct SubmitItemUpdateResult_t
    {
        public EResult m_eResult;
    }
}
