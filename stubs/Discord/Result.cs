// Stand-in for the Discord game SDK: Result, the outcome of a Discord call.
namespace Discord
{
    public enum Result
    {
        Ok,
        NotRunning
    }
}
