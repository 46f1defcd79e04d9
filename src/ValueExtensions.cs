using System;
using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Small conversions on plain values: rounding, bool to number, and guarded reads of values
    /// that are filled in by an Initialize call.
    /// </summary>
    public static class ValueExtensions
    {
        public static float Abs(this float value)
        {
            return Mathf.Abs(value);
        }

        /// <summary>
        /// Rounds as Mathf.RoundToInt does, halves to the even number.
        /// </summary>
        public static int RoundToInt(this float value)
        {
            return Mathf.RoundToInt(value);
        }

        /// <summary>
        /// 1 for true and 0 for false, so flags can be counted or used as factors.
        /// </summary>
        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        /// <summary>
        /// The value, once initialized is true; before that it throws rather than hand out a
        /// value that has not been worked out yet.
        /// </summary>
        public static T TryGet<T>(this T value, bool initialized)
            where T : struct
        {
            if (!initialized)
            {
                throw new InvalidOperationException($"{typeof(T).Name} value read before it was initialized.");
            }

            return value;
        }

        public static T? TryGet<T>(this T? value, bool initialized)
            where T : struct
        {
            if (!initialized)
            {
                throw new InvalidOperationException($"{typeof(T).Name} value read before it was initialized.");
            }

            return value;
        }
    }
}
