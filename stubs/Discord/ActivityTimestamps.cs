// Stand-in for the Discord game SDK: ActivityTimestamps, when an activity started (Unix seconds).
namespace Discord
{
    public struct ActivityTimestamps
    {
        public long Start;
    }
}
