using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Layer visibility through the culling mask, and pixel to world sizes for orthographic
    /// cameras, whose view is 2 * orthographicSize world units high.
    /// </summary>
    public static class CameraExtensions
    {
        /// <summary>
        /// Half the width of the view in world units.
        /// </summary>
        public static float GetHorizontalExtent(Camera camera)
        {
            return camera.orthographicSize * camera.aspect;
        }

        public static bool IsLayerVisible(this Camera camera, Layer layer)
        {
            return (camera.cullingMask & (1 << (int)layer)) != 0;
        }

        public static void ToggleLayer(this Camera camera, Layer layer, bool visible)
        {
            if (visible)
            {
                camera.cullingMask |= 1 << (int)layer;
            }
            else
            {
                camera.cullingMask &= ~(1 << (int)layer);
            }
        }

        /// <summary>
        /// World units covered by that many pixels of the camera's image.
        /// </summary>
        public static float PixelsToWorld(Camera camera, float pixels)
        {
            return pixels * 2f * camera.orthographicSize / camera.pixelHeight;
        }

        /// <summary>
        /// Pixels of the camera's image that a length in world units takes up.
        /// </summary>
        public static float WorldToPixels(Camera camera, float world)
        {
            return world * camera.pixelHeight / (2f * camera.orthographicSize);
        }
    }
}
