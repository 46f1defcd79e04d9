/*
 * Applies a RawSprite to a RawImage, optionally resizing the image so it keeps the sprite's aspect
 * ratio at a given height.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel
{
    public static class RawSpriteExtensions
    {
        public static void SetSprite(this RawImage rawImage, RawSprite sprite)
        {
            rawImage.texture = sprite.Texture;
            rawImage.uvRect = sprite.UVRect;
        }

        public static void SetSpriteAndResize(this RawImage rawImage, RawSprite sprite, float targetHeight)
        {
            // Scale is relative to the sprite's pixel height; a 100-pixel-high sprite shown at
            // height 50 gives 0.5, and a value above 1 means upscaling.
            var scale = targetHeight / sprite.PixelRect.height;
            if (scale > 1.0f)
            {
                Debug.LogWarning("scale > 1.0, image may appear blurry");
            }
            rawImage.SetSprite(sprite);
            // Collapsing the anchors to a single point stops the rect stretching with its parent,
            // so sizeDelta becomes the rect's actual size.
            rawImage.rectTransform.anchorMax = rawImage.rectTransform.anchorMin;
            rawImage.rectTransform.sizeDelta = (Vector2)sprite.PixelRect.size * scale;
        }

        public static void SetSpriteAndResizeHorizontally(this RawImage rawImage, RawSprite sprite)
        {
            // Keeps the current height and lets the width follow the sprite's aspect ratio.
            rawImage.SetSpriteAndResize(sprite, rawImage.rectTransform.rect.height);
        }
    }
}
