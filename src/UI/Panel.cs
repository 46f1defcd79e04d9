/*
 * Draws a UI graphic shaped by a mask sprite. The sprite is one of three built-in rounded sprites
 * picked by the corner type, or the custom sprite for any other type. With a mask sprite, the mesh
 * is a nine-slice grid. Its border cells can borrow UVs from neighbouring cells to square off
 * disabled corners, and the fill amount then cuts it horizontally; without a mask sprite the base
 * Graphic mesh is used. Each vertex carries uv0 (position mapped into the texture's UV rect), uv1
 * (mask sprite UVs) and uv2 (blur strength), so the canvas is asked for the TexCoord1 and
 * TexCoord2 channels. Materials come from a shared cache keyed by sprite and blur state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Sprites;
using UnityEngine.UI;
using QuateRel.Utils;

namespace QuateRel.UI
{
    [HideFromR]
    [RequireComponent(typeof(CanvasRenderer))]
    public class Panel : MaskableGraphic
    {
	    /// <summary>
	    /// Scratch buffers shared by all Panel instances: OnPopulateMesh clears them, AddQuad
	    /// appends to them, and the result is handed to the VertexHelper.
	    /// </summary>
	    private static readonly List<UIVertex> _vertices = new List<UIVertex>();

	    private static readonly List<int> _indices = new List<int>();

	    /// <summary>
	    /// Tangent and normal written unchanged into every generated vertex.
	    /// </summary>
	    private static readonly Vector4 DefaultTangent = new Vector4(1, 0, 0, -1);

	    private static readonly Vector3 DefaultNormal = Vector3.back;

	    [SerializeField]
	    private PanelCornerType _cornersType;

	    [SerializeField]
	    private Sprite _customSprite;

	    /// <summary>
	    /// Crossing zero switches between the plain and blurred cached materials; any nonzero value
	    /// only changes vertex uv2.
	    /// </summary>
	    [SerializeField]
	    [Range(0f, 1f)]
	    private float _blurAmount;

	    [SerializeField]
	    [EnumFlag]
	    private PanelCorners _corners = PanelCorners.All;

	    [SerializeField]
	    private bool _fillCenter = true;

	    [SerializeField]
	    [Range(0f, 1f)]
	    private float _fillAmount = 1f;

	    [SerializeField]
	    private bool _inverseFill;

	    [SerializeField]
	    private Rect _uvRect = Rect.MinMaxRect(0f, 0f, 1f, 1f);

	    [SerializeField]
	    private Texture _texture;

	    /// <summary>
	    /// Returns the cached material for the current mask sprite and blur state, or null when
	    /// there is no mask sprite.
	    /// </summary>
	    public override Material defaultMaterial
	    {
		    get
		    {
			    Sprite maskSprite = GetMaskSprite();
			    if (maskSprite != null)
			    {
				    bool blurred = ShouldApplyBlur();
				    return LazyManager<PanelMaterialCache>.Current.Get(maskSprite, blurred);
			    }
			    return null;
		    }
	    }

	    /// <summary>
	    /// The custom sprite is only used as the mask when the corner type is none of the built-in
	    /// rounded types, but changing it still dirties both mesh and material.
	    /// </summary>
	    public Sprite CustomSprite
	    {
		    get
		    {
			    return _customSprite;
		    }
		    set
		    {
			    if (_customSprite != value)
			    {
				    _customSprite = value;
				    SetVerticesDirty();
				    SetMaterialDirty();
			    }
		    }
	    }

	    public Texture Texture
	    {
		    get
		    {
			    return _texture;
		    }
		    set
		    {
			    if (_texture != value)
			    {
				    _texture = value;
				    SetVerticesDirty();
				    SetMaterialDirty();
			    }
		    }
	    }

	    public bool FillCenter
	    {
		    get
		    {
			    return _fillCenter;
		    }
		    set
		    {
			    if (_fillCenter != value)
			    {
				    _fillCenter = value;
				    SetVerticesDirty();
			    }
		    }
	    }

	    public float FillAmount
	    {
		    get
		    {
			    return _fillAmount;
		    }
		    set
		    {
			    if (_fillAmount != value)
			    {
				    _fillAmount = value;
				    SetVerticesDirty();
			    }
		    }
	    }

	    public bool InverseFill
	    {
		    get
		    {
			    return _inverseFill;
		    }
		    set
		    {
			    if (_inverseFill != value)
			    {
				    _inverseFill = value;
				    SetVerticesDirty();
			    }
		    }
	    }

	    /// <summary>
	    /// Ratio of the mask sprite's pixels per unit to the canvas reference pixels per unit, each
	    /// defaulting to 100 when missing; for example a 200 ppu sprite on a 100 ppu canvas gives
	    /// 2, so GenerateSprite halves the sprite borders.
	    /// </summary>
	    public float PixelsPerUnit
	    {
		    get
		    {
			    float num = 100f;
			    Sprite maskSprite = GetMaskSprite();
			    if (maskSprite)
			    {
				    num = maskSprite.pixelsPerUnit;
			    }
			    float num2 = 100f;
			    if (base.canvas)
			    {
				    num2 = base.canvas.referencePixelsPerUnit;
			    }
			    return num / num2;
		    }
	    }

	    public Rect UVRect
	    {
		    get
		    {
			    return _uvRect;
		    }
		    set
		    {
			    if (_uvRect != value)
			    {
				    _uvRect = value;
				    SetVerticesDirty();
			    }
		    }
	    }

	    public override Texture mainTexture
	    {
		    get
		    {
			    return _texture;
		    }
	    }

	    public PanelCorners EnabledCorners
	    {
		    get
		    {
			    return _corners;
		    }
		    set
		    {
			    if (_corners != value)
			    {
				    _corners = value;
				    SetVerticesDirty();
			    }
		    }
	    }

	    /// <summary>
	    /// Changing the corner type changes the mask sprite and so affects both mesh and material,
	    /// hence SetAllDirty.
	    /// </summary>
	    public PanelCornerType CornersType
	    {
		    get
		    {
			    return _cornersType;
		    }
		    set
		    {
			    if (_cornersType != value)
			    {
				    _cornersType = value;
				    SetAllDirty();
			    }
		    }
	    }

	    public float BlurAmount
	    {
		    get
		    {
			    return _blurAmount;
		    }
		    set
		    {
			    // Input is clamped to 0..1 before comparing, so setting 1.5 when already 1 does
			    // nothing.
			    float value2 = Mathf.Clamp01(value);
			    if (_blurAmount != value2)
			    {
				    // The material only needs rebuilding when blur turns on or off, because that
				    // decides which cached material is used; the amount itself lives in vertex
				    // uv2, so vertices are always dirtied.
				    if (_blurAmount == 0f || value2 == 0)
				    {
					    SetMaterialDirty();
				    }
				    _blurAmount = value2;
				    SetVerticesDirty();
			    }
		    }
	    }

	    /// <summary>
	    /// The extra shader channels are requested again whenever the canvas may have changed,
	    /// because AddQuad writes uv1 and uv2.
	    /// </summary>
	    protected override void OnEnable()
	    {
		    base.OnEnable();
		    InvalidateCanvasAdditionalShaderChannels();
	    }

	    /// <summary>
	    /// The mask sprite's texture is bound as the alpha texture, falling back to the white
	    /// texture when there is no mask sprite.
	    /// </summary>
	    protected override void UpdateMaterial()
	    {
		    base.UpdateMaterial();
		    Sprite maskSprite = GetMaskSprite();
		    Texture2D texture2D = (maskSprite != null) ? maskSprite.texture : Graphic.s_WhiteTexture;
		    base.canvasRenderer.SetAlphaTexture(texture2D);
	    }

	    protected override void OnPopulateMesh(VertexHelper toFill)
	    {
		    // The static buffers must be emptied before GenerateSprite appends, or geometry from
		    // the previous panel would be kept.
		    toFill.Clear();
		    _vertices.Clear();
		    _indices.Clear();
		    Sprite maskSprite = GetMaskSprite();
		    if (maskSprite == null)
		    {
			    base.OnPopulateMesh(toFill);
		    }
		    else
		    {
			    GenerateSprite(maskSprite, toFill);
			    toFill.AddUIVertexStream(_vertices, _indices);
		    }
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

	    /// <summary>
	    /// The flags are ORed in, so channels already enabled on the canvas stay enabled.
	    /// </summary>
	    private void InvalidateCanvasAdditionalShaderChannels()
	    {
		    if (base.canvas != null)
		    {
			    base.canvas.additionalShaderChannels |= (AdditionalCanvasShaderChannels.TexCoord1 | AdditionalCanvasShaderChannels.TexCoord2);
		    }
	    }

	    private Sprite GetMaskSprite()
	    {
		    Sprite result = null;
		    switch (_cornersType)
		    {
		    case PanelCornerType.Round3:
			    result = R.Textures.UI.PanelRounded3;
			    break;
		    case PanelCornerType.Round5:
			    result = R.Textures.UI.PanelRounded5;
			    break;
		    case PanelCornerType.Round10:
			    result = R.Textures.UI.PanelRounded10;
			    break;
		    default:
			    result = _customSprite;
			    break;
		    }
		    return result;
	    }

	    /// <summary>
	    /// Builds the nine-slice corner points in coordinates relative to the rect's min corner.
	    /// Example: a 100x40 rect with 10-unit borders and ratio 1 gives outer points (0,0) and
	    /// (100,40) and inner points (10,10) and (90,30). Fill below 0.001 produces no geometry.
	    /// </summary>
	    private void GenerateSprite(Sprite sprite, VertexHelper toFill)
	    {
		    if (_fillAmount < 0.001f)
		    {
			    return;
		    }
		    Vector4 outerUV = DataUtility.GetOuterUV(sprite);
		    Vector4 innerUV = DataUtility.GetInnerUV(sprite);
		    Vector4 border = sprite.border;
		    Rect pixelAdjustedRect = GetPixelAdjustedRect();
		    float num = PixelsPerUnit;
		    // Sprite borders are in sprite pixels; dividing by the pixel ratio gives canvas units
		    // before they are fitted to the rect.
		    Vector4 adjustedBorders = GetAdjustedBorders(border / num, pixelAdjustedRect);
		    Vector2 min = new Vector2(0f, 0f);
		    Vector2 min2 = new Vector2(adjustedBorders.x, adjustedBorders.y);
		    Vector2 max = new Vector2(pixelAdjustedRect.width - adjustedBorders.z, pixelAdjustedRect.height - adjustedBorders.w);
		    Vector2 max2 = new Vector2(pixelAdjustedRect.width, pixelAdjustedRect.height);
		    Vector2 min3 = new Vector2(outerUV.x, outerUV.y);
		    Vector2 min4 = new Vector2(innerUV.x, innerUV.y);
		    Vector2 max3 = new Vector2(innerUV.z, innerUV.w);
		    Vector2 max4 = new Vector2(outerUV.z, outerUV.w);
		    Fill(pixelAdjustedRect, new Vertex(min, min3), new Vertex(min2, min4), new Vertex(max, max3), new Vertex(max2, max4));
	    }

	    /// <summary>
	    /// Cell layout, with y up: quad is the centre, quad2 bottom-left, quad3 left edge, quad4
	    /// top-left, quad5 bottom edge, quad6 top edge, quad7 bottom-right, quad8 right edge, quad9
	    /// top-right. Disabled corners keep their positions but take another cell's UVs, so the
	    /// mask draws a straight or filled shape there.
	    /// </summary>
	    private void Fill(Rect rect, Vertex min, Vertex minInner, Vertex maxInner, Vertex max)
	    {
		    Quad quad = new Quad(minInner, maxInner);
		    Quad quad2 = new Quad(min, minInner);
		    Quad quad3 = new Quad(new Vertex(min.X, minInner.Y), new Vertex(minInner.X, maxInner.Y));
		    Quad quad4 = new Quad(new Vertex(min.X, maxInner.Y), new Vertex(minInner.X, max.Y));
		    Quad quad5 = new Quad(new Vertex(minInner.X, min.Y), new Vertex(maxInner.X, minInner.Y));
		    Quad quad6 = new Quad(new Vertex(minInner.X, maxInner.Y), new Vertex(maxInner.X, max.Y));
		    Quad quad7 = new Quad(new Vertex(maxInner.X, min.Y), new Vertex(max.X, minInner.Y));
		    Quad quad8 = new Quad(new Vertex(maxInner.X, minInner.Y), new Vertex(max.X, maxInner.Y));
		    Quad quad9 = new Quad(new Vertex(maxInner.X, maxInner.Y), new Vertex(max.X, max.Y));
		    if (_fillCenter)
		    {
			    AddQuad(quad, rect);
		    }
		    // When only the right side is enabled, the left corners take the bottom and top edge
		    // UVs and the left edge takes the centre UVs, so the whole left side is drawn flat.
		    if (_corners == PanelCorners.Right)
		    {
			    quad2.ReplaceUV(quad5);
			    quad4.ReplaceUV(quad6);
			    quad3.ReplaceUV(quad);
		    }
		    else if (_corners == PanelCorners.Top)
		    {
			    quad2.ReplaceUV(quad3);
			    quad7.ReplaceUV(quad8);
			    quad5.ReplaceUV(quad);
		    }
		    else if (_corners == PanelCorners.Bottom)
		    {
			    quad4.ReplaceUV(quad3);
			    quad9.ReplaceUV(quad8);
			    quad6.ReplaceUV(quad);
		    }
		    else if (_corners == PanelCorners.Left)
		    {
			    quad9.ReplaceUV(quad6);
			    quad7.ReplaceUV(quad5);
			    quad8.ReplaceUV(quad);
		    }
		    else
		    {
			    if (!IsCornerEnabled(PanelCorners.BottomLeft))
			    {
				    quad2.ReplaceUV(quad);
			    }
			    if (!IsCornerEnabled(PanelCorners.TopLeft))
			    {
				    quad4.ReplaceUV(quad);
			    }
			    if (!IsCornerEnabled(PanelCorners.TopRight))
			    {
				    quad9.ReplaceUV(quad);
			    }
			    if (!IsCornerEnabled(PanelCorners.BottomRight))
			    {
				    quad7.ReplaceUV(quad);
			    }
		    }
		    AddQuad(quad2, rect);
		    AddQuad(quad3, rect);
		    AddQuad(quad4, rect);
		    AddQuad(quad5, rect);
		    AddQuad(quad6, rect);
		    AddQuad(quad7, rect);
		    AddQuad(quad8, rect);
		    AddQuad(quad9, rect);
	    }

	    /// <summary>
	    /// True only when every bit of the given flag is set.
	    /// </summary>
	    private bool IsCornerEnabled(PanelCorners corner)
	    {
		    return (_corners & corner) == corner;
	    }

	    /// <summary>
	    /// Clips the cell by the fill amount, then appends four vertices and two triangles (0,1,2)
	    /// and (2,3,0) in the order bottom-left, top-left, top-right, bottom-right.
	    /// </summary>
	    private void AddQuad(Quad quad, Rect rect)
	    {
		    RemapQuad(ref quad, rect, _fillAmount, _inverseFill);
		    Vertex min = quad.Min;
		    Vertex max = quad.Max;
		    Vector2 uv = new Vector2(min.X.Position, min.Y.Position);
		    Vector2 uv2 = new Vector2(max.X.Position, max.Y.Position);
		    Vector2 vector = uv2 - uv;
		    // Cells narrower or shorter than 0.001 are dropped; this covers zero-size borders and
		    // cells fully cut away by the fill.
		    if (vector.x < 0.001f || vector.y < 0.001f)
		    {
			    return;
		    }
		    Vector2 uv3 = new Vector2(min.X.UV, min.Y.UV);
		    Vector2 vector2 = new Vector2(max.X.UV, max.Y.UV);
		    int count = _vertices.Count;
		    // Blur strength is passed as 1 minus the amount, so 0.25 blur gives uv2 (0.75, 0);
		    // with no blur uv2 is zero.
		    Vector2 vector3 = ShouldApplyBlur() ? new Vector2(1f - _blurAmount, 0f) : Vector2.zero;
		    // Positions are offset by rect.position because cell coordinates start at the rect's
		    // min corner. uv0 divides by rect size and maps into _uvRect; for example x 50 in a
		    // 100-wide rect with the default UV rect gives 0.5.
		    _vertices.Add(new UIVertex
		    {
			    color = this.color,
			    position = new Vector2(uv.x, uv.y) + rect.position,
			    uv0 = new Vector2(uv.x / rect.width * _uvRect.width + _uvRect.x, uv.y / rect.height * _uvRect.height + _uvRect.y),
			    uv1 = new Vector2(uv3.x, uv3.y),
			    uv2 = vector3,
			    normal = DefaultNormal,
			    tangent = DefaultTangent
		    });
		    _vertices.Add(new UIVertex
		    {
			    color = this.color,
			    position = new Vector2(uv.x, uv2.y) + rect.position,
			    uv0 = new Vector2(uv.x / rect.width * _uvRect.width + _uvRect.x, uv2.y / rect.height * _uvRect.height + _uvRect.y),
			    uv1 = new Vector2(uv3.x, vector2.y),
			    uv2 = vector3,
			    normal = DefaultNormal,
			    tangent = DefaultTangent
		    });
		    _vertices.Add(new UIVertex
		    {
			    color = this.color,
			    position = new Vector2(uv2.x, uv2.y) + rect.position,
			    uv0 = new Vector2(uv2.x / rect.width * _uvRect.width + _uvRect.x, uv2.y / rect.height * _uvRect.height + _uvRect.y),
			    uv1 = new Vector2(vector2.x, vector2.y),
			    uv2 = vector3,
			    normal = DefaultNormal,
			    tangent = DefaultTangent
		    });
		    _vertices.Add(new UIVertex
		    {
			    color = this.color,
			    position = new Vector2(uv2.x, uv.y) + rect.position,
			    uv0 = new Vector2(uv2.x / rect.width * _uvRect.width + _uvRect.x, uv.y / rect.height * _uvRect.height + _uvRect.y),
			    uv1 = new Vector2(vector2.x, uv3.y),
			    uv2 = vector3,
			    normal = DefaultNormal,
			    tangent = DefaultTangent
		    });
		    _indices.Add(count);
		    _indices.Add(count + 1);
		    _indices.Add(count + 2);
		    _indices.Add(count + 2);
		    _indices.Add(count + 3);
		    _indices.Add(count);
	    }

	    /// <summary>
	    /// Cuts the cell at x = width × fill, clamped into the cell, and interpolates the UV at the
	    /// same fraction. Example: width 100, fill 0.3, cell 10..90 with UV 0.2..0.8 gives cut 30,
	    /// t 0.25 and UV 0.35, so the cell becomes 10..30. With inverse fill the amount becomes 0.7
	    /// and the left edge moves instead, so the right 30% stays visible.
	    /// </summary>
	    private static void RemapQuad(ref Quad quadInfo, Rect rect, float fillAmount, bool inverseFill)
	    {
		    if (inverseFill)
		    {
			    fillAmount = 1f - fillAmount;
		    }
		    float num = Mathf.Clamp(rect.width * fillAmount, quadInfo.Min.X.Position, quadInfo.Max.X.Position);
		    float t = Mathf.InverseLerp(quadInfo.Min.X.Position, quadInfo.Max.X.Position, num);
		    float num2 = Mathf.Lerp(quadInfo.Min.X.UV, quadInfo.Max.X.UV, t);
		    if (inverseFill)
		    {
			    quadInfo.Min.X.UV = num2;
			    quadInfo.Min.X.Position = num;
		    }
		    else
		    {
			    quadInfo.Max.X.UV = num2;
			    quadInfo.Max.X.Position = num;
		    }
	    }

	    /// <summary>
	    /// Handles x (i = 0) and y (i = 1), with border[i] the left or bottom border and border[i +
	    /// 2] the right or top border. It first scales by the pixel-adjusted size over the rect
	    /// size, skipped when the rect size is 0. If the two borders exceed the size, both shrink
	    /// proportionally; for example height 15 with 10 + 10 scales each to 7.5.
	    /// </summary>
	    private Vector4 GetAdjustedBorders(Vector4 border, Rect adjustedRect)
	    {
		    Rect rect = base.rectTransform.rect;
		    for (int i = 0; i <= 1; i++)
		    {
			    if (rect.size[i] != 0f)
			    {
				    float num = adjustedRect.size[i] / rect.size[i];
				    border[i] *= num;
				    border[i + 2] *= num;
			    }
			    float num2 = border[i] + border[i + 2];
			    if (adjustedRect.size[i] < num2 && num2 != 0f)
			    {
				    float num = adjustedRect.size[i] / num2;
				    border[i] *= num;
				    border[i + 2] *= num;
			    }
		    }
		    return border;
	    }

	    private bool ShouldApplyBlur()
	    {
		    return BlurAmount > 0f;
	    }

	    /// <summary>
	    /// Holds position and UV for each axis separately, so RemapQuad can move one edge's x
	    /// without touching y.
	    /// </summary>
	    private struct Vertex
	    {
		    public VertexComponent X;

		    public VertexComponent Y;

		    public Vertex(VertexComponent x, VertexComponent y)
		    {
			    X = x;
			    Y = y;
		    }

		    public Vertex(Vector2 position, Vector2 uv)
		    {
			    X = new VertexComponent(position.x, uv.x);
			    Y = new VertexComponent(position.y, uv.y);
		    }
	    }

	    private struct VertexComponent
	    {
		    public float Position;

		    public float UV;

		    public VertexComponent(float position, float uV)
		    {
			    this.Position = position;
			    this.UV = uV;
		    }
	    }

	    private struct Quad
	    {
		    public Vertex Min;

		    public Vertex Max;

		    public Quad(Vertex bottomLeft, Vertex topRight)
		    {
			    Min = bottomLeft;
			    Max = topRight;
		    }

		    /// <summary>
		    /// Copies only UVs and keeps this cell's positions, so the cell stays in place but
		    /// samples another part of the mask.
		    /// </summary>
		    public void ReplaceUV(Quad source)
		    {
			    Min.X.UV = source.Min.X.UV;
			    Min.Y.UV = source.Min.Y.UV;
			    Max.X.UV = source.Max.X.UV;
			    Max.Y.UV = source.Max.Y.UV;
		    }
	    }
    }
}
