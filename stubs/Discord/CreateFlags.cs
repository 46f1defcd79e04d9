// Stand-in for the Discord game SDK: CreateFlags, how the connection to the Discord client is made.
namespace Discord
{
    public enum CreateFlags
    {
        NoRequireDiscord = 1
    }
}
