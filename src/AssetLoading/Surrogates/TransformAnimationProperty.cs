/*
 * Names the nine position, rotation and scale axes, in the same order as TransformProperty.
 */
namespace QuateRel.AssetLoading.Surrogates
{
    public enum TransformAnimationProperty
    {
        PositionX,
        PositionY,
        PositionZ,
        RotationX,
        RotationY,
        RotationZ,
        ScaleX,
        ScaleY,
        ScaleZ
    }
}
