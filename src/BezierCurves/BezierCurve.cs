namespace QuateRel.BezierCurves
{
    public class BezierCurve
    {
    }
}
