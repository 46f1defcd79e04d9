// Stand-in for the Steamworks.NET API: SteamClient, here only to set the hook for the client's warnings.
namespace Steamworks
{
    public static class SteamClient
    {
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
            LocalClient.SetWarningHook(pFunction);
        }
    }
}
