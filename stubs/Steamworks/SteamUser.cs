// Stand-in for the Steamworks.NET API: SteamUser, the user logged on to the Steam client; here always the local
// client's fixed user.
namespace Steamworks
{
    public static class SteamUser
    {
        public static bool BLoggedOn()
        {
            return true;
        }

        public static CSteamID GetSteamID()
        {
            return LocalClient.UserId;
        }
    }
}
