/*
 * Describes a path in this object's local space, either as an arc of a transformed unit circle in
 * the XZ plane or as a polyline of Points spread evenly over t. EvaluateLocal samples the path,
 * and Evaluate moves its result into world space. EvaluateTangent takes the difference of two
 * world samples, and EvaluateLocal in turn uses it to extend the polyline past its ends.
 * CreateFromBezierCurve fills Points from a BezierCurve so that neighbouring points end up about
 * equally far apart, then refreshes Length.
 */
using UnityEngine;
using QuateRel.BezierCurves;

namespace QuateRel
{
    public class Curve : MonoBehaviour
    {
        public float Length;
        public bool IsArc;
        public Vector2 ArcAngleBounds;
        public Vector3 ArcPosition;
        public Vector3 ArcScale = new Vector3(1f, 1f, 1f);
        public Vector3 ArcRotation;
        public Vector3[] Points = new Vector3[2];

        public Vector3 EvaluateLocal(float t)
        {
            if (IsArc)
            {
                // The angle is interpolated in degrees with t clamped, so an arc never extends
                // past its bounds.
                return Matrix4x4.TRS(ArcPosition, Quaternion.Euler(ArcRotation), ArcScale).MultiplyPoint(new Vector3(Mathf.Cos(Mathf.Lerp(ArcAngleBounds.x, ArcAngleBounds.y, Mathf.Clamp01(t)) * Mathf.Deg2Rad), 0f, Mathf.Sin(Mathf.Lerp(ArcAngleBounds.x, ArcAngleBounds.y, Mathf.Clamp01(t)) * Mathf.Deg2Rad)));
            }
            if (Points.Length < 2)
            {
                return default(Vector3);
            }
            if (t < 0f)
            {
                // Outside [0,1] the polyline continues straight along its normalized end tangent,
                // so the part of t beyond the range acts as a distance in local units.
                return Points[0] + this.transform.InverseTransformVector(EvaluateTangent(0f)).normalized * t;
            }
            if (t > 1f)
            {
                Vector3[] points = Points;
                return points[points.Length - 1] + this.transform.InverseTransformVector(EvaluateTangent(1f)).normalized * (t - 1f);
            }
            int num = Points.Length - 1;
            // Each segment gets an equal share of t, whatever its length. With 5 points, t = 0.6
            // becomes 2.4, which means segment 2 to 3 at 0.4. t = 1 gives index 4, and the Min
            // keeps the second index in range.
            t = Mathf.Clamp01(t) * num;
            int num2 = (int)t;
            int num3 = Mathf.Min(num2 + 1, num);
            return Vector3.Lerp(Points[num2], Points[num3], t - num2);
        }

        public float InverseEvaluateLocal(float z)
        {
            float num = float.MaxValue;
            float result = 0f;
            // Steps t by 0.01 and keeps the sample whose local z is nearest; on a tie the later
            // sample wins.
            for (float num2 = 0f; num2 <= 1f; num2 += 0.01f)
            {
                float num3 = Mathf.Abs(z - EvaluateLocal(num2).z);
                if (!(num3 > num))
                {
                    num = num3;
                    result = num2;
                }
            }
            return result;
        }
        public Vector3 Evaluate(float t)
        {
            return (this).transform.TransformPoint(EvaluateLocal(t));
        }
        public Vector3 EvaluateTangent(float t)
        {
            // A central difference over a span of 0.002, shifted inward near the ends. This keeps
            // both samples inside [0,1], so the extrapolating branch of EvaluateLocal, which calls
            // this method, is never reached.
            t = Mathf.Clamp01(t);
            float num, num2;
            if (t <= 0.001f)
            {
                num = 0f;
                num2 = 0.002f;
            }
            else if (t >= 0.999f)
            {
                num = 0.998f;
                num2 = 1f;
            }
            else
            {
                num = t - 0.001f;
                num2 = t + 0.001f;
            }
            return (Evaluate(num2) - Evaluate(num)).normalized;
        }
        public Vector3 EvaluateRoundedTangent(float t)
        {
            Vector3 vector = EvaluateTangent(t);
            // Near the ends each component is snapped to a multiple of 0.5. For example, (0.96, 0,
            // 0.28) doubles to (1.92, 0, 0.56), rounds to (2, 0, 1), halves to (1, 0, 0.5) and
            // normalizes to about (0.894, 0, 0.447).
            if (t < 0.01f || t > 0.99f)
            {
                vector *= 2f;
                vector = new Vector3(Mathf.RoundToInt(vector.x), Mathf.RoundToInt(vector.y), Mathf.RoundToInt(vector.z)) / 2f;
            }
            return vector.normalized;
        }

        public void DrawGizmos(Transform transform2, Color color1, Color color2, Vector3 offset = default(Vector3))
        {
            if (IsArc)
            {
                for (float num = 0f; num < 1f; num += 0.2f)
                {
                    Gizmos.color = Color.Lerp(color1, color2, num);
                    Gizmos.DrawLine(transform2.TransformPoint(EvaluateLocal(num)) + offset, transform2.TransformPoint(EvaluateLocal(num + 0.2f)) + offset);
                }
                return;
            }
            float num2 = Points.Length - 1f;
            for (int i = 0; i < Points.Length; i++)
            {
                Vector3 vector = transform2.TransformPoint(Points[i]) + offset;
                // Each point's colour is its fraction along the list. Each segment is split at its
                // midpoint so that each half takes its nearer point's colour.
                Gizmos.color = Color.Lerp(color1, color2, i / num2);
                Gizmos.DrawSphere(vector, 0.02f);
                if (i < Points.Length - 1)
                {
                    Vector3 vector2 = transform2.TransformPoint(Points[i + 1]) + offset;
                    Vector3 vector3 = (vector + vector2) / 2f;
                    Gizmos.DrawLine(vector, vector3);
                    Gizmos.color = Color.Lerp(color1, color2, (float)(i + 1) / num2);
                    Gizmos.DrawLine(vector3, vector2);
                }
            }
        }

        public void OnDrawGizmos()
        {
            DrawGizmos(this.transform, Color.green, Color.red);
        }

        public void CreateFromBezierCurve()
        {
            BezierCurve component = GetComponent<BezierCurve>();
            if (component == null)
            {
                return;
            }
            float[] array = new float[Points.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // The Bezier parameters start evenly spaced. The first and last stay at 0 and 1,
                // because only interior indices are nudged below.
                array[i] = (float)i / (float)(array.Length - 1);
            }
            float num = 0f;
            for (int j = 0; j < 50000; j++)
            {
                // Runs at step 0 and every 500 steps after. It recomputes the mean neighbour
                // distance num, so num is set before the first nudge, and it stops once the summed
                // deviation from the mean is below 0.001.
                if (j % 500 == 0)
                {
                    int num2 = array.Length - 1;
                    num = 0f;
                    for (int k = 0; k < num2; k++)
                    {
                        num += Vector3.Distance(component.GetPointAt(array[k]), component.GetPointAt(array[k + 1]));
                    }
                    num /= num2;
                    float num3 = 0f;
                    for (int l = 0; l < num2; l++)
                    {
                        num3 += Mathf.Abs(Vector3.Distance(component.GetPointAt(array[l]), component.GetPointAt(array[l + 1])) - num);
                    }
                    if (num3 < 0.001f)
                    {
                        Debug.Log($"Converted in {j} iterations");
                        break;
                    }
                }
                // A random interior parameter is nudged by up to 0.001. The nudge is undone if it
                // moves the chord to the next point further from the mean.
                float num4 = Random.Range(-0.001f, 0.001f);
                int num5 = Random.Range(1, array.Length - 1);
                Vector3 pointAt = component.GetPointAt(array[num5 + 1]);
                float num6 = Mathf.Abs(Vector3.Distance(component.GetPointAt(array[num5]), pointAt) - num);
                array[num5] += num4;
                if (Mathf.Abs(Vector3.Distance(component.GetPointAt(array[num5]), pointAt) - num) > num6)
                {
                    array[num5] -= num4;
                }
            }
            for (int m = 0; m < Points.Length; m++)
            {
                Points[m] = this.transform.InverseTransformPoint(component.GetPointAt(array[m]));
            }
            RecalculateLength();
        }

        [ContextMenu("Recalculate Length")]
        public void RecalculateLength()
        {
            if (IsArc)
            {
                // The swept fraction of a full turn times the circumference at the larger of the X
                // and Z scales. For example, bounds 0 to 90 with scale 2 give 0.25 × 2π × 2 ≈
                // 3.14.
                Length = Mathf.Abs((ArcAngleBounds.y - ArcAngleBounds.x) % 360f) / 360f * 2f * 3.1415927f * Mathf.Max(ArcScale.x, ArcScale.z);
                return;
            }
            Length = 0f;
            for (int i = 0; i < Points.Length - 1; i++)
            {
                // The length is summed in local units; the object's transform scale is not
                // applied.
                Length += Vector3.Distance(Points[i], Points[i + 1]);
            }
        }
    }
}
