// Stand-in for the Steamworks.NET API: ESteamAPICallFailure, why an asynchronous Steam call failed.
namespace Steamworks
{
    public enum ESteamAPICallFailure
    {
        k_ESteamAPICallFailureNone,
        k_ESteamAPICallFailureInvalidHandle
    }
}
