// Stand-in for the Discord game SDK: ActivityManager, the user's activity shown on Discord. Here the activity is
// kept, as there is no Discord client to show it.
namespace Discord
{
    public class ActivityManager
    {
        public delegate void UpdateActivityHandler(Result result);

        private readonly Discord _discord;

        internal ActivityManager(Discord discord)
        {
            _discord = discord;
        }

        /// <summary>
        /// The activity set last; null before any was set.
        /// </summary>
        public Activity? CurrentActivity { get; private set; }

        /// <summary>
        /// Keeps the activity now and reports Result.Ok to the callback on the next
        /// Discord.RunCallbacks.
        /// </summary>
        public void UpdateActivity(Activity activity, UpdateActivityHandler callback)
        {
            CurrentActivity = activity;
            _discord.Queue(() => callback(Result.Ok));
        }
    }
}
