// Stand-in for the Steamworks.NET API: SteamAPIWarningMessageHook_t, the hook that receives the Steam client's warnings.
using System.Text;

namespace Steamworks
{
    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);
}
