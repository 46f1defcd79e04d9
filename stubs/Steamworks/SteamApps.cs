// Stand-in for the Steamworks.NET API: SteamApps, here the language the game runs in on the Steam client.
namespace Steamworks
{
    public static class SteamApps
    {
        public static string GetCurrentGameLanguage()
        {
            return LocalClient.Language;
        }
    }
}
