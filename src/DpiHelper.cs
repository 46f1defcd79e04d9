using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Picks the default UI scale for the screen's pixel density.
    /// </summary>
    public static class DpiHelper
    {
        /// <summary>
        /// The density at which the UI is drawn at scale 1.
        /// </summary>
        private const float BaseDpi = 96f;

        /// <summary>
        /// The density over 96, rounded to the settings slider's 25 % steps and kept within its
        /// 50-200 % range; an unknown density (0) gives 1. For example, 144 dpi gives 1.5.
        /// </summary>
        public static float GetUIScaleForDpi(float dpi)
        {
            if (dpi <= 0f)
            {
                return 1f;
            }

            return Mathf.Clamp(Mathf.Round(dpi / BaseDpi * 4f) / 4f, 0.5f, 2f);
        }
    }
}
