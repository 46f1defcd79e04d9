// Stand-in for the Steamworks.NET API: ItemInstalled_t, posted when a Workshop item has been installed.
namespace Steamworks
{
    public struct ItemInstalled_t
    {
        public AppId_t m_unAppID;
    }
}
