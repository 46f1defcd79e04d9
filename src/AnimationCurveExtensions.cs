using UnityEngine;

namespace QuateRel
{
    public static class AnimationCurveExtensions
    {
        public static void Clear(this AnimationCurve curve)
        {
            curve.keys = new Keyframe[0];
        }

        /// <summary>
        /// Works out every key's tangents again from its neighbours. Linear points each side
        /// straight at the neighbouring key; Auto gives one smooth slope through the key, from
        /// the key before to the key after; AutoClamped does the same but lays the tangent flat
        /// at a peak or dip, so the curve never swings past a key's value.
        /// </summary>
        public static void Interpolate(this AnimationCurve curve, AnimationCurveInterpolationMode mode)
        {
            var keys = curve.keys;
            for (var i = 0; i < keys.Length; i++)
            {
                var inSlope = i > 0 ? GetSlope(keys[i - 1], keys[i]) : (float?)null;
                var outSlope = i < keys.Length - 1 ? GetSlope(keys[i], keys[i + 1]) : (float?)null;
                if (mode == AnimationCurveInterpolationMode.Linear)
                {
                    keys[i].inTangent = inSlope ?? outSlope ?? 0f;
                    keys[i].outTangent = outSlope ?? inSlope ?? 0f;
                    continue;
                }

                float tangent;
                if (inSlope.HasValue && outSlope.HasValue)
                {
                    var isPeakOrDip = inSlope.Value * outSlope.Value <= 0f;
                    tangent = mode == AnimationCurveInterpolationMode.AutoClamped && isPeakOrDip
                        ? 0f
                        : GetSlope(keys[i - 1], keys[i + 1]);
                }
                else
                {
                    // The first and last keys have one neighbour only; clamped they stay flat.
                    tangent = mode == AnimationCurveInterpolationMode.AutoClamped ? 0f : inSlope ?? outSlope ?? 0f;
                }

                keys[i].inTangent = tangent;
                keys[i].outTangent = tangent;
            }

            curve.keys = keys;
        }

        private static float GetSlope(Keyframe a, Keyframe b)
        {
            var dt = b.time - a.time;
            return dt == 0f ? 0f : (b.value - a.value) / dt;
        }
    }
}
