// Stand-in for the Steamworks.NET API: SteamUtils, the app the client runs and why a call failed.
namespace Steamworks
{
    public static class SteamUtils
    {
        /// <summary>
        /// The local client has no in-game overlay.
        /// </summary>
        public static bool IsOverlayEnabled()
        {
            return false;
        }

        public static AppId_t GetAppID()
        {
            return LocalClient.AppId;
        }

        /// <summary>
        /// Calls of the local client never fail once issued; only a handle it never issued is wrong.
        /// </summary>
        public static ESteamAPICallFailure GetAPICallFailureReason(SteamAPICall_t hSteamAPICall)
        {
            return CallbackDispatcher.WasIssued(hSteamAPICall)
                ? ESteamAPICallFailure.k_ESteamAPICallFailureNone
                : ESteamAPICallFailure.k_ESteamAPICallFailureInvalidHandle;
        }
    }
}
