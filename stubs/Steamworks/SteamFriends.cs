// Stand-in for the Steamworks.NET API: SteamFriends, the names of Steam users. The local client knows only its own
// user.
namespace Steamworks
{
    public static class SteamFriends
    {
        /// <summary>
        /// The local client has no overlay to show the page in, so nothing opens.
        /// </summary>
        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
        }

        /// <summary>
        /// False: no request is started, since the local user is known already and there is no
        /// server to ask about anyone else.
        /// </summary>
        public static bool RequestUserInformation(CSteamID steamIDUser, bool bRequireNameOnly)
        {
            return false;
        }

        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            return steamIDFriend == LocalClient.UserId ? LocalClient.UserName : "[unknown]";
        }
    }
}
