/*
 * Static holder for the default animation clip name constant, set to Default.
 */
namespace QuateRel
{
    public static class AnimationHelper
    {
        public const string DefaultAnimationClipName = "Default";
    }
}
