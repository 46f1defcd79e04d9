/*
 * Draws a toggle switch as one quad. The shader receives the switch size and an on/off progress
 * value in the second UV channel. Every Update calls Invalidate, which moves _progress toward 1 or
 * 0 according to IsOn and moves _color toward the graphic's color. When the application is not
 * playing, both jump to their targets at once. A change in either value marks the vertices dirty,
 * and PopulateMesh then writes a quad with a fixed aspect ratio, centred in the rect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    [RequireComponent(typeof(CanvasRenderer))]
    [ExecuteAlways]
    public class ToggleSwitchGraphic : ProceduralGraphic
    {
        public bool IsOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                // This only stores the flag. The visuals follow on the next Update, or immediately
                // through InvalidateInstant.
                _isOn = value;
            }
        }

        /// <summary>
        /// TexCoord1 must be enabled on the canvas because uv1 carries the size and progress.
        /// </summary>
        protected override AdditionalCanvasShaderChannels RequiredCanvasShaderChannels => AdditionalCanvasShaderChannels.TexCoord1;

        public void InvalidateInstant()
        {
            Invalidate(instant: true);
        }

        protected override Material GetMaterial()
        {
            return R.Materials.UI.ToggleSwitchGraphicMaterial;
        }

        protected override void PopulateMesh(VertexHelper vh)
        {
            vh.Clear();

            var pAdjustedRect = GetPixelAdjustedRect();
            // Without a canvas, 100 pixels per unit is assumed.
            var referencePixelsPerUnit = canvas != null ? canvas.referencePixelsPerUnit : 100;
            Fit(pAdjustedRect, out float width, out float height, out Vector2 position);
            // A 149 x 100 px quad at 100 pixels per unit gives uv1 = (1.49, 1, progress, 0).
            var uv1 = new Vector4(width / referencePixelsPerUnit, height / referencePixelsPerUnit, _progress, 0f);

            void AddVertex(float uvX, float uvY)
            {
                var offset = new Vector2(uvX * width, uvY * height);
                var uv0 = new Vector2(uvX, uvY);

                vh.AddVert((Vector3)(position + offset), _color, uv0, uv1, Vector3.zero, Vector4.zero);
            }

            // Quad
            AddVertex(0f, 0f);
            AddVertex(0f, 1f);
            AddVertex(1f, 1f);
            AddVertex(1f, 0f);

            // The corners are bottom-left, top-left, top-right and bottom-right, and the two
            // triangles cover the quad.
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        private void Fit(Rect rect, out float width, out float height, out Vector2 position)
        {
            const float PADDING = 0.21f;
            const float ASPECT_RATIO = 1.49f;

            // A rect wider than the ratio is height-bound, otherwise it is width-bound. For a 300
            // x 100 rect: height = 100 - 0.42 = 99.58, width ≈ 148.37, and the x offset ≈ (300 -
            // 148.37) / 2 ≈ 75.81.
            if (rect.width / rect.height > ASPECT_RATIO)
            {
                height = rect.height - PADDING * 2;
                width = height * ASPECT_RATIO;
            }
            else
            {
                width = rect.width - PADDING * 2;
                height = width / ASPECT_RATIO;
            }

            position = rect.position + new Vector2((rect.width - width) / 2, (rect.height - height) / 2);
        }

        private void Invalidate(bool instant)
        {
            var targetProgress = IsOn ? 1 : 0;
            var targetColor = color;
            // At 6 units per second, a full 0 to 1 change takes about 1/6 s. Unscaled time keeps
            // the animation running when timeScale is 0.
            var deltaSpeed = Time.unscaledDeltaTime * 6;
            SetProgress(instant ? targetProgress : Mathf.MoveTowards(_progress, targetProgress, deltaSpeed));
            // The colour is stepped as a Vector4, so the step limits the distance across all four
            // RGBA components together.
            SetColor(instant ? targetColor : (Color)Vector4.MoveTowards(_color, targetColor, deltaSpeed));
        }

        private void SetColor(Color value)
        {
            if (Helper.Set(ref _color, value))
            {
                SetVerticesDirty();
            }
        }

        private void SetProgress(float value)
        {
            if (Helper.Set(ref _progress, value))
            {
                SetVerticesDirty();
            }
        }

        private void Update()
        {
            // With ExecuteAlways, this also runs in edit mode, where it snaps straight to the
            // target.
            Invalidate(instant: !Application.isPlaying);
        }

        [SerializeField]
        private bool _isOn = true;

        /// <summary>
        /// _color and _progress are not serialized. They start at clear and 0 and animate toward
        /// their targets from the first Update.
        /// </summary>
        private Color _color;

        private float _progress;
    }
}
