/*
 * Searches for a free spot for a rectangle of a given size among existing rectangles. If the start
 * point fits, it is used; otherwise every spot just right of or just below an existing rectangle
 * is tried, and the one nearest the origin wins. A spot fits when it stays inside the scaled
 * screen, less the right and bottom margins, and overlaps no existing rectangle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel.UI
{
    public static class FitWindowTiledSolver
    {
        public static bool Solve(Vector2 startingPosition, Vector2 sizeToFit, IEnumerable<Rect> rects, out Vector2 result)
        {
            var positions = GetPossiblePositions(startingPosition, sizeToFit, rects);
            if (positions.Count == 0)
            {
                result = default;
                return false;
            }
            // Nearest means shortest vector length. For example, candidates (334, 50) and (20,
            // 264) have lengths of about 338 and 265, so (20, 264) is chosen.
            result = positions.OrderBy(x => x.magnitude).First();
            return true;
        }

        private static List<Vector2> GetPossiblePositions(Vector2 startingPosition, Vector2 sizeToFit, IEnumerable<Rect> rects)
        {
            const int gap = 14;
            const int overlap = 10;

            var possiblePositions = new List<Vector2>();
            var s = sizeToFit;
            var r = new Rect(startingPosition.x, startingPosition.y, s.x, s.y);
            // A free start point is returned as the only candidate, and the neighbour search is
            // skipped.
            if (Probe(r, rects))
            {
                possiblePositions.Add(r.position);
                return possiblePositions;
            }
            foreach (var rect in rects)
            {
                // Each candidate sits gap 14 past the neighbour's far edge, but it is probed 10 up
                // (right candidate) or 10 left (below candidate) from the position returned. For a
                // rect (20, 50, 300, 200), the right candidate (334, 50) is probed at (334, 40),
                // and the below candidate (20, 264) at (10, 264).
                var pos1 = new Vector2(rect.x + rect.width + gap, rect.y);
                var pr1 = new Rect(pos1.x, pos1.y - overlap, s.x, s.y);

                var pos2 = new Vector2(rect.x, rect.y + rect.height + gap);
                var pr2 = new Rect(pos2.x - overlap, pos2.y, s.x, s.y);

                if (Probe(pr1, rects))
                {
                    possiblePositions.Add(pos1);
                }

                if (Probe(pr2, rects))
                {
                    possiblePositions.Add(pos2);
                }
            }
            return possiblePositions;
        }

        private static bool Probe(Rect rectToProbe, IEnumerable<Rect> rects)
        {
            var scale = UIManager.Current.Scale;
            // Only the right and bottom edges are limited, at the scaled screen size minus 20 and
            // minus 50 respectively.
            if (rectToProbe.xMax > Screen.width / scale - 20 || rectToProbe.yMax > Screen.height / scale - 50)
            {
                return false;
            }

            foreach (var rect in rects)
            {
                if (rectToProbe.Overlaps(rect))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
