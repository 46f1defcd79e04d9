// Stand-in for the Steamworks.NET API: DllCheck, the check that the native Steam binaries have the right version.
// The local client has no native binaries, so there is nothing of a wrong version.
namespace Steamworks
{
    public static class DllCheck
    {
        public static bool Test()
        {
            return true;
        }
    }
}
