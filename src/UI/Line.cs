/*
 * Draws a straight line between two points as one textured quad, with a separate color at each
 * end. Changes to width, points, texture stretch or animation speed mark the mesh for rebuilding.
 * The texture selects a shared material from LineMaterialCache. Pointer hits are accepted near the
 * segment. The tiling length and the animation speed reach the shader through the UV1 channel,
 * which the class switches on for whichever canvas currently holds it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public class Line : MaskableGraphic, ICanvasRaycastFilter
    {
        [SerializeField]
        [Min(0)]
        private float _width = 4f;

        [SerializeField]
        private LinePoint _point1 = new LinePoint(0, 0, Color.white);

        [SerializeField]
        private LinePoint _point2 = new LinePoint(100, 50, Color.white);

        [SerializeField]
        [Min(0)]
        private float _textureStretch = 1f;

        [SerializeField]
        private Texture _texture;

        [SerializeField]
        private float _animationSpeed;

        public float Width
        {
            get => _width;
            set
            {
                // Negative widths clamp to zero, so -3 becomes 0; the mesh is rebuilt only when
                // the stored value actually changes.
                var newWidth = Mathf.Max(0, value);
                if (_width != newWidth)
                {
                    _width = newWidth;
                    SetVerticesDirty();
                }
            }
        }

        public LinePoint Point1
        {
            get => _point1;
            set
            {
                if (_point1 != value)
                {
                    _point1 = value;
                    SetVerticesDirty();
                }
            }
        }

        public LinePoint Point2
        {
            get => _point2;
            set
            {
                if (_point2 != value)
                {
                    _point2 = value;
                    SetVerticesDirty();
                }
            }
        }

        /// <summary>
        /// Texture's stretch factor used for texture's aspect ratio calculation.
        /// </summary>
        public float TextureStretch
        {
            get => _textureStretch;
            set
            {
                var newValue = Mathf.Max(0, value);
                if (_textureStretch != newValue)
                {
                    _textureStretch = newValue;
                    SetVerticesDirty();
                }
            }
        }

        public float AnimationSpeed
        {
            get => _animationSpeed;
            set
            {
                if (_animationSpeed != value)
                {
                    _animationSpeed = value;
                    SetVerticesDirty();
                }
            }
        }

        public Texture Texture
        {
            get => _texture;
            set
            {
                // Both vertices and material are marked dirty because defaultMaterial looks up its
                // material by this texture.
                if (_texture != value)
                {
                    _texture = value;
                    SetVerticesDirty();
                    SetMaterialDirty();
                }
            }
        }

        public override Material defaultMaterial
        {
            get
            {
                var texture = mainTexture;
                // Lines that use the same texture share one cached material. The cache throws if
                // the texture is null.
                return LazyManager<LineMaterialCache>.Current.Get(texture);
            }
        }

        public override Texture mainTexture => _texture != null ? _texture : base.mainTexture;

        protected Line()
        {
            // Turning off legacy generation makes the graphic build its mesh through
            // OnPopulateMesh(VertexHelper).
            useLegacyMeshGeneration = false;
        }

        public void ResetTextureStretch()
        {
            // Sets the stretch to the texture's height over its width, so a texture 64 high and
            // 256 wide gives 0.25.
            TextureStretch = (float)mainTexture.height / mainTexture.width;
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // A hit counts up to 2 extra local units beyond the line's half width, so a width of 4
            // accepts points within 4 units of the line.
            var clickDistance = 2;
            var distance = Width / 2 + clickDistance;

            // eventCamera is null for screen-space overlay canvases, which this conversion accepts.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, sp, eventCamera, out var local);

            // Using bounding box for the first check.
            var point1 = Point1.Position;
            var point2 = Point2.Position;
            var bbMin = Vector2.Min(point1, point2);
            var bbMax = Vector2.Max(point1, point2);
            var bb = Rect.MinMaxRect(bbMin.x - distance, bbMin.y - distance, bbMax.x + distance, bbMax.y + distance);
            // This cheap rejection handles points far from both ends before any square root is
            // taken.
            if (!bb.Contains(local))
            {
                return false;
            }
            
            // Calculating the distance.
            var direction = point2 - point1;
            var p0P1 = local - point1;
            var p0P1Length = p0P1.magnitude;
            // This is the length of the point's projection onto the line direction. By Pythagoras,
            // the squared distance from the line is the hypotenuse squared minus this squared. The
            // result measures distance to the infinite line, and the bounding box above limits how
            // far past the ends a hit can be.
            var p1p2DotP0P1 = Vector2.Dot(direction, p0P1) / direction.magnitude;
            var distanceSqr = p0P1Length * p0P1Length - p1p2DotP0P1 * p1p2DotP0P1; // a^2 = c^2 - b^2
            return Mathf.Sqrt(distanceSqr) <= distance;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            InvalidateCanvasAdditionalShaderChannels();
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Clearing first leaves an empty mesh whenever one of the early returns below is
            // taken.
            vh.Clear();
            
            // Make sure we have no division by 0 when calculating texture's aspect ratio.
            if (Width < 0.001f)
            {
                return;
            }

            var point1 = (Vector3)Point1.Position;
            var point2 = (Vector3)Point2.Position;
            var direction = point2 - point1;
            
            // Poor man's texture's aspect ratio support.
            // Note: we assume here that the main texture is tiled.
            var pixelPerUnit = canvas?.referencePixelsPerUnit ?? 100f;
            // This converts the length to canvas units, using 100 when there is no canvas; a
            // 200-pixel line at 100 pixels per unit is 2 units long.
            var lengthInUnits = direction.magnitude / pixelPerUnit;
            if (lengthInUnits < 0.001f)
            {
                return;
            }

            // Generating vertices.
            var normal = Vector3.Cross(direction, Vector3.forward).normalized * (Width / 2 + 1);
            var textureStretch = TextureStretch;
            // UV1 carries the animation speed in x and the number of texture repeats along the
            // line in y; 2 units with stretch 0.5 gives 4 repeats.
            var textureFactor = new Vector2(AnimationSpeed, lengthInUnits / textureStretch);
            // In UV0, u runs from 0 at point1 to 1 at point2, and v runs across the line from the
            // +normal edge to the -normal edge.
            vh.AddVert(point1 + normal, Point1.Color, new Vector2(0, 0), textureFactor, Vector3.zero, Vector4.zero);
            vh.AddVert(point1 - normal, Point1.Color, new Vector2(0, 1), textureFactor, Vector2.zero, Vector4.zero);
            vh.AddVert(point2 - normal, Point2.Color, new Vector2(1, 1), textureFactor, Vector2.zero, Vector4.zero);
            vh.AddVert(point2 + normal, Point2.Color, new Vector2(1, 0), textureFactor, Vector2.zero, Vector4.zero);

            // These two triangles share vertices 0 and 2 and together cover the whole quad.
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            InvalidateCanvasAdditionalShaderChannels();
        }

        protected override void OnCanvasHierarchyChanged()
        {
            base.OnCanvasHierarchyChanged();
            InvalidateCanvasAdditionalShaderChannels();
        }

        private void InvalidateCanvasAdditionalShaderChannels()
        {
            // Using UV1 channel to store texture's aspect ratio.
            if (canvas != null)
            {
                // Without this channel the canvas drops UV1, and the shader would lose the tiling
                // and animation data. The bitwise OR keeps any channels that are already enabled.
                canvas.additionalShaderChannels |= AdditionalCanvasShaderChannels.TexCoord1;
            }
        }
    }
}
