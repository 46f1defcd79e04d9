/*
 * Picks an initial position for a window among the other visible, draggable windows. It uses the
 * tiled or the cascaded solver, then shifts the result by the window's left and top margins.
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.UI.Windows;
using UnityEngine;

namespace QuateRel.UI
{
    public static class FitWindowHelper
    {
        public static Vector2 Fit(Window window, IEnumerable<Frame> frames, FitWindowStrategy fitStrategy)
        {
            var windows = frames.OfType<Window>().Where(x => x != window && x.Draggable && x.IsVisible).Select(x => GetRect(x)).ToList();

            var startingPosition = new Vector2(20, 50);
            if (fitStrategy == FitWindowStrategy.Tile)
            {
                var initialRect = GetRect(window);
                // When tiling finds no free spot, the default start (20, 50) is kept.
                if (FitWindowTiledSolver.Solve(startingPosition, initialRect.size, windows, out var initialPosition))
                {
                    startingPosition = initialPosition;
                }
            }
            else
            {
                FitWindowCascadedSolver.Solve(startingPosition, windows, out startingPosition);
            }
            var position = startingPosition + new Vector2(window.Margin.left, window.Margin.top);
            return position;
        }

        /// <summary>
        /// Converts a window's unscaled screen rect so that y is measured from the top. For
        /// example, with a screen 1080 high, scale 1.5 and yMax 700, y becomes 720 - 700 = 20.
        /// </summary>
        private static Rect GetRect(Window window)
        {
            var rect = window.GetUnscaledScreenRect();
            return new Rect(new Vector2(rect.x, Screen.height / UIManager.Current.Scale - rect.yMax), rect.size);
        }
    }
}
