// Stand-in for the Discord game SDK: Activity, what the user is doing in the game.
namespace Discord
{
    public struct Activity
    {
        public string State;
        public ActivityTimestamps Timestamps;
        public ActivityAssets Assets;
    }
}
