/*
 * Exposes game resources (materials, prefabs, a scene-control image, shaders, text settings and
 * textures) as static properties grouped in nested static classes of R. Every property here has
 * the same shape: it passes its own private static backing field by reference to RHelper.Load,
 * along with a slash-separated path whose leading folders follow the nesting, such as
 * Materials/Signals for R.Materials.Signals. Because the field goes by ref, whatever the helper
 * stores there stays in static state and is what the next read of that property starts from. No
 * other code in these classes touches those fields, and no property here depends on another.
 */
using UnityEngine;
using UnityEngine.Audio;
using QuateRel;
using QuateRel.Audio;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using QuateRel.Electricity;
using QuateRel.Utils;

namespace QuateRel {
	public static partial class R {
		#region Materials
		public static partial class Materials {
			/// <summary>
			/// Groups the signal materials; each colour variant is a separate asset at its own path
			/// with its own cache field.
			/// </summary>
			public static class Signals {
				/// <summary>
				/// Static reference fields start as null and are written only through the ref
				/// handed to RHelper.Load in the matching property below, never directly.
				/// </summary>
				private static Material _BlockGreen;
				private static Material _BlockRed;
				private static Material _ChainBlockGreen;
				private static Material _ChainBlockRed;
				private static Material _ChainBlockYellow;

				/// <summary>
				/// The call names no type, so the only type information it carries is the backing
				/// field's declared type; changing a field's type changes what is asked for under
				/// the same path.
				/// </summary>
				public static Material BlockGreen => RHelper.Load(ref _BlockGreen, "Materials/Signals/BlockGreen");
				public static Material BlockRed => RHelper.Load(ref _BlockRed, "Materials/Signals/BlockRed");
				/// <summary>
				/// The Chain variants live beside the Block variants in Materials/Signals, with a
				/// yellow state that the Block set does not have.
				/// </summary>
				public static Material ChainBlockGreen => RHelper.Load(ref _ChainBlockGreen, "Materials/Signals/ChainBlockGreen");
				public static Material ChainBlockRed => RHelper.Load(ref _ChainBlockRed, "Materials/Signals/ChainBlockRed");
				public static Material ChainBlockYellow => RHelper.Load(ref _ChainBlockYellow, "Materials/Signals/ChainBlockYellow");
			} // class Signals

			/// <summary>
			/// This nested class is also named UI. Inside Materials, a bare "UI" means this class
			/// rather than the QuateRel.UI namespace, which is why types from that namespace are
			/// written out in full elsewhere in R.
			/// </summary>
			public static class UI {
				/// <summary>
				/// Same backing-field pattern as Signals, with paths under Materials/UI.
				/// </summary>
				private static Material _FrostedGlassFallback;
				private static Material _ProgressBarMaterial;
				private static Material _RectangleGraphicMaterial;
				private static Material _ToggleSwitchGraphicMaterial;

				/// <summary>
				/// Shares its name with Shaders.FrostedGlassFallback, but this one is a Material at
				/// Materials/UI/FrostedGlassFallback with its own field, so reading one property
				/// never fills the other.
				/// </summary>
				public static Material FrostedGlassFallback => RHelper.Load(ref _FrostedGlassFallback, "Materials/UI/FrostedGlassFallback");
				public static Material ProgressBarMaterial => RHelper.Load(ref _ProgressBarMaterial, "Materials/UI/ProgressBarMaterial");
				public static Material RectangleGraphicMaterial => RHelper.Load(ref _RectangleGraphicMaterial, "Materials/UI/RectangleGraphicMaterial");
				public static Material ToggleSwitchGraphicMaterial => RHelper.Load(ref _ToggleSwitchGraphicMaterial, "Materials/UI/ToggleSwitchGraphicMaterial");
			} // class UI

		} // class Materials
		#endregion

		#region Prefabs
		/// <summary>
		/// Each property's type is the component or asset type of its backing field, so callers get
		/// that type directly, for example a CameraController from Camera and a UnityEngine.Camera
		/// from UICamera, rather than a general object.
		/// </summary>
		public static class Prefabs {
			/// <summary>
			/// Prefab fields use the same null-until-loaded pattern; their paths are flat, Prefabs/
			/// followed by the property name.
			/// </summary>
			private static AmbientPlayer _AmbientPlayer;
			/// <summary>
			/// The two container types are loaded from the Prefabs folder like the components, with
			/// the backing field's type deciding what is requested.
			/// </summary>
			private static GradientContainer _BodyTintGradient;
			private static CameraController _Camera;
			private static AnimationCurveContainer _DistanceToDensity;
			/// <summary>
			/// Written in full because the nested Materials.UI class shadows the QuateRel.UI
			/// namespace by name inside R.
			/// </summary>
			private static QuateRel.UI.StandaloneInputModuleEx _EventSystem;
			/// <summary>
			/// These fields are spelled with their namespaces; the properties below use the short
			/// names and still refer to the same types.
			/// </summary>
			private static UnityEngine.Light _Light;
			private static UnityEngine.Transform _Particles;
			private static UnityEngine.ParticleSystem _Smoke;
			private static QuateRel.Audio.AudioSourceController _SoundtrackPlayer;
			private static UnityEngine.AudioSource _SourceTemplate;
			private static QuateRel.Tracks.Rails.TrainAudioIndicator _TrainAudioIndicator;
			private static QuateRel.Tracks.Rails.TrainDummyIndicator _TrainDummyIndicator;
			/// <summary>
			/// Must stay fully qualified: inside Prefabs, a bare Camera names the Camera property
			/// declared below, whose type is CameraController, not the Unity camera type.
			/// </summary>
			private static UnityEngine.Camera _UICamera;
			private static QuateRel.Electricity.WireRenderer _Wire;

			public static AmbientPlayer AmbientPlayer => RHelper.Load(ref _AmbientPlayer, "Prefabs/AmbientPlayer");
			public static GradientContainer BodyTintGradient => RHelper.Load(ref _BodyTintGradient, "Prefabs/BodyTintGradient");
			/// <summary>
			/// Because this property is named Camera, any code inside Prefabs that means the Unity
			/// type has to write UnityEngine.Camera, as UICamera does.
			/// </summary>
			public static CameraController Camera => RHelper.Load(ref _Camera, "Prefabs/Camera");
			public static AnimationCurveContainer DistanceToDensity => RHelper.Load(ref _DistanceToDensity, "Prefabs/DistanceToDensity");
			public static StandaloneInputModuleEx EventSystem => RHelper.Load(ref _EventSystem, "Prefabs/EventSystem");
			/// <summary>
			/// The type and the property share the name Light; C# still reads the first Light as
			/// the type because the property's type is that same type. The same holds for Transform
			/// is not the case here, since that property is named Particles.
			/// </summary>
			public static Light Light => RHelper.Load(ref _Light, "Prefabs/Light");
			public static Transform Particles => RHelper.Load(ref _Particles, "Prefabs/Particles");
			public static ParticleSystem Smoke => RHelper.Load(ref _Smoke, "Prefabs/Smoke");
			public static AudioSourceController SoundtrackPlayer => RHelper.Load(ref _SoundtrackPlayer, "Prefabs/SoundtrackPlayer");
			public static AudioSource SourceTemplate => RHelper.Load(ref _SourceTemplate, "Prefabs/SourceTemplate");
			public static TrainAudioIndicator TrainAudioIndicator => RHelper.Load(ref _TrainAudioIndicator, "Prefabs/TrainAudioIndicator");
			public static TrainDummyIndicator TrainDummyIndicator => RHelper.Load(ref _TrainDummyIndicator, "Prefabs/TrainDummyIndicator");
			/// <summary>
			/// Written as UnityEngine.Camera for the reason given on the Camera property above; a
			/// bare Camera here would not resolve to a type.
			/// </summary>
			public static UnityEngine.Camera UICamera => RHelper.Load(ref _UICamera, "Prefabs/UICamera");
			public static WireRenderer Wire => RHelper.Load(ref _Wire, "Prefabs/Wire");
		} // class Prefabs
		#endregion

		#region SceneControl
		/// <summary>
		/// Holds one resource, using the same backing-field pattern with a SceneControl/ path.
		/// </summary>
		public static class SceneControl {
			/// <summary>
			/// Written with the UnityEngine.UI prefix because, inside namespace QuateRel, a bare UI
			/// resolves first to QuateRel.UI, so UI.Image would be looked up in that namespace.
			/// </summary>
			private static UnityEngine.UI.Image _BasicLoadingIndicatorContent;

			public static UnityEngine.UI.Image BasicLoadingIndicatorContent => RHelper.Load(ref _BasicLoadingIndicatorContent, "SceneControl/BasicLoadingIndicatorContent");
		} // class SceneControl
		#endregion

		#region Shaders
		/// <summary>
		/// Returns Shader objects, not materials. A shader and a material with matching names, such
		/// as FrostedGlassFallback, sit at different paths with separate fields, so loading one
		/// does not load the other.
		/// </summary>
		public static class Shaders {
			/// <summary>
			/// One cache field per shader, each null until its property is first read through
			/// RHelper.Load.
			/// </summary>
			private static Shader _AlphaBlendShader;
			private static Shader _BlitShader;
			private static Shader _ClippingPlaneShader;
			private static Shader _ConveyorBeltShader;
			private static Shader _DilateShader;
			private static Shader _DirectionShader;
			private static Shader _DustShader;
			private static Shader _FrostedGlass;
			private static Shader _FrostedGlassFallback;
			private static Shader _GradientSkyboxShader;
			private static Shader _IconRendererPaletteShader;
			private static Shader _KawaseBlur;
			private static Shader _LandShader;
			private static Shader _OverlayShader;
			private static Shader _PaletteShader;
			private static Shader _PaletteWriteShader;
			private static Shader _PanelShader;
			private static Shader _ProgressBarShader;
			private static Shader _RailBlockShader;
			private static Shader _RectangleGraphicShader;
			private static Shader _SeparableBlur;
			private static Shader _SkyboxFog;
			private static Shader _SliceShader;
			private static Shader _StorageNetworkConnectionShader;
			private static Shader _TestShader;
			private static Shader _ToggleSwitchShader;
			private static Shader _UILineShader;
			private static Shader _UpscaleShader;
			private static Shader _VoxelHighlightShader;
			private static Shader _WaterShader;

			/// <summary>
			/// Paths here are Shaders/ followed by the property name exactly, including the Shader
			/// suffix where the name has it and leaving it out where it does not (FrostedGlass,
			/// KawaseBlur, SkyboxFog).
			/// </summary>
			public static Shader AlphaBlendShader => RHelper.Load(ref _AlphaBlendShader, "Shaders/AlphaBlendShader");
			public static Shader BlitShader => RHelper.Load(ref _BlitShader, "Shaders/BlitShader");
			public static Shader ClippingPlaneShader => RHelper.Load(ref _ClippingPlaneShader, "Shaders/ClippingPlaneShader");
			public static Shader ConveyorBeltShader => RHelper.Load(ref _ConveyorBeltShader, "Shaders/ConveyorBeltShader");
			public static Shader DilateShader => RHelper.Load(ref _DilateShader, "Shaders/DilateShader");
			public static Shader DirectionShader => RHelper.Load(ref _DirectionShader, "Shaders/DirectionShader");
			public static Shader DustShader => RHelper.Load(ref _DustShader, "Shaders/DustShader");
			/// <summary>
			/// FrostedGlass and FrostedGlassFallback are two distinct shader assets with separate
			/// fields; which one callers choose is not decided here.
			/// </summary>
			public static Shader FrostedGlass => RHelper.Load(ref _FrostedGlass, "Shaders/FrostedGlass");
			public static Shader FrostedGlassFallback => RHelper.Load(ref _FrostedGlassFallback, "Shaders/FrostedGlassFallback");
			public static Shader GradientSkyboxShader => RHelper.Load(ref _GradientSkyboxShader, "Shaders/GradientSkyboxShader");
			public static Shader IconRendererPaletteShader => RHelper.Load(ref _IconRendererPaletteShader, "Shaders/IconRendererPaletteShader");
			public static Shader KawaseBlur => RHelper.Load(ref _KawaseBlur, "Shaders/KawaseBlur");
			public static Shader LandShader => RHelper.Load(ref _LandShader, "Shaders/LandShader");
			public static Shader OverlayShader => RHelper.Load(ref _OverlayShader, "Shaders/OverlayShader");
			public static Shader PaletteShader => RHelper.Load(ref _PaletteShader, "Shaders/PaletteShader");
			public static Shader PaletteWriteShader => RHelper.Load(ref _PaletteWriteShader, "Shaders/PaletteWriteShader");
			public static Shader PanelShader => RHelper.Load(ref _PanelShader, "Shaders/PanelShader");
			public static Shader ProgressBarShader => RHelper.Load(ref _ProgressBarShader, "Shaders/ProgressBarShader");
			public static Shader RailBlockShader => RHelper.Load(ref _RailBlockShader, "Shaders/RailBlockShader");
			public static Shader RectangleGraphicShader => RHelper.Load(ref _RectangleGraphicShader, "Shaders/RectangleGraphicShader");
			/// <summary>
			/// KawaseBlur and SeparableBlur are separate assets; picking one over the other is left
			/// to callers.
			/// </summary>
			public static Shader SeparableBlur => RHelper.Load(ref _SeparableBlur, "Shaders/SeparableBlur");
			public static Shader SkyboxFog => RHelper.Load(ref _SkyboxFog, "Shaders/SkyboxFog");
			public static Shader SliceShader => RHelper.Load(ref _SliceShader, "Shaders/SliceShader");
			public static Shader StorageNetworkConnectionShader => RHelper.Load(ref _StorageNetworkConnectionShader, "Shaders/StorageNetworkConnectionShader");
			public static Shader TestShader => RHelper.Load(ref _TestShader, "Shaders/TestShader");
			public static Shader ToggleSwitchShader => RHelper.Load(ref _ToggleSwitchShader, "Shaders/ToggleSwitchShader");
			public static Shader UILineShader => RHelper.Load(ref _UILineShader, "Shaders/UILineShader");
			public static Shader UpscaleShader => RHelper.Load(ref _UpscaleShader, "Shaders/UpscaleShader");
			public static Shader VoxelHighlightShader => RHelper.Load(ref _VoxelHighlightShader, "Shaders/VoxelHighlightShader");
			public static Shader WaterShader => RHelper.Load(ref _WaterShader, "Shaders/WaterShader");
		} // class Shaders
		#endregion

		#region Text
		/// <summary>
		/// Nests four groups, Fonts, FontSizes, FontStyles and TextAnchors, and each group's paths
		/// take the form Text/&lt;group&gt;/&lt;name&gt;.
		/// </summary>
		public static class Text {

			#region Text.Fonts
			/// <summary>
			/// Four font entries, each with its own field, so the Common and Monospace families at
			/// different weights load independently.
			/// </summary>
			public static class Fonts {
				private static FontVariable _CommonRegular;
				private static FontVariable _CommonSemibold;
				private static FontVariable _MonospaceBold;
				private static FontVariable _MonospaceRegular;

				/// <summary>
				/// The backing field's FontVariable type is what gets requested under this path,
				/// like every other property in R.
				/// </summary>
				public static FontVariable CommonRegular => RHelper.Load(ref _CommonRegular, "Text/Fonts/CommonRegular");
				public static FontVariable CommonSemibold => RHelper.Load(ref _CommonSemibold, "Text/Fonts/CommonSemibold");
				public static FontVariable MonospaceBold => RHelper.Load(ref _MonospaceBold, "Text/Fonts/MonospaceBold");
				public static FontVariable MonospaceRegular => RHelper.Load(ref _MonospaceRegular, "Text/Fonts/MonospaceRegular");
			} // class Fonts
			#endregion

			#region Text.FontSizes
			/// <summary>
			/// Each size is its own asset under Text/FontSizes, typed by the IntVariable backing
			/// field.
			/// </summary>
			public static class FontSizes {
				private static IntVariable _Normal;
				private static IntVariable _Small;

				/// <summary>
				/// Reading Normal fills only _Normal; Small stays unloaded until its own property
				/// is read.
				/// </summary>
				public static IntVariable Normal => RHelper.Load(ref _Normal, "Text/FontSizes/Normal");
				public static IntVariable Small => RHelper.Load(ref _Small, "Text/FontSizes/Small");
			} // class FontSizes
			#endregion

			#region Text.FontStyles
			/// <summary>
			/// Style entries named after the places they are used, loaded under Text/FontStyles.
			/// </summary>
			public static class FontStyles {
				private static FontStyleVariable _ToolWindowButton;
				private static FontStyleVariable _ToolWindowItemPrice;

				public static FontStyleVariable ToolWindowButton => RHelper.Load(ref _ToolWindowButton, "Text/FontStyles/ToolWindowButton");
				public static FontStyleVariable ToolWindowItemPrice => RHelper.Load(ref _ToolWindowItemPrice, "Text/FontStyles/ToolWindowItemPrice");
			} // class FontStyles
			#endregion

			#region Text.TextAnchors
			/// <summary>
			/// A single anchor entry at Text/TextAnchors/LowerRight.
			/// </summary>
			public static class TextAnchors {
				private static TextAnchorVariable _LowerRight;

				public static TextAnchorVariable LowerRight => RHelper.Load(ref _LowerRight, "Text/TextAnchors/LowerRight");
			} // class TextAnchors
			#endregion

		} // class Text
		#endregion

		#region Textures
		public static partial class Textures {
			/// <summary>
			/// Texture fields mix Sprite, Texture2D and one Texture3D; for each entry the field
			/// type, not the path, sets the requested type.
			/// </summary>
			private static Sprite _Arrow;
			private static Sprite _BtGradient;
			private static Sprite _BuildingLabel;
			private static Sprite _CapacityNotSet;
			private static Sprite _Circle;
			private static Sprite _Circle18x18;
			private static Sprite _Circle32;
			private static Sprite _Circle6x6;
			private static Sprite _CircleDemand;
			private static Sprite _CircleThin;
			/// <summary>
			/// The cursor and corner fields are Texture2D rather than Sprite, so their properties
			/// hand back raw textures.
			/// </summary>
			private static Texture2D _CityBorder;
			private static Texture2D _Clouds;
			private static Texture2D _Corners2;
			private static Texture2D _Corners3;
			private static Texture2D _Corners4;
			private static Texture2D _Corners5;
			private static Texture2D _Corners6;
			private static Texture2D _Cursor;
			private static Texture2D _CursorColorpick;
			private static Texture2D _CursorDrag;
			private static Texture2D _CursorInfo;
			private static Texture2D _CursorLocked;
			private static Texture2D _CursorNo;
			private static Texture2D _CursorPointer;
			private static Texture2D _DashedLine;
			private static Sprite _Discord;
			private static Sprite _FakeItemIcon;
			private static Sprite _FatPlate;
			private static Sprite _FatRoundedPlate;
			private static Texture2D _Glass;
			private static Texture2D _GlassPalette;
			private static Sprite _GoalHex;
			private static Texture2D _Grid;
			private static Texture2D _Ground;
			private static Sprite _Hexagon;
			private static Sprite _HexagonFill;
			private static Sprite _HexagonStroke;
			private static Sprite _KnobCircle;
			private static Sprite _KnobTriangle;
			private static Texture2D _Lines;
			private static Sprite _LogoOutlined128x128;
			private static Sprite _LogoOutlined32x32;
			private static Sprite _LogoOutlinedNoPadding;
			private static Sprite _Logo128;
			private static Sprite _Logo16;
			private static Sprite _Logo32;
			private static Sprite _Logo512;
			private static Sprite _LogoOutlined;
			private static Sprite _LogoText;
			private static Sprite _LogoText256;
			private static Texture2D _LOL;
			private static Texture2D _Lut;
			private static Texture2D _Lut2;
			private static Texture2D _Lut3;
			/// <summary>
			/// The only Texture3D in the class; the other Lut fields are Texture2D.
			/// </summary>
			private static Texture3D _Lut3d;
			private static Texture2D _Noise;
			private static Texture2D _Noise100;
			private static Texture2D _NoisyTexture;
			private static Texture2D _Palette4x4;
			private static Texture2D _Photo;
			private static Sprite _Plate;
			private static Sprite _PlateBottom;
			private static Sprite _RlGradient;
			private static Sprite _RoundedPlate;
			private static Sprite _RoundedRectangleBorder2px;
			private static Texture2D _Shadow;
			private static Texture2D _Smoke;
			private static Sprite _Splash;
			private static Texture2D _SteamBg;
			private static Texture2D _StorageNetworkConnection;
			private static Sprite _TbGradient;
			private static Texture2D _Test;
			private static Texture2D _Texture;
			private static Texture2D _Texture1;
			private static Texture2D _Tilemap;
			private static Sprite _Tip;
			private static Sprite _TriangleBigDown;
			private static Sprite _VehicleEditorWindowCheckbox;
			private static Sprite _VehicleEditorWindowCheckboxChecked;
			private static Texture2D _Water;
			private static Texture2D _WhiteNoise;
			private static Sprite _WhiteSquare;
			private static Texture2D _XmasBlurBg;

			/// <summary>
			/// Unlike the other classes, these paths do not repeat the property name: they use
			/// lower-case, underscore-separated file names (BtGradient reads Textures/bt_gradient,
			/// CapacityNotSet reads Textures/capacity_not_set). Each path therefore has to be
			/// written out by hand for every entry rather than derived from the name.
			/// </summary>
			public static Sprite Arrow => RHelper.Load(ref _Arrow, "Textures/arrow");
			public static Sprite BtGradient => RHelper.Load(ref _BtGradient, "Textures/bt_gradient");
			public static Sprite BuildingLabel => RHelper.Load(ref _BuildingLabel, "Textures/building_label");
			public static Sprite CapacityNotSet => RHelper.Load(ref _CapacityNotSet, "Textures/capacity_not_set");
			/// <summary>
			/// The one exception to the lower-case naming: this path keeps a capital C,
			/// Textures/Circle, so it is a different path from the lower-case circle_ entries
			/// below.
			/// </summary>
			public static Sprite Circle => RHelper.Load(ref _Circle, "Textures/Circle");
			/// <summary>
			/// The size suffix is part of the file name, so Circle18x18, Circle32 and Circle6x6 are
			/// three assets with three fields, all separate from Circle above.
			/// </summary>
			public static Sprite Circle18x18 => RHelper.Load(ref _Circle18x18, "Textures/circle_18x18");
			public static Sprite Circle32 => RHelper.Load(ref _Circle32, "Textures/circle_32");
			public static Sprite Circle6x6 => RHelper.Load(ref _Circle6x6, "Textures/circle_6x6");
			public static Sprite CircleDemand => RHelper.Load(ref _CircleDemand, "Textures/circle_demand");
			public static Sprite CircleThin => RHelper.Load(ref _CircleThin, "Textures/circle_thin");
			public static Texture2D CityBorder => RHelper.Load(ref _CityBorder, "Textures/city_border");
			public static Texture2D Clouds => RHelper.Load(ref _Clouds, "Textures/clouds");
			/// <summary>
			/// Each numbered corners texture is a separate file and field; the digit comes straight
			/// from the file name.
			/// </summary>
			public static Texture2D Corners2 => RHelper.Load(ref _Corners2, "Textures/corners2");
			public static Texture2D Corners3 => RHelper.Load(ref _Corners3, "Textures/corners3");
			public static Texture2D Corners4 => RHelper.Load(ref _Corners4, "Textures/corners4");
			public static Texture2D Corners5 => RHelper.Load(ref _Corners5, "Textures/corners5");
			public static Texture2D Corners6 => RHelper.Load(ref _Corners6, "Textures/corners6");
			/// <summary>
			/// The cursor family shares the cursor prefix. Cursor itself reads Textures/cursor and
			/// the variants add an underscore and a suffix, such as cursor_drag.
			/// </summary>
			public static Texture2D Cursor => RHelper.Load(ref _Cursor, "Textures/cursor");
			public static Texture2D CursorColorpick => RHelper.Load(ref _CursorColorpick, "Textures/cursor_colorpick");
			public static Texture2D CursorDrag => RHelper.Load(ref _CursorDrag, "Textures/cursor_drag");
			public static Texture2D CursorInfo => RHelper.Load(ref _CursorInfo, "Textures/cursor_info");
			public static Texture2D CursorLocked => RHelper.Load(ref _CursorLocked, "Textures/cursor_locked");
			public static Texture2D CursorNo => RHelper.Load(ref _CursorNo, "Textures/cursor_no");
			public static Texture2D CursorPointer => RHelper.Load(ref _CursorPointer, "Textures/cursor_pointer");
			public static Texture2D DashedLine => RHelper.Load(ref _DashedLine, "Textures/dashed_line");
		} // class Textures
		#endregion
	} // class R
} // namespace QuateRel
