// Stand-in for the Discord game SDK: ActivityAssets, the images shown with an activity.
namespace Discord
{
    public struct ActivityAssets
    {
        public string LargeImage;
    }
}
