using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Picks the default UI scale for a screen from its pixel density, relative to the 96 DPI of a
    /// standard desktop screen. The result is rounded to the 25% steps of the UI scale slider and
    /// kept within 100% to 200%, so a dense screen gets a larger UI and nothing is shrunk.
    /// </summary>
    public static class DpiHelper
    {
        private const float StandardDpi = 96f;
        private const float Step = 0.25f;
        private const float MinScale = 1f;
        private const float MaxScale = 2f;

        /// <summary>
        /// A dpi of 0 or less means the density is unknown and gives 1.
        /// </summary>
        public static float GetUIScaleForDpi(float dpi)
        {
            if (dpi <= 0f)
            {
                return 1f;
            }

            var scale = Mathf.Round(dpi / StandardDpi / Step) * Step;
            return Mathf.Clamp(scale, MinScale, MaxScale);
        }
    }
}
