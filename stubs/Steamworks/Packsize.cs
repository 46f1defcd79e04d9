// Stand-in for the Steamworks.NET API: Packsize, the check that the callback structs are laid out as the native
// Steam library expects. The local client has no native library, so the layouts always agree.
namespace Steamworks
{
    public static class Packsize
    {
        public static bool Test()
        {
            return true;
        }
    }
}
