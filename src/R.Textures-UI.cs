/*
 * Exposes a project's art and UI prefab assets as static typed properties, grouped in nested
 * static classes by folder. Each getter passes its own private static backing field by reference,
 * together with a fixed relative path, to Utils.RHelper.Load and returns the result. Because the
 * field is passed by `ref`, Load can write what it obtained into that field, so the field can
 * carry the asset from one read to the next. Each property is expression-bodied, so every read
 * calls Load again. Whether a read loads the asset or reuses it depends on that helper.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.UI.Controls;
// Resource loader for namespace QuateRel
using Utils = QuateRel.Utils;

namespace QuateRel
{
    public static partial class R
    {
        #region Textures

        public static partial class Textures
        {
            /// <summary>
            /// The path is relative and has no file extension. Its folder part mirrors the nesting
            /// of these classes, so "Textures/..." goes with R.Textures. The string is the only
            /// link to the asset, and the compiler cannot check it. Renaming or moving the asset
            /// means editing this literal by hand, or Load will be asked for a path that no longer
            /// matches.
            /// </summary>
            public static Sprite Discord => Utils.RHelper.Load(ref _Discord, "Textures/discord");
            public static Sprite FakeItemIcon => Utils.RHelper.Load(ref _FakeItemIcon, "Textures/fake_item_icon");
            public static Sprite FatPlate => Utils.RHelper.Load(ref _FatPlate, "Textures/fat_plate");
            public static Sprite FatRoundedPlate => Utils.RHelper.Load(ref _FatRoundedPlate, "Textures/fat_rounded_plate");
            /// <summary>
            /// Some getters here return Texture2D and others return Sprite. A `ref` argument must
            /// match its parameter's type exactly. So the type that Load is asked for is fixed by
            /// the backing field, and the field and the property type must be changed together.
            /// </summary>
            public static Texture2D Glass => Utils.RHelper.Load(ref _Glass, "Textures/glass");
            public static Texture2D GlassPalette => Utils.RHelper.Load(ref _GlassPalette, "Textures/glass_palette");
            public static Sprite GoalHex => Utils.RHelper.Load(ref _GoalHex, "Textures/goal_hex");
            public static Texture2D Grid => Utils.RHelper.Load(ref _Grid, "Textures/grid");
            public static Texture2D Ground => Utils.RHelper.Load(ref _Ground, "Textures/ground");
            public static Sprite Hexagon => Utils.RHelper.Load(ref _Hexagon, "Textures/hexagon");
            public static Sprite HexagonFill => Utils.RHelper.Load(ref _HexagonFill, "Textures/hexagon_fill");
            public static Sprite HexagonStroke => Utils.RHelper.Load(ref _HexagonStroke, "Textures/hexagon_stroke");
            public static Sprite KnobCircle => Utils.RHelper.Load(ref _KnobCircle, "Textures/knob_circle");
            public static Sprite KnobTriangle => Utils.RHelper.Load(ref _KnobTriangle, "Textures/knob_triangle");
            public static Texture2D Lines => Utils.RHelper.Load(ref _Lines, "Textures/lines");
            /// <summary>
            /// Path names are copied verbatim, hyphens included, even where neighbouring entries
            /// use underscores, as in "logo_128" below. Normalising them in the string alone would
            /// point the getter at a different name.
            /// </summary>
            public static Sprite LogoOutlined128x128 => Utils.RHelper.Load(ref _LogoOutlined128x128, "Textures/logo-outlined-128x128");
            public static Sprite LogoOutlined32x32 => Utils.RHelper.Load(ref _LogoOutlined32x32, "Textures/logo-outlined-32x32");
            public static Sprite LogoOutlinedNoPadding => Utils.RHelper.Load(ref _LogoOutlinedNoPadding, "Textures/logo-outlined-no-padding");
            public static Sprite Logo128 => Utils.RHelper.Load(ref _Logo128, "Textures/logo_128");
            public static Sprite Logo16 => Utils.RHelper.Load(ref _Logo16, "Textures/logo_16");
            public static Sprite Logo32 => Utils.RHelper.Load(ref _Logo32, "Textures/logo_32");
            public static Sprite Logo512 => Utils.RHelper.Load(ref _Logo512, "Textures/logo_512");
            public static Sprite LogoOutlined => Utils.RHelper.Load(ref _LogoOutlined, "Textures/logo_outlined");
            public static Sprite LogoText => Utils.RHelper.Load(ref _LogoText, "Textures/logo_text");
            public static Sprite LogoText256 => Utils.RHelper.Load(ref _LogoText256, "Textures/logo_text_256");
            public static Texture2D LOL => Utils.RHelper.Load(ref _LOL, "Textures/LOL");
            public static Texture2D Lut => Utils.RHelper.Load(ref _Lut, "Textures/lut");
            public static Texture2D Lut2 => Utils.RHelper.Load(ref _Lut2, "Textures/lut2");
            public static Texture2D Lut3 => Utils.RHelper.Load(ref _Lut3, "Textures/lut3");
            /// <summary>
            /// This is the only getter in the file typed as Texture3D. Its backing field must be
            /// declared as Texture3D too, or the `ref` argument will not compile against it.
            /// </summary>
            public static Texture3D Lut3d => Utils.RHelper.Load(ref _Lut3d, "Textures/lut3d");
            public static Texture2D Noise => Utils.RHelper.Load(ref _Noise, "Textures/noise");
            public static Texture2D Noise100 => Utils.RHelper.Load(ref _Noise100, "Textures/noise100");
            public static Texture2D NoisyTexture => Utils.RHelper.Load(ref _NoisyTexture, "Textures/noisy_texture");
            public static Texture2D Palette4x4 => Utils.RHelper.Load(ref _Palette4x4, "Textures/palette_4x4");
            public static Texture2D Photo => Utils.RHelper.Load(ref _Photo, "Textures/photo");
            public static Sprite Plate => Utils.RHelper.Load(ref _Plate, "Textures/plate");
            public static Sprite PlateBottom => Utils.RHelper.Load(ref _PlateBottom, "Textures/plate_bottom");
            public static Sprite RlGradient => Utils.RHelper.Load(ref _RlGradient, "Textures/rl_gradient");
            public static Sprite RoundedPlate => Utils.RHelper.Load(ref _RoundedPlate, "Textures/rounded_plate");
            public static Sprite RoundedRectangleBorder2px => Utils.RHelper.Load(ref _RoundedRectangleBorder2px, "Textures/rounded_rectangle_border_2px");
            public static Texture2D Shadow => Utils.RHelper.Load(ref _Shadow, "Textures/shadow");
            public static Texture2D Smoke => Utils.RHelper.Load(ref _Smoke, "Textures/smoke");
            public static Sprite Splash => Utils.RHelper.Load(ref _Splash, "Textures/splash");
            public static Texture2D SteamBg => Utils.RHelper.Load(ref _SteamBg, "Textures/steam_bg");
            public static Texture2D StorageNetworkConnection => Utils.RHelper.Load(ref _StorageNetworkConnection, "Textures/storage_network_connection");
            public static Sprite TbGradient => Utils.RHelper.Load(ref _TbGradient, "Textures/tb_gradient");
            public static Texture2D Test => Utils.RHelper.Load(ref _Test, "Textures/test");
            public static Texture2D Texture => Utils.RHelper.Load(ref _Texture, "Textures/texture");
            public static Texture2D Texture1 => Utils.RHelper.Load(ref _Texture1, "Textures/texture1");
            public static Texture2D Tilemap => Utils.RHelper.Load(ref _Tilemap, "Textures/tilemap");
            public static Sprite Tip => Utils.RHelper.Load(ref _Tip, "Textures/tip");
            public static Sprite TriangleBigDown => Utils.RHelper.Load(ref _TriangleBigDown, "Textures/triangle_big_down");
            public static Sprite VehicleEditorWindowCheckbox => Utils.RHelper.Load(ref _VehicleEditorWindowCheckbox, "Textures/vehicle_editor_window_checkbox");
            public static Sprite VehicleEditorWindowCheckboxChecked => Utils.RHelper.Load(ref _VehicleEditorWindowCheckboxChecked, "Textures/vehicle_editor_window_checkbox_checked");
            public static Texture2D Water => Utils.RHelper.Load(ref _Water, "Textures/water");
            public static Texture2D WhiteNoise => Utils.RHelper.Load(ref _WhiteNoise, "Textures/white_noise");
            public static Sprite WhiteSquare => Utils.RHelper.Load(ref _WhiteSquare, "Textures/white_square");
            public static Texture2D XmasBlurBg => Utils.RHelper.Load(ref _XmasBlurBg, "Textures/xmas_blur_bg");

            /// <summary>
            /// Each nested class adds one path segment. Here assets come from
            /// "Textures/AssetEditing/...", so callers write R.Textures.AssetEditing.Hue.
            /// </summary>
            public static class AssetEditing
            {
                #region AssetEditing

                /// <summary>
                /// This is the cache slot for Hue. It starts as null and is handed to Load by
                /// reference. Nothing else in this file reads or writes it.
                /// </summary>
                private static Sprite _Hue;

                /// <summary>
                /// The path's folder segment has to match the class that owns the property. Moving
                /// the property to another nested class does not move the asset it loads.
                /// </summary>
                public static Sprite Hue => Utils.RHelper.Load(ref _Hue, "Textures/AssetEditing/hue");

                #endregion
            }

            /// <summary>
            /// This class holds assets under "Textures/GameUI". At present it has one sprite.
            /// </summary>
            public static class GameUI
            {
                #region GameUI

                private static Sprite _GameUIBorder;

                public static Sprite GameUIBorder => Utils.RHelper.Load(ref _GameUIBorder, "Textures/GameUI/game_ui_border");

                #endregion
            }

            /// <summary>
            /// This class holds indicator sprites under "Textures/Indications". Each property pairs
            /// with exactly one private field declared just above the getters.
            /// </summary>
            public static class Indications
            {
                #region Indications

                /// <summary>
                /// The field name keeps the asset's spelling, "damand". The path string, the field
                /// and the property all use that same spelling.
                /// </summary>
                private static Sprite _Damand;
                private static Sprite _Warning;

                public static Sprite Damand => Utils.RHelper.Load(ref _Damand, "Textures/Indications/damand");
                public static Sprite Warning => Utils.RHelper.Load(ref _Warning, "Textures/Indications/warning");

                #endregion
            }

            /// <summary>
            /// This class holds the main menu background textures. Here the asset names are
            /// capitalised, so the paths keep that case, for example "Bg1" and not "bg1".
            /// </summary>
            public static class MainMenuBackgrounds
            {
                #region MainMenuBackgrounds

                /// <summary>
                /// Fields are sorted as strings, which is why _Bg10 through _Bg18 come before _Bg2.
                /// Their order has no effect. Each property reads only the field with its own name.
                /// </summary>
                private static Texture2D _Bg1;
                private static Texture2D _Bg10;
                private static Texture2D _Bg11;
                private static Texture2D _Bg12;
                private static Texture2D _Bg13;
                private static Texture2D _Bg14;
                private static Texture2D _Bg15;
                private static Texture2D _Bg16;
                private static Texture2D _Bg17;
                private static Texture2D _Bg18;
                private static Texture2D _Bg2;
                private static Texture2D _Bg3;
                private static Texture2D _Bg4;
                private static Texture2D _Bg5;
                private static Texture2D _Bg6;
                private static Texture2D _Bg7;
                private static Texture2D _Bg8;
                private static Texture2D _Bg9;
                private static Texture2D _BgXmas1;
                private static Texture2D _BgXmas2;
                private static Texture2D _BgXmas3;

                /// <summary>
                /// Each Bg property maps one-to-one to an asset. Nothing here picks a background at
                /// random or by date; a caller chooses which one to read.
                /// </summary>
                public static Texture2D Bg1 => Utils.RHelper.Load(ref _Bg1, "Textures/MainMenuBackgrounds/Bg1");
                public static Texture2D Bg10 => Utils.RHelper.Load(ref _Bg10, "Textures/MainMenuBackgrounds/Bg10");
                public static Texture2D Bg11 => Utils.RHelper.Load(ref _Bg11, "Textures/MainMenuBackgrounds/Bg11");
                public static Texture2D Bg12 => Utils.RHelper.Load(ref _Bg12, "Textures/MainMenuBackgrounds/Bg12");
                public static Texture2D Bg13 => Utils.RHelper.Load(ref _Bg13, "Textures/MainMenuBackgrounds/Bg13");
                public static Texture2D Bg14 => Utils.RHelper.Load(ref _Bg14, "Textures/MainMenuBackgrounds/Bg14");
                public static Texture2D Bg15 => Utils.RHelper.Load(ref _Bg15, "Textures/MainMenuBackgrounds/Bg15");
                public static Texture2D Bg16 => Utils.RHelper.Load(ref _Bg16, "Textures/MainMenuBackgrounds/Bg16");
                public static Texture2D Bg17 => Utils.RHelper.Load(ref _Bg17, "Textures/MainMenuBackgrounds/Bg17");
                public static Texture2D Bg18 => Utils.RHelper.Load(ref _Bg18, "Textures/MainMenuBackgrounds/Bg18");
                public static Texture2D Bg2 => Utils.RHelper.Load(ref _Bg2, "Textures/MainMenuBackgrounds/Bg2");
                public static Texture2D Bg3 => Utils.RHelper.Load(ref _Bg3, "Textures/MainMenuBackgrounds/Bg3");
                public static Texture2D Bg4 => Utils.RHelper.Load(ref _Bg4, "Textures/MainMenuBackgrounds/Bg4");
                public static Texture2D Bg5 => Utils.RHelper.Load(ref _Bg5, "Textures/MainMenuBackgrounds/Bg5");
                public static Texture2D Bg6 => Utils.RHelper.Load(ref _Bg6, "Textures/MainMenuBackgrounds/Bg6");
                public static Texture2D Bg7 => Utils.RHelper.Load(ref _Bg7, "Textures/MainMenuBackgrounds/Bg7");
                public static Texture2D Bg8 => Utils.RHelper.Load(ref _Bg8, "Textures/MainMenuBackgrounds/Bg8");
                public static Texture2D Bg9 => Utils.RHelper.Load(ref _Bg9, "Textures/MainMenuBackgrounds/Bg9");
                /// <summary>
                /// The BgXmas entries follow the same pattern as the numbered ones: one field, one
                /// fixed path, and no extra logic.
                /// </summary>
                public static Texture2D BgXmas1 => Utils.RHelper.Load(ref _BgXmas1, "Textures/MainMenuBackgrounds/BgXmas1");
                public static Texture2D BgXmas2 => Utils.RHelper.Load(ref _BgXmas2, "Textures/MainMenuBackgrounds/BgXmas2");
                public static Texture2D BgXmas3 => Utils.RHelper.Load(ref _BgXmas3, "Textures/MainMenuBackgrounds/BgXmas3");

                #endregion
            }

            /// <summary>
            /// This class holds signal textures under "Textures/Signals". All five entries are
            /// Texture2D.
            /// </summary>
            public static class Signals
            {
                #region Signals

                private static Texture2D _BlockGreen;
                private static Texture2D _BlockRed;
                private static Texture2D _ChainBlockGreen;
                private static Texture2D _ChainBlockRed;
                private static Texture2D _ChainBlockYellow;

                /// <summary>
                /// The property names equal the asset names, so a new signal texture needs a
                /// matching field, a getter and the exact path string.
                /// </summary>
                public static Texture2D BlockGreen => Utils.RHelper.Load(ref _BlockGreen, "Textures/Signals/BlockGreen");
                public static Texture2D BlockRed => Utils.RHelper.Load(ref _BlockRed, "Textures/Signals/BlockRed");
                public static Texture2D ChainBlockGreen => Utils.RHelper.Load(ref _ChainBlockGreen, "Textures/Signals/ChainBlockGreen");
                public static Texture2D ChainBlockRed => Utils.RHelper.Load(ref _ChainBlockRed, "Textures/Signals/ChainBlockRed");
                public static Texture2D ChainBlockYellow => Utils.RHelper.Load(ref _ChainBlockYellow, "Textures/Signals/ChainBlockYellow");

                #endregion
            }

            /// <summary>
            /// This class is R.Textures.UI, which is a different class from R.UI further down.
            /// Inside R.Textures, the simple name UI resolves to this nested class. Code there that
            /// wants the prefab getters must write R.UI explicitly.
            /// </summary>
            public static class UI
            {
                #region UI

                /// <summary>
                /// These backing fields are all Sprite, which fits panel and border images used on
                /// UI Image components. Each is filled only through its own getter below.
                /// </summary>
                private static Sprite _BorderRounded5;
                private static Sprite _PanelRounded10;
                private static Sprite _PanelRounded10Shadow;
                private static Sprite _PanelRounded3;
                private static Sprite _PanelRounded5;
                private static Sprite _PanelRounded5Shadow;
                private static Sprite _PanelRoundedStroke3;
                private static Sprite _PanelRoundedStroke5;
                private static Sprite _SliderCompact;

                /// <summary>
                /// The numbers in these names and paths, such as 5 and 10, are part of the asset
                /// names. They do not feed into any computation here.
                /// </summary>
                public static Sprite BorderRounded5 => Utils.RHelper.Load(ref _BorderRounded5, "Textures/UI/border_rounded_5");
                public static Sprite PanelRounded10 => Utils.RHelper.Load(ref _PanelRounded10, "Textures/UI/panel_rounded_10");
                public static Sprite PanelRounded10Shadow => Utils.RHelper.Load(ref _PanelRounded10Shadow, "Textures/UI/panel_rounded_10_shadow");
                public static Sprite PanelRounded3 => Utils.RHelper.Load(ref _PanelRounded3, "Textures/UI/panel_rounded_3");
                public static Sprite PanelRounded5 => Utils.RHelper.Load(ref _PanelRounded5, "Textures/UI/panel_rounded_5");
                public static Sprite PanelRounded5Shadow => Utils.RHelper.Load(ref _PanelRounded5Shadow, "Textures/UI/panel_rounded_5_shadow");
                public static Sprite PanelRoundedStroke3 => Utils.RHelper.Load(ref _PanelRoundedStroke3, "Textures/UI/panel_rounded_stroke_3");
                public static Sprite PanelRoundedStroke5 => Utils.RHelper.Load(ref _PanelRoundedStroke5, "Textures/UI/panel_rounded_stroke_5");
                public static Sprite SliderCompact => Utils.RHelper.Load(ref _SliderCompact, "Textures/UI/slider_compact");

                #endregion
            }

            /// <summary>
            /// This class holds sprites under "Textures/VehicleEditorWindow". Two other vehicle
            /// editor checkbox sprites live directly in R.Textures instead, with paths directly
            /// under "Textures/" and no subfolder.
            /// </summary>
            public static class VehicleEditorWindow
            {
                #region VehicleEditorWindow

                private static Sprite _Group;
                private static Sprite _Rectangle;

                public static Sprite Group => Utils.RHelper.Load(ref _Group, "Textures/VehicleEditorWindow/group");
                /// <summary>
                /// This path has a capital R while its sibling "group" is lowercase. The string
                /// must match the asset's actual name, so keep it as written.
                /// </summary>
                public static Sprite Rectangle => Utils.RHelper.Load(ref _Rectangle, "Textures/VehicleEditorWindow/Rectangle");

                #endregion
            }
        }

        #endregion

        #region UI

        public static partial class UI
        {
            /// <summary>
            /// R.UI keeps component-typed backing fields, not textures. Its paths start with "UI/"
            /// instead of "Textures/", and each getter hands back an object of the component type
            /// its field declares.
            /// </summary>
            private static ButtonEx _ContextMenuItem;
            private static LayoutElement _ContextMenuSeparator;
            private static LayoutElement _InputDialogInputField;
            private static QuateRel.UI.PanelGroup _RichViewWindowContent;
            private static ScrollRect _ScrollablePopupContent;
            private static LayoutElement _Separator;
            private static RawImage _SoftwareCursorContent;
            private static Button _WindowCard;
            private static ButtonEx _WindowCloseButton;
            private static VerticalLayoutGroup _WindowContentPlaceholder;
            private static Button _WindowLocateButton;
            private static Button _WindowPrimaryActionButton;
            private static WindowResizer _WindowResizer;
            private static ScrollRect _WindowScrollView;
            private static HorizontalLayoutGroup _WindowTabs;
            private static WindowWindowTitleLoadingIndicator _WindowTitleLoadingIndicator;
            private static LayoutElement _WindowToolbar;

            /// <summary>
            /// Each getter hands Load its backing field typed as a UI component, such as ButtonEx
            /// or LayoutElement. That typed field fixes the type Load is asked for, in the same way
            /// as the texture getters.
            /// </summary>
            public static ButtonEx ContextMenuItem => Utils.RHelper.Load(ref _ContextMenuItem, "UI/ContextMenuItem");
            public static LayoutElement ContextMenuSeparator => Utils.RHelper.Load(ref _ContextMenuSeparator, "UI/ContextMenuSeparator");
            public static LayoutElement InputDialogInputField => Utils.RHelper.Load(ref _InputDialogInputField, "UI/InputDialogInputField");
            /// <summary>
            /// The type is written in full as QuateRel.UI.PanelGroup. Inside class R, the bare name
            /// UI resolves to the nested class R.UI, so an unqualified UI.PanelGroup would look
            /// inside that class instead of the QuateRel.UI namespace.
            /// </summary>
            public static QuateRel.UI.PanelGroup RichViewWindowContent => Utils.RHelper.Load(ref _RichViewWindowContent, "UI/RichViewWindowContent");
            public static ScrollRect ScrollablePopupContent => Utils.RHelper.Load(ref _ScrollablePopupContent, "UI/ScrollablePopupContent");
            public static LayoutElement Separator => Utils.RHelper.Load(ref _Separator, "UI/Separator");
            public static RawImage SoftwareCursorContent => Utils.RHelper.Load(ref _SoftwareCursorContent, "UI/SoftwareCursorContent");
            public static Button WindowCard => Utils.RHelper.Load(ref _WindowCard, "UI/WindowCard");
            public static ButtonEx WindowCloseButton => Utils.RHelper.Load(ref _WindowCloseButton, "UI/WindowCloseButton");
            public static VerticalLayoutGroup WindowContentPlaceholder => Utils.RHelper.Load(ref _WindowContentPlaceholder, "UI/WindowContentPlaceholder");
            public static Button WindowLocateButton => Utils.RHelper.Load(ref _WindowLocateButton, "UI/WindowLocateButton");
            public static Button WindowPrimaryActionButton => Utils.RHelper.Load(ref _WindowPrimaryActionButton, "UI/WindowPrimaryActionButton");
            /// <summary>
            /// The property shares its name with its type, WindowResizer. C# allows this for a
            /// member whose type has the same name, so the declaration compiles as it stands.
            /// </summary>
            public static WindowResizer WindowResizer => Utils.RHelper.Load(ref _WindowResizer, "UI/WindowResizer");
            public static ScrollRect WindowScrollView => Utils.RHelper.Load(ref _WindowScrollView, "UI/WindowScrollView");
            public static HorizontalLayoutGroup WindowTabs => Utils.RHelper.Load(ref _WindowTabs, "UI/WindowTabs");
            /// <summary>
            /// The type name WindowWindowTitleLoadingIndicator is used exactly as declared
            /// elsewhere. Only the property name is shorter.
            /// </summary>
            public static WindowWindowTitleLoadingIndicator WindowTitleLoadingIndicator => Utils.RHelper.Load(ref _WindowTitleLoadingIndicator, "UI/WindowTitleLoadingIndicator");
            public static LayoutElement WindowToolbar => Utils.RHelper.Load(ref _WindowToolbar, "UI/WindowToolbar");

            public static partial class Controls
            {
                #region Controls

                /// <summary>
                /// The Controls backing fields follow the same pattern, with paths under
                /// "UI/Controls/". R.UI.Controls is declared partial, so other declarations of it
                /// can add members.
                /// </summary>
                private static CheckBox _CheckBox;
                private static ToggleSwitchGraphic _ToggleSwitch;

                /// <summary>
                /// CheckBox is both the property name and its type, like WindowResizer above. It
                /// loads from "UI/Controls/CheckBox" through its own cache field.
                /// </summary>
                public static CheckBox CheckBox => Utils.RHelper.Load(ref _CheckBox, "UI/Controls/CheckBox");

                #endregion
            }
        }

        #endregion
    }
}
