/*
 * Exposes game assets as static properties on R and its nested classes, grouped so that the
 * nesting mirrors the slash-separated path each getter passes to RHelper.Load. Every entry has the
 * same shape: a private static backing field of the asset's type, and a getter that passes that
 * field by reference, with a fixed path string, to RHelper.Load and returns the result. No member
 * here assigns a field directly; the ref argument is the only route by which one can be filled.
 * Audio holds SoundVariable entries and a mixer, Audio.Raw and Raw.Pops hold plain AudioClips, and
 * AssetManagement and AssetEditing hold UI component types.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using QuateRel.AssetEditing;
using QuateRel.AssetManagement.UI;
using QuateRel.Audio;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.Utils;

namespace QuateRel
{
    public static partial class R
    {
        /// <summary>
        /// Backing fields start as null, and the ref argument in the matching getter is the only
        /// place they are handed out. The first call to that getter is therefore the earliest point
        /// at which RHelper.Load can fill one.
        /// </summary>
        private static TextAsset _Supporters;
        private static TextAsset _Translators;
        /// <summary>
        /// Top-level paths are a bare name with no folder prefix, unlike the nested classes, whose
        /// paths start with the class name. Each read of the property calls RHelper.Load again with
        /// the same field and path.
        /// </summary>
        public static TextAsset Supporters { get => RHelper.Load(ref _Supporters, "Supporters"); }
        public static TextAsset Translators { get => RHelper.Load(ref _Translators, "Translators"); }
        public static partial class Audio
        {
            /// <summary>
            /// Each SoundVariable field pairs with one getter whose path is "Audio/" plus the
            /// property name, except LongWay, noted at its getter.
            /// </summary>
            private static SoundVariable _Build;
            private static SoundVariable _BuildBlocked;
            private static SoundVariable _BuildSmall;
            private static SoundVariable _Click;
            private static SoundVariable _Coins;
            /// <summary>
            /// The mixer is the one entry in Audio that is not a SoundVariable. It uses the same
            /// folder prefix and call shape, so only the declared type of its field and property
            /// sets it apart.
            /// </summary>
            private static AudioMixer _DefaultAudioMixer;
            private static SoundVariable _Demolition;
            private static SoundVariable _DemolitionSmall;
            private static SoundVariable _Dig;
            private static SoundVariable _Explosion1;
            private static SoundVariable _Explosion2;
            private static SoundVariable _Explosion3;
            private static SoundVariable _Flatten;
            private static SoundVariable _Hover;
            private static SoundVariable _LongWay;
            private static SoundVariable _Pour;
            private static SoundVariable _SilentClick;
            private static SoundVariable _SoftClick;
            private static SoundVariable _SwitchingUI;
            private static SoundVariable _TreeCut;
            private static SoundVariable _TreePlant;
            private static SoundVariable _TreePlant2;
            private static SoundVariable _Water;
            private static SoundVariable _Wind;
            /// <summary>
            /// Adding a sound takes one new field and one getter that passes that same field. If a
            /// getter passes another entry's field, two properties end up sharing whatever
            /// RHelper.Load stores there.
            /// </summary>
            public static SoundVariable Build { get => RHelper.Load(ref _Build, "Audio/Build"); }
            public static SoundVariable BuildBlocked { get => RHelper.Load(ref _BuildBlocked, "Audio/BuildBlocked"); }
            public static SoundVariable BuildSmall { get => RHelper.Load(ref _BuildSmall, "Audio/BuildSmall"); }
            public static SoundVariable Click { get => RHelper.Load(ref _Click, "Audio/Click"); }
            public static SoundVariable Coins { get => RHelper.Load(ref _Coins, "Audio/Coins"); }
            /// <summary>
            /// Returns the AudioMixer from the same "Audio/" folder that the SoundVariables come
            /// from.
            /// </summary>
            public static AudioMixer DefaultAudioMixer { get => RHelper.Load(ref _DefaultAudioMixer, "Audio/DefaultAudioMixer"); }
            public static SoundVariable Demolition { get => RHelper.Load(ref _Demolition, "Audio/Demolition"); }
            public static SoundVariable DemolitionSmall { get => RHelper.Load(ref _DemolitionSmall, "Audio/DemolitionSmall"); }
            public static SoundVariable Dig { get => RHelper.Load(ref _Dig, "Audio/Dig"); }
            public static SoundVariable Explosion1 { get => RHelper.Load(ref _Explosion1, "Audio/Explosion1"); }
            public static SoundVariable Explosion2 { get => RHelper.Load(ref _Explosion2, "Audio/Explosion2"); }
            public static SoundVariable Explosion3 { get => RHelper.Load(ref _Explosion3, "Audio/Explosion3"); }
            public static SoundVariable Flatten { get => RHelper.Load(ref _Flatten, "Audio/Flatten"); }
            public static SoundVariable Hover { get => RHelper.Load(ref _Hover, "Audio/Hover"); }
            /// <summary>
            /// Here the path does not follow the property name: LongWay loads "Audio/long_way".
            /// Renaming the property must leave the string unchanged, and searching for the asset
            /// by property name will not find it.
            /// </summary>
            public static SoundVariable LongWay { get => RHelper.Load(ref _LongWay, "Audio/long_way"); }
            public static SoundVariable Pour { get => RHelper.Load(ref _Pour, "Audio/Pour"); }
            public static SoundVariable SilentClick { get => RHelper.Load(ref _SilentClick, "Audio/SilentClick"); }
            public static SoundVariable SoftClick { get => RHelper.Load(ref _SoftClick, "Audio/SoftClick"); }
            public static SoundVariable SwitchingUI { get => RHelper.Load(ref _SwitchingUI, "Audio/SwitchingUI"); }
            public static SoundVariable TreeCut { get => RHelper.Load(ref _TreeCut, "Audio/TreeCut"); }
            public static SoundVariable TreePlant { get => RHelper.Load(ref _TreePlant, "Audio/TreePlant"); }
            public static SoundVariable TreePlant2 { get => RHelper.Load(ref _TreePlant2, "Audio/TreePlant2"); }
            public static SoundVariable Water { get => RHelper.Load(ref _Water, "Audio/Water"); }
            public static SoundVariable Wind { get => RHelper.Load(ref _Wind, "Audio/Wind"); }
            public static partial class Raw
            {
                /// <summary>
                /// Raw holds plain AudioClip assets. Several names match entries in Audio (Build,
                /// Click, Wind and others), but they are separate fields read from separate paths
                /// under "Audio/Raw/".
                /// </summary>
                private static AudioClip _Build;
                private static AudioClip _BuildBlocked;
                private static AudioClip _BuildSmall;
                private static AudioClip _BulldozerBig;
                private static AudioClip _BulldozerSmall;
                private static AudioClip _Click;
                private static AudioClip _Coins;
                private static AudioClip _Dig;
                private static AudioClip _Dig2;
                private static AudioClip _DropBig;
                private static AudioClip _DropMedium;
                private static AudioClip _DropSmall;
                private static AudioClip _Explosion1;
                private static AudioClip _Explosion2;
                private static AudioClip _Explosion3;
                private static AudioClip _ForestFelling;
                private static AudioClip _Grah;
                private static AudioClip _HighWind;
                private static AudioClip _Hover;
                private static AudioClip _Notification;
                private static AudioClip _NotAvailable;
                private static AudioClip _OsnovnoyPlastikKlik;
                private static AudioClip _PathSelecting2;
                private static AudioClip _PlasticClick;
                private static AudioClip _Press;
                private static AudioClip _Rail001;
                private static AudioClip _Rail002;
                private static AudioClip _Rail003;
                private static AudioClip _Rail004;
                private static AudioClip _SmallTown;
                private static AudioClip _Sound100;
                private static AudioClip _TaskDone;
                private static AudioClip _TrainBoom;
                private static AudioClip _TreeFelling;
                private static AudioClip _TreePlant;
                private static AudioClip _TreePlant2;
                private static AudioClip _WaterLoop;
                private static AudioClip _Wind;
                private static AudioClip _Xmas1;
                /// <summary>
                /// Raw paths use lowercase snake_case file names, while the properties are
                /// PascalCase. Only the path string reaches RHelper.Load, so renaming a property
                /// leaves loading untouched, but moving or renaming the asset means editing the
                /// string.
                /// </summary>
                public static AudioClip Build { get => RHelper.Load(ref _Build, "Audio/Raw/build"); }
                public static AudioClip BuildBlocked { get => RHelper.Load(ref _BuildBlocked, "Audio/Raw/build_blocked"); }
                public static AudioClip BuildSmall { get => RHelper.Load(ref _BuildSmall, "Audio/Raw/build_small"); }
                public static AudioClip BulldozerBig { get => RHelper.Load(ref _BulldozerBig, "Audio/Raw/bulldozer_big"); }
                public static AudioClip BulldozerSmall { get => RHelper.Load(ref _BulldozerSmall, "Audio/Raw/bulldozer_small"); }
                public static AudioClip Click { get => RHelper.Load(ref _Click, "Audio/Raw/click"); }
                public static AudioClip Coins { get => RHelper.Load(ref _Coins, "Audio/Raw/coins"); }
                public static AudioClip Dig { get => RHelper.Load(ref _Dig, "Audio/Raw/dig"); }
                public static AudioClip Dig2 { get => RHelper.Load(ref _Dig2, "Audio/Raw/dig2"); }
                public static AudioClip DropBig { get => RHelper.Load(ref _DropBig, "Audio/Raw/drop_big"); }
                public static AudioClip DropMedium { get => RHelper.Load(ref _DropMedium, "Audio/Raw/drop_medium"); }
                public static AudioClip DropSmall { get => RHelper.Load(ref _DropSmall, "Audio/Raw/drop_small"); }
                public static AudioClip Explosion1 { get => RHelper.Load(ref _Explosion1, "Audio/Raw/explosion1"); }
                public static AudioClip Explosion2 { get => RHelper.Load(ref _Explosion2, "Audio/Raw/explosion2"); }
                public static AudioClip Explosion3 { get => RHelper.Load(ref _Explosion3, "Audio/Raw/explosion3"); }
                public static AudioClip ForestFelling { get => RHelper.Load(ref _ForestFelling, "Audio/Raw/forest_felling"); }
                public static AudioClip Grah { get => RHelper.Load(ref _Grah, "Audio/Raw/grah"); }
                public static AudioClip HighWind { get => RHelper.Load(ref _HighWind, "Audio/Raw/high_wind"); }
                public static AudioClip Hover { get => RHelper.Load(ref _Hover, "Audio/Raw/hover"); }
                public static AudioClip Notification { get => RHelper.Load(ref _Notification, "Audio/Raw/notification"); }
                public static AudioClip NotAvailable { get => RHelper.Load(ref _NotAvailable, "Audio/Raw/not_available"); }
                public static AudioClip OsnovnoyPlastikKlik { get => RHelper.Load(ref _OsnovnoyPlastikKlik, "Audio/Raw/osnovnoy_plastik_klik"); }
                public static AudioClip PathSelecting2 { get => RHelper.Load(ref _PathSelecting2, "Audio/Raw/path_selecting2"); }
                public static AudioClip PlasticClick { get => RHelper.Load(ref _PlasticClick, "Audio/Raw/plastic_click"); }
                public static AudioClip Press { get => RHelper.Load(ref _Press, "Audio/Raw/press"); }
                /// <summary>
                /// Rail001 to Rail004 are four independent entries, each with its own field and
                /// path. Nothing here indexes them, so code that picks one by number has to map the
                /// number to a property itself.
                /// </summary>
                public static AudioClip Rail001 { get => RHelper.Load(ref _Rail001, "Audio/Raw/rail001"); }
                public static AudioClip Rail002 { get => RHelper.Load(ref _Rail002, "Audio/Raw/rail002"); }
                public static AudioClip Rail003 { get => RHelper.Load(ref _Rail003, "Audio/Raw/rail003"); }
                public static AudioClip Rail004 { get => RHelper.Load(ref _Rail004, "Audio/Raw/rail004"); }
                public static AudioClip SmallTown { get => RHelper.Load(ref _SmallTown, "Audio/Raw/small_town"); }
                public static AudioClip Sound100 { get => RHelper.Load(ref _Sound100, "Audio/Raw/sound100"); }
                public static AudioClip TaskDone { get => RHelper.Load(ref _TaskDone, "Audio/Raw/task_done"); }
                public static AudioClip TrainBoom { get => RHelper.Load(ref _TrainBoom, "Audio/Raw/train_boom"); }
                public static AudioClip TreeFelling { get => RHelper.Load(ref _TreeFelling, "Audio/Raw/tree_felling"); }
                public static AudioClip TreePlant { get => RHelper.Load(ref _TreePlant, "Audio/Raw/tree_plant"); }
                public static AudioClip TreePlant2 { get => RHelper.Load(ref _TreePlant2, "Audio/Raw/tree_plant2"); }
                /// <summary>
                /// WaterLoop reads "Audio/Raw/water_loop" as a plain clip, while Audio.Water reads
                /// "Audio/Water" as a SoundVariable. The two entries share no field.
                /// </summary>
                public static AudioClip WaterLoop { get => RHelper.Load(ref _WaterLoop, "Audio/Raw/water_loop"); }
                public static AudioClip Wind { get => RHelper.Load(ref _Wind, "Audio/Raw/wind"); }
                public static AudioClip Xmas1 { get => RHelper.Load(ref _Xmas1, "Audio/Raw/xmas1"); }
                public static partial class Pops
                {
                    /// <summary>
                    /// Pops sits one folder deeper, so its paths carry the prefix "Audio/Raw/pops/"
                    /// with a lowercase folder name, even though the class name is PascalCase. The
                    /// fields are in string order (Pop1, Pop10, Pop11, Pop2 and so on), not numeric
                    /// order.
                    /// </summary>
                    private static AudioClip _Pop1;
                    private static AudioClip _Pop10;
                    private static AudioClip _Pop11;
                    private static AudioClip _Pop2;
                    private static AudioClip _Pop3;
                    private static AudioClip _Pop4;
                    private static AudioClip _Pop5;
                    private static AudioClip _Pop6;
                    private static AudioClip _Pop7;
                    private static AudioClip _Pop8;
                    private static AudioClip _Pop9;
                    /// <summary>
                    /// Reading Pop1 passes _Pop1 and the path "Audio/Raw/pops/pop1", following the
                    /// same field-plus-path rule as every other entry.
                    /// </summary>
                    public static AudioClip Pop1 { get => RHelper.Load(ref _Pop1, "Audio/Raw/pops/pop1"); }
                }
            }
        }
        /// <summary>
        /// This nested class has the same name as the imported namespace
        /// QuateRel.AssetManagement.UI's parent. Inside R, the short name AssetManagement refers
        /// to this class, so namespace types are reached through the using directives, not by
        /// qualifying with the short name.
        /// </summary>
        public static class AssetManagement
        {
            /// <summary>
            /// Fields are typed as the component each asset is used through (ScrollRect, ButtonEx,
            /// layout groups, window content classes), so the getters hand callers that component
            /// type rather than a GameObject.
            /// </summary>
            private static ScrollRect _PackBrowserContent;
            private static PackBrowserItem _PackBrowserItem;
            private static ButtonEx _PackBrowserPlaceholderItem;
            private static PackDetailsWindowContent _PackDetailsWindowContent;
            private static VerticalLayoutGroup _PackDetailsWindowInfoItem;
            private static VerticalLayoutGroup _PublishPackCheck;
            private static PublishPackWindowContent _PublishPackChecklistWindowContent;
            private static HorizontalLayoutGroup _PublishPackCheckPreviewCheckContent;
            /// <summary>
            /// Fully qualified so the field binds to Unity's UI Text whatever other types named
            /// Text the imported namespaces bring in; the matching getter uses the same
            /// qualification.
            /// </summary>
            private static UnityEngine.UI.Text _PublishPackCheckTextCheckContent;
            private static PublishPackWindowContent _PublishPackWindowContent;
            /// <summary>
            /// Every path in this class begins with "AssetManagement/", matching the class name.
            /// </summary>
            public static ScrollRect PackBrowserContent { get => RHelper.Load(ref _PackBrowserContent, "AssetManagement/PackBrowserContent"); }
            /// <summary>
            /// The property name equals its type name. In a type position C# looks the name up only
            /// among types, so the return type still means the imported PackBrowserItem and not
            /// this property; the same holds for the other same-named entries.
            /// </summary>
            public static PackBrowserItem PackBrowserItem { get => RHelper.Load(ref _PackBrowserItem, "AssetManagement/PackBrowserItem"); }
            public static ButtonEx PackBrowserPlaceholderItem { get => RHelper.Load(ref _PackBrowserPlaceholderItem, "AssetManagement/PackBrowserPlaceholderItem"); }
            public static PackDetailsWindowContent PackDetailsWindowContent { get => RHelper.Load(ref _PackDetailsWindowContent, "AssetManagement/PackDetailsWindowContent"); }
            public static VerticalLayoutGroup PackDetailsWindowInfoItem { get => RHelper.Load(ref _PackDetailsWindowInfoItem, "AssetManagement/PackDetailsWindowInfoItem"); }
            /// <summary>
            /// PublishPackCheck and the two CheckContent entries after it are separate assets of
            /// three different types: a VerticalLayoutGroup, a HorizontalLayoutGroup and a Text.
            /// </summary>
            public static VerticalLayoutGroup PublishPackCheck { get => RHelper.Load(ref _PublishPackCheck, "AssetManagement/PublishPackCheck"); }
            /// <summary>
            /// Two getters return PublishPackWindowContent, this one and PublishPackWindowContent
            /// below, from different paths and fields. The type alone does not tell a caller which
            /// asset it receives.
            /// </summary>
            public static PublishPackWindowContent PublishPackChecklistWindowContent { get => RHelper.Load(ref _PublishPackChecklistWindowContent, "AssetManagement/PublishPackChecklistWindowContent"); }
            public static HorizontalLayoutGroup PublishPackCheckPreviewCheckContent { get => RHelper.Load(ref _PublishPackCheckPreviewCheckContent, "AssetManagement/PublishPackCheckPreviewCheckContent"); }
            public static UnityEngine.UI.Text PublishPackCheckTextCheckContent { get => RHelper.Load(ref _PublishPackCheckTextCheckContent, "AssetManagement/PublishPackCheckTextCheckContent"); }
            public static PublishPackWindowContent PublishPackWindowContent { get => RHelper.Load(ref _PublishPackWindowContent, "AssetManagement/PublishPackWindowContent"); }
        }
        /// <summary>
        /// This is the same situation as above: inside R, AssetEditing means this class, while the
        /// types used here come from the imported QuateRel.AssetEditing and UI namespaces.
        /// </summary>
        public static class AssetEditing
        {
            /// <summary>
            /// The same pattern applies with the "AssetEditing/" prefix. Some window parts are
            /// typed only as generic layout components, while others use dedicated classes from the
            /// imported namespaces.
            /// </summary>
            private static VerticalLayoutGroup _AssetEditorPackPickerWindowContent;
            private static AssetEditorPackPickerWindowGroup _AssetEditorPackPickerWindowGroup;
            private static AssetEditorPackPickerWindowItem _AssetEditorPackPickerWindowItem;
            private static AssetSelectorFilterView _AssetSelectorFilterView;
            private static AssetSelectorView _AssetSelectorView;
            private static ColorPicker _ColorPicker;
            private static CanvasRenderer _EditorControlsPanel;
            private static LayoutElement _NoPaletteView;
            private static PaletteSettingsView _PaletteSettingsView;
            private static PresetPicker _PresetPicker;
            private static VerticalLayoutGroup _RenameWindowContent;
            /// <summary>
            /// The same full qualification of Text as in AssetManagement, for the same reason.
            /// </summary>
            private static UnityEngine.UI.Text _TrisCountText;
            public static VerticalLayoutGroup AssetEditorPackPickerWindowContent { get => RHelper.Load(ref _AssetEditorPackPickerWindowContent, "AssetEditing/AssetEditorPackPickerWindowContent"); }
            public static AssetEditorPackPickerWindowGroup AssetEditorPackPickerWindowGroup { get => RHelper.Load(ref _AssetEditorPackPickerWindowGroup, "AssetEditing/AssetEditorPackPickerWindowGroup"); }
            public static AssetEditorPackPickerWindowItem AssetEditorPackPickerWindowItem { get => RHelper.Load(ref _AssetEditorPackPickerWindowItem, "AssetEditing/AssetEditorPackPickerWindowItem"); }
            public static AssetSelectorFilterView AssetSelectorFilterView { get => RHelper.Load(ref _AssetSelectorFilterView, "AssetEditing/AssetSelectorFilterView"); }
            public static AssetSelectorView AssetSelectorView { get => RHelper.Load(ref _AssetSelectorView, "AssetEditing/AssetSelectorView"); }
            public static ColorPicker ColorPicker { get => RHelper.Load(ref _ColorPicker, "AssetEditing/ColorPicker"); }
            /// <summary>
            /// Typed as CanvasRenderer, so the getter returns that component. Callers that need
            /// other components on the same object must reach them through it.
            /// </summary>
            public static CanvasRenderer EditorControlsPanel { get => RHelper.Load(ref _EditorControlsPanel, "AssetEditing/EditorControlsPanel"); }
            public static LayoutElement NoPaletteView { get => RHelper.Load(ref _NoPaletteView, "AssetEditing/NoPaletteView"); }
            public static PaletteSettingsView PaletteSettingsView { get => RHelper.Load(ref _PaletteSettingsView, "AssetEditing/PaletteSettingsView"); }
            public static PresetPicker PresetPicker { get => RHelper.Load(ref _PresetPicker, "AssetEditing/PresetPicker"); }
            public static VerticalLayoutGroup RenameWindowContent { get => RHelper.Load(ref _RenameWindowContent, "AssetEditing/RenameWindowContent"); }
            public static UnityEngine.UI.Text TrisCountText { get => RHelper.Load(ref _TrisCountText, "AssetEditing/TrisCountText"); }
            /// <summary>
            /// A nested class adds a path segment: entries here load from
            /// "AssetEditing/AssetPaintToolUI/". Nothing derives these strings from the class
            /// layout, so moving a class to another nesting level means updating each path by hand.
            /// </summary>
            public static class AssetPaintToolUI
            {
                private static AssetPaintToolUIChangeListItem _AssetPaintToolUIChangeListItem;
                private static AssetPaintToolUIContent _AssetPaintToolUIContent;
                /// <summary>
                /// The class name appears both as the enclosing class and as the middle path
                /// segment, and the last segment repeats the property name.
                /// </summary>
                public static AssetPaintToolUIChangeListItem AssetPaintToolUIChangeListItem { get => RHelper.Load(ref _AssetPaintToolUIChangeListItem, "AssetEditing/AssetPaintToolUI/AssetPaintToolUIChangeListItem"); }
                public static AssetPaintToolUIContent AssetPaintToolUIContent { get => RHelper.Load(ref _AssetPaintToolUIContent, "AssetEditing/AssetPaintToolUI/AssetPaintToolUIContent"); }
            }
            /// <summary>
            /// Follows the same two-level rule, with every path under
            /// "AssetEditing/PaletteControls/".
            /// </summary>
            public static class PaletteControls
            {
                private static VerticalLayoutGroup _PaletteControlsContent;
                private static ScrollRect _PaletteToolbarContent;
                private static PaletteToolbarItem _PaletteToolbarItem;
                public static VerticalLayoutGroup PaletteControlsContent { get => RHelper.Load(ref _PaletteControlsContent, "AssetEditing/PaletteControls/PaletteControlsContent"); }
                /// <summary>
                /// The toolbar container is typed as ScrollRect and each toolbar entry as
                /// PaletteToolbarItem, the same split as PackBrowserContent and PackBrowserItem in
                /// AssetManagement.
                /// </summary>
                public static ScrollRect PaletteToolbarContent { get => RHelper.Load(ref _PaletteToolbarContent, "AssetEditing/PaletteControls/PaletteToolbarContent"); }
                public static PaletteToolbarItem PaletteToolbarItem { get => RHelper.Load(ref _PaletteToolbarItem, "AssetEditing/PaletteControls/PaletteToolbarItem"); }
            }
        }
    }
}
