/*
 * Names nine axes for position, rotation and scale, X to Z each.
 */
namespace QuateRel
{
    public enum TransformProperty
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
