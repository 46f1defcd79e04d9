using System;
using System.Collections.Generic;

namespace QuateRel
{
    public class AlphanumericComparer<T> : IComparer<T>
    {
        private readonly Func<T, string> _valueSelector;

        public AlphanumericComparer(Func<T, string> valueSelector)
        {
            _valueSelector = valueSelector;
        }

        public int Compare(T x, T y)
        {
            return AlphanumericCompare(_valueSelector.Invoke(x), _valueSelector.Invoke(y));
        }

        /// <summary>
        /// Natural order: digit runs compare as numbers, so "Train 9" sorts before "Train 10".
        /// </summary>
        private static int AlphanumericCompare(string x, string y)
        {
            if (x == null && y == null) 
                return 0;
            if (x == null || y == null) 
                return x != null ? -1 : 1;

            int xLen = x.Length, yLen = y.Length;
            int xNextIndex = 0, yNextIndex = 0;
            while (xNextIndex < xLen && yNextIndex < yLen)
            {
                bool xDigit = char.IsDigit(x[xNextIndex]);
                bool yDigit = char.IsDigit(y[yNextIndex]);
                if (xDigit && yDigit)
                {
                    long xInt = 0, yInt = 0;

                    // pre-cache the integers within the string
                    while (xNextIndex < xLen && char.IsDigit(x[xNextIndex]))
                        xInt = (xInt * 10) + (x[xNextIndex++] - 48);

                    while (yNextIndex < yLen && char.IsDigit(y[yNextIndex]))
                        yInt = (yInt * 10) + (y[yNextIndex++] - 48);

                    if (xInt != yInt)
                        return xInt < yInt ? -1 : 1;
                }
                else
                {
                    if (x[xNextIndex] != y[yNextIndex])
                        return x[xNextIndex].CompareTo(y[yNextIndex]);
                    
                    xNextIndex++; 
                    yNextIndex++;
                }
            }
            // When all compared parts match, the shorter string comes first.
            return xLen.CompareTo(yLen);
        }
    }
}
