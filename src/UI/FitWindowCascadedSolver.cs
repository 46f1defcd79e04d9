/*
 * Finds a cascade slot by starting at a point and stepping by (40, 40), up to 100 times, until it
 * reaches a point that no existing rectangle's rounded position occupies.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel.UI
{
    public static class FitWindowCascadedSolver
    {
        public static bool Solve(Vector2 startingPosition, IEnumerable<Rect> rects, out Vector2 result)
        {
            var existingPositions = new HashSet<Vector2>(rects.Select(x => new Vector2(Mathf.Round(x.position.x), Mathf.Round(x.position.y))));

            var position = startingPosition;
            // For example, with windows at (20, 50) and (60, 90) and a start of (20, 50), the
            // result is (100, 130). If all 100 points are taken, it returns false with the start
            // plus (4000, 4000).
            for (int i = 0; i < 100; i++)
            {
                if (!existingPositions.Contains(position))
                {
                    result = position;
                    return true;
                }

                position += new Vector2(40, 40);
            }

            result = position;
            return false;
        }
    }
}
