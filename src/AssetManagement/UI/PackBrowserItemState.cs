/*
 * Lists six pack browser item states, with Downloading at 0.
 */
namespace QuateRel.AssetManagement.UI
{
    public enum PackBrowserItemState
    {
        Downloading,
        Installing,
        Installed,
        NotPublished,
        Published,
        Disabled
    }
}
