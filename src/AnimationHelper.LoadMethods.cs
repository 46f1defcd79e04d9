/*
 * Lists curve interpolation modes Auto, AutoClamped and Linear, with Auto at 0 and so the default.
 */
namespace QuateRel
{
    public enum AnimationCurveInterpolationMode
    {
        Auto,
        AutoClamped,
        Linear,
    }
}
