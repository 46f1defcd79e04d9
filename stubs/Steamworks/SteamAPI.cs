// Stand-in for the Steamworks.NET API: SteamAPI, which starts, runs and stops the Steam client. Here the client is
// local: it always starts, never needs the game relaunched, and keeps the Workshop in a folder (see Workshop).
namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>
        /// Always succeeds; the Workshop folder is looked up again from the environment.
        /// </summary>
        public static bool Init()
        {
            Workshop.Reopen();
            return true;
        }

        public static void Shutdown()
        {
            CallbackDispatcher.Clear();
        }

        /// <summary>
        /// The game is never relaunched through a Steam client; the app id becomes the one the local
        /// client runs.
        /// </summary>
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
        {
            LocalClient.AppId = unOwnAppID;
            return false;
        }

        /// <summary>
        /// Delivers the callbacks and call results that became ready before this call.
        /// </summary>
        public static void RunCallbacks()
        {
            CallbackDispatcher.Run();
        }
    }
}
