/*
 * Draws one or two font glyphs as a single UI graphic and reports their measured size to the
 * layout system. Both icon strings are joined by a line break and generated in one TextGenerator
 * pass, using the font chosen by _font and a line spacing of 0. OnPopulateMesh converts the
 * generated quads from pixels to local units and can recenter them on their geometric bounds. It
 * then snaps them to the pixel grid and colours them: the first quad takes the primary colour when
 * a primary icon exists, and every other quad takes the secondary colour. The layout getters
 * rebuild the same text with the same settings to measure it. While the component is enabled, it
 * listens for font atlas rebuilds so the mesh is regenerated against the new texture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    [RequireComponent(typeof(CanvasRenderer))]
    public class StackedIcon : MaskableGraphic, ILayoutElement
    {
        protected StackedIcon()
        {
            // Turning off legacy generation makes Graphic call OnPopulateMesh(VertexHelper), which
            // this class overrides.
            useLegacyMeshGeneration = false;
        }

        public bool AlignByGeometry
        {
            get => _alignByGeometry;
            set
            {
                // Alignment moves the vertices and also changes what GetWidth and GetHeight
                // return, so both the mesh and the layout are marked dirty.
                if (Helper.Set(ref _alignByGeometry, value))
                {
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        /// <summary>
        /// The material comes from the selected font, and mainTexture below is read from it, so
        /// switching fonts also switches the atlas.
        /// </summary>
        public override Material defaultMaterial => FontIcon.GetFont(_font).material;

        public FontIcon.FontIconFont Font
        {
            get => _font;
            set
            {
                if (Helper.Set(ref _font, value))
                {
                    // A different font changes the material, the glyph shapes and the measured
                    // size, so every part of the graphic is marked dirty.
                    SetAllDirty();
                }
            }
        }

        public int FontSize
        {
            get => _fontSize;
            set
            {
                // The value is clamped before the comparison, so 0 is stored as 1 and 250 as 100.
                // Assigning 250 again while 100 is stored changes nothing.
                value = Mathf.Clamp(value, 1, 100);
                if (Helper.Set(ref _fontSize, value))
                {
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public override Texture mainTexture => defaultMaterial.mainTexture;

        public Color PrimaryColor
        {
            get => _primaryColor;
            set
            {
                if (Helper.Set(ref _primaryColor, value))
                {
                    // A colour only affects vertex colours, so the layout is not marked dirty.
                    SetVerticesDirty();
                }
            }
        }

        public string PrimaryIcon
        {
            get => _primaryIcon;
            set 
            {
                // Null is stored as "", so assigning null when the field is already "" counts as
                // no change.
                if (Helper.Set(ref _primaryIcon, value ?? ""))
                {
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public Color SecondaryColor
        {
            get => _secondaryColor;
            set
            {
                if (Helper.Set(ref _secondaryColor, value))
                {
                    SetVerticesDirty();
                }
            }
        }

        public string SecondaryIcon
        {
            get => _secondaryIcon;
            set
            {
                if (Helper.Set(ref _secondaryIcon, value ?? ""))
                {
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        /// <summary>
        /// A flexible size of -1 opts out of flexible sizing. Minimum and preferred sizes are both
        /// the measured glyph size.
        /// </summary>
        float ILayoutElement.flexibleHeight => -1;

        float ILayoutElement.flexibleWidth => -1;

        int ILayoutElement.layoutPriority => 0;

        float ILayoutElement.minHeight => GetHeight();

        float ILayoutElement.minWidth => GetWidth();

        float ILayoutElement.preferredHeight => GetHeight();

        float ILayoutElement.preferredWidth => GetWidth();

        /// <summary>
        /// Nothing is cached here, because GetWidth and GetHeight generate the text on every query.
        /// </summary>
        void ILayoutElement.CalculateLayoutInputHorizontal()
        {
        }

        void ILayoutElement.CalculateLayoutInputVertical()
        {
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // Font.textureRebuilt is a static event, so the handler is removed again whenever the
            // component is disabled.
            UnityEngine.Font.textureRebuilt -= OnFontTextureRebuilt;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            UnityEngine.Font.textureRebuilt += OnFontTextureRebuilt;
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();

            var rect = rectTransform.rect;
            var generationSettings = GetGenerationSettings(rect.size);
            // The errors are logged against gameObject. The generator's output is in pixels,
            // because GetGenerationSettings sets scaleFactor to the canvas scale.
            _textGenerator.PopulateWithErrors(GetText(), generationSettings, gameObject);
            var verts = _textGenerator.verts;
            // When both icons are empty the text is empty and there are no vertices, so the mesh
            // stays cleared.
            if (verts.Count == 0)
            {
                return;
            }

            // With a canvas scale of 2, a vertex at x = 40 px ends up at x = 20 in local units.
            var unitsPerPixel = 1f / GetPixelsPerUnit();
            Vector2 offset = Vector2.zero;
            if (_alignByGeometry)
            {
                // The offset moves the centre of the glyph bounds to the local origin. For
                // example, bounds with xMin = -3 and width 10 give offset.x = -2.
                var bounds = GetGeometryBounds(verts);
                offset = -new Vector2(
                    bounds.xMin + bounds.width / 2,
                    bounds.yMin + bounds.height / 2);
            }

            var hasPrimaryIcon = HasIcon(_primaryIcon);
            // Only the first vertex is snapped to the pixel grid. Its correction is then added to
            // every vertex, so all glyphs shift by the same sub-pixel amount and keep their
            // relative positions.
            var vertexShift = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel + offset;
            var vertexCorrection = PixelAdjustPoint(vertexShift) - vertexShift;
            for (var i = 0; i < verts.Count; i++)
            {
                var vert = verts[i];
                // The generator emits four vertices per glyph quad. They are collected in _verts
                // and sent as one quad when the fourth vertex arrives.
                var iQuad = i % 4;

                vert.position *= unitsPerPixel;
                vert.position.x += offset.x + vertexCorrection.x;
                vert.position.y += offset.y + vertexCorrection.y;
                // Only the first quad, the first character of GetText, gets the primary colour.
                // When the primary icon is empty, every quad uses the secondary colour.
                vert.color = hasPrimaryIcon && i < 4 ? _primaryColor : _secondaryColor;

                _verts[iQuad] = vert;

                if (iQuad == 3)
                {
                    vh.AddUIVertexQuad(_verts);
                }
            }
        }

        private static bool HasIcon(string icon)
        {
            return !string.IsNullOrEmpty(icon);
        }

        private TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // Overflow in both directions means the text never wraps or truncates. Geometry
            // alignment is off here because OnPopulateMesh and the size getters apply it
            // themselves.
            return new TextGenerationSettings()
            {
                generationExtents = extents,
                fontSize = _fontSize,
                textAnchor = TextAnchor.MiddleCenter,
                scaleFactor = GetPixelsPerUnit(),
                font = FontIcon.GetFont(_font),
                pivot = rectTransform.pivot,
                horizontalOverflow = HorizontalWrapMode.Overflow,
                verticalOverflow = VerticalWrapMode.Overflow,
                resizeTextMaxSize = 0,
                resizeTextMinSize = 0,
                alignByGeometry = false,
                lineSpacing = 0,
                richText = false,
                resizeTextForBestFit = false,
                updateBounds = true
            };
        }

        /// <summary>
        /// The bounds are computed in local units, by scaling each vertex by the inverse of the
        /// canvas scale before taking the minimum and maximum.
        /// </summary>
        private Rect GetGeometryBounds(IList<UIVertex> verts)
        {
            var unitsPerPixel = 1f / GetPixelsPerUnit();
            var min = new Vector2(float.MaxValue, float.MaxValue);
            var max = new Vector2(float.MinValue, float.MinValue);
            for (int iVert = 0; iVert < verts.Count; iVert++)
            {
                var v = (Vector2)(verts[iVert].position * unitsPerPixel);
                min.x = Mathf.Min(min.x, v.x);
                min.y = Mathf.Min(min.y, v.y);
                max.x = Mathf.Max(max.x, v.x);
                max.y = Mathf.Max(max.y, v.y);
            }

            var width = max.x - min.x;
            var height = max.y - min.y;
            return new Rect(min.x, min.y, width, height);
        }

        private float GetHeight()
        {
            // The generation width is the pixel-adjusted rect width and the height is 0.
            var settings = GetGenerationSettings(new Vector2(GetPixelAdjustedRect().size.x, 0));
            _textGenerator.Populate(GetText(), settings);

            // Without geometry alignment, the generator's text extents are returned. With it, the
            // tight bounds of the glyph vertices are returned instead.
            if (!_alignByGeometry)
            {
                return _textGenerator.rectExtents.height;
            }

            var bounds = GetGeometryBounds(_textGenerator.verts);
            return bounds.height;
        }

        private float GetPixelsPerUnit()
        {
            // Without a canvas, a scale of 1 is assumed.
            return canvas == null ? 1 : canvas.scaleFactor;
        }

        /// <summary>
        /// With both icons set, the result is primary + "\n" + secondary. With one set, it is that
        /// one. With neither, it is the secondary string, which is empty.
        /// </summary>
        private string GetText()
        {
            var hasPrimaryIcon = HasIcon(_primaryIcon);
            var hasSecondaryIcon = HasIcon(_secondaryIcon);
            if (hasPrimaryIcon && hasSecondaryIcon)
            {
                return _primaryIcon + "\n" + _secondaryIcon;
            }

            return hasPrimaryIcon ? _primaryIcon : _secondaryIcon;
        }

        private float GetWidth()
        {
            // Zero extents work together with horizontal overflow to measure the unconstrained
            // width.
            var settings = GetGenerationSettings(Vector2.zero);
            _textGenerator.Populate(GetText(), settings);

            if (!_alignByGeometry)
            {
                return _textGenerator.rectExtents.width;
            }

            var bounds = GetGeometryBounds(_textGenerator.verts);
            return bounds.width;
        }

        private void OnFontTextureRebuilt(Font font)
        {
            // Rebuilds of other fonts are ignored. Invalidate drops the generator's cached result,
            // so the next mesh pass picks up the new atlas.
            if (FontIcon.GetFont(_font) == font)
            {
                _textGenerator.Invalidate();
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// This static scratch buffer is shared by every instance and refilled for each quad.
        /// </summary>
        private static readonly UIVertex[] _verts = new UIVertex[4];
        /// <summary>
        /// The initial capacity of 3 characters covers two glyphs and the line break.
        /// </summary>
        private readonly TextGenerator _textGenerator = new TextGenerator(3);

        [SerializeField]
        private bool _alignByGeometry;

        [SerializeField]
        private FontIcon.FontIconFont _font;

        [SerializeField]
        private int _fontSize = 14;

        [SerializeField]
        private Color _primaryColor = Color.black.WithAlpha(0.5f);

        [SerializeField]
        private string _primaryIcon = "\uE976";

        [SerializeField]
        private Color _secondaryColor = Color.magenta;

        [SerializeField]
        private string _secondaryIcon = "\uE975";
    }
}
