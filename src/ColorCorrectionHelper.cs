/*
 * Finds what a color looks like after the main camera's ColorCorrectionLookup by drawing it into a
 * single pixel through that material and reading it back. Results are cached per input color for
 * the helper's lifetime. The 1x1 textures exist only between OnInitialize and OnDeinitialize, so
 * lookups only work in that window. CopyColorCorrection gives another camera the same shader and
 * its own copy of the lookup table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace QuateRel
{
    public class ColorCorrectionHelper : LazyManager<ColorCorrectionHelper>
    {
        public Color GetPostProcessedColor(Color color)
        {
            if (!_colors.TryGetValue(color, out var adjuted))
            {
                _texture.SetPixel(0, 0, color);
                _texture.Apply();
                // Blit changes the active render target, and ReadPixels below reads from that
                // target, so the previous target is saved and restored afterwards.
                var rt = RenderTexture.active;

                Graphics.Blit(_texture, _renderTexture,
                    CameraController.Current.GetComponent<ColorCorrectionLookup>().Material);
                _texture.ReadPixels(new Rect(0, 0, 1, 1), 0, 0);
                _texture.Apply();
                RenderTexture.active = rt;

                adjuted = _texture.GetPixel(0, 0);
                _colors[color] = adjuted;
            }

            return adjuted;
        }

        internal static void CopyColorCorrection(Camera source, Camera target)
        {
            var sourceColorCorrection = source.GetComponent<ColorCorrectionLookup>();
            var targetColorCorrection = target.gameObject.AddComponent<ColorCorrectionLookup>();
            targetColorCorrection.shader = sourceColorCorrection.shader;
            // Instantiating the LUT gives the target its own texture rather than sharing the
            // source's.
            targetColorCorrection.converted3DLut =
                UnityEngine.Object.Instantiate(sourceColorCorrection.converted3DLut);
        }

        protected override void OnDeinitialize()
        {
            UnityEngine.Object.Destroy(_texture);
            // Released before destruction, so the GPU memory is freed along with the object.
            _renderTexture.Release();
            UnityEngine.Object.Destroy(_renderTexture);
        }

        protected override void OnInitialize()
        {
            _texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            _renderTexture = new RenderTexture(1, 1, 24, RenderTextureFormat.ARGB32);
        }

        private readonly Dictionary<Color, Color> _colors = new Dictionary<Color, Color>();
        private RenderTexture _renderTexture;
        private Texture2D _texture;
    }
}
