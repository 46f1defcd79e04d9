/*
 * Wraps a pack in the matching details adapter: SteamPackDetails for Steam packs, LocalPackDetails
 * for local packs, and null for any other kind, which callers must handle.
 */
namespace QuateRel.AssetManagement.UI
{
    public static class PackDetailsHelper
    {
        public static IPackDetails Get(Pack pack)
        {
            switch (pack)
            {
                case SteamPack steamPack:
                {
                    return new SteamPackDetails(steamPack);
                }

                case LocalPack localPack:
                {
                    return new LocalPackDetails(localPack);
                }

                default:
                {
                    return null;
                }
            }
        }
    }
}
