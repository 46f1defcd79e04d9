/*
 * Arithmetic for fitting fixed-width columns with spacing into a width, and for stretching a given
 * number of columns to fill it.
 */
using UnityEngine;

namespace QuateRel.UI.Controls {
    public static class ListViewHelper {
        /// <summary>
        /// n items need n*w + (n-1)*s, so n is at most (available + s) / (w + s). Example: width
        /// 330, item 100, spacing 10 gives floor(340/110) = 3.
        /// </summary>
        public static int CalculateColumnCount(float availableWidth, int itemWidth, int spacing) {
            return Mathf.FloorToInt((availableWidth + spacing) / (itemWidth + spacing));
        }

        /// <summary>
        /// Example: width 330, 3 columns, spacing 10 gives (330 - 20) / 3 ≈ 103.33.
        /// </summary>
        public static float CalculateFlexibleItemWidth(float availableWidth, int columnCount, int spacing) {
            return (availableWidth - spacing * (columnCount - 1)) / columnCount;
        }
    }
}
