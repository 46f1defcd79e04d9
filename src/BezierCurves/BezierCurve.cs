using UnityEngine;

namespace QuateRel.BezierCurves
{
    /// <summary>
    /// An editor helper component holding a Bezier curve in the object's local space, of any
    /// degree (two control points give a line, four a cubic). Curve.CreateFromBezierCurve samples
    /// it to lay out a track curve.
    /// </summary>
    public class BezierCurve : MonoBehaviour
    {
        public Vector3[] ControlPoints = new Vector3[4];

        /// <summary>
        /// World position at t in [0, 1], by De Casteljau's construction; t is clamped.
        /// </summary>
        public Vector3 GetPointAt(float t)
        {
            if (ControlPoints == null || ControlPoints.Length == 0)
            {
                return transform.position;
            }

            t = Mathf.Clamp01(t);
            var points = (Vector3[])ControlPoints.Clone();
            for (var count = points.Length - 1; count > 0; count--)
            {
                for (var i = 0; i < count; i++)
                {
                    points[i] = Vector3.Lerp(points[i], points[i + 1], t);
                }
            }

            return transform.TransformPoint(points[0]);
        }
    }
}
