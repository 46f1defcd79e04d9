/*
 * Gives typed static properties for assets found by path under Fonts and Game, so callers write
 * R.Game.UI.BadgeLabel instead of a path string plus a type argument. Each property pairs one
 * private static field with one path literal and passes both to RHelper.Load, the field by
 * reference, so Load can both read and assign it. The fields start out null, and whatever Load
 * stores in one is shared by every reader of that property, because the fields are static. The
 * class nesting follows the folder layout of the paths: OpenSans stands for the folder Open_Sans
 * and OpenSansCondensed for Open_Sans_Condensed. The UnityEngine using directive lets the fields
 * name Font, TextAsset and Material without qualification, while the properties spell their types
 * out in full.
 */
using UnityEngine;
using QuateRel.Utils;

namespace QuateRel
{
    /// <summary>
    /// Resource container.
    /// </summary>
    public static partial class R
    {
        /// <summary>
        /// Fonts resources.
        /// </summary>
        public static partial class Fonts
        {
            /// <summary>
            /// Fonts resources for OpenSans.
            /// </summary>
            public static class OpenSans
            {
                /// <summary>
                /// This _LICENSE is a different static field from the _LICENSE in
                /// OpenSansCondensed, because each belongs to its own class. The two LICENSE
                /// properties therefore never share a stored value. Each one reads the LICENSE file
                /// under its own folder, Fonts/Open_Sans here and Fonts/Open_Sans_Condensed there.
                /// The field is typed TextAsset rather than Font, matching the type argument of its
                /// Load call.
                /// </summary>
                static TextAsset _LICENSE;
                /// <summary>
                /// Font resolves to UnityEngine.Font through the using directive at the top, the
                /// same type the OpenSansBold property names in full. So the field and the Load
                /// type argument agree even though they are written differently.
                /// </summary>
                static Font _OpenSansBold;
                /// <summary>
                /// Each weight and its italic form get their own field, property and path, so Bold
                /// and BoldItalic are two separate assets. Adding a new weight takes all three: a
                /// field here, a property below, and a path literal naming the file under
                /// Fonts/Open_Sans.
                /// </summary>
                static Font _OpenSansBoldItalic;
                /// <summary>
                /// The ExtraBold pair follows the same layout as Bold. The path uses a hyphen,
                /// OpenSans-ExtraBold, while the field and property names drop it.
                /// </summary>
                static Font _OpenSansExtraBold;
                static Font _OpenSansExtraBoldItalic;
                static Font _OpenSansItalic;
                /// <summary>
                /// Light and LightItalic are separate files with separate fields. Nothing in this
                /// class derives one from the other.
                /// </summary>
                static Font _OpenSansLight;
                static Font _OpenSansLightItalic;
                /// <summary>
                /// This is the only TextMesh Pro asset in the class, so it is typed
                /// TMPro.TMP_FontAsset rather than UnityEngine.Font. Its path,
                /// Fonts/Open_Sans/OpenSans-Regular SDF, contains a space before SDF, which the
                /// field and property names leave out. A typo in that space would not be caught at
                /// compile time, because the path is only a string.
                /// </summary>
                static TMPro.TMP_FontAsset _OpenSansRegularSDF;
                /// <summary>
                /// This holds the plain Font for the Regular weight. It is unrelated to
                /// _OpenSansRegularSDF above despite the shared prefix: OpenSansRegular and
                /// OpenSansRegularSDF go through two different fields, two different type arguments
                /// and two different paths.
                /// </summary>
                static Font _OpenSansRegular;
                static Font _OpenSansSemiBold;
                /// <summary>
                /// This is the last of twelve fields in OpenSans, one for each public property
                /// below: LICENSE plus eleven font assets, of which ten are Font and one is
                /// TMP_FontAsset. Each field's name is its property's name with a leading
                /// underscore.
                /// </summary>
                static Font _OpenSansSemiBoldItalic;

                /// <summary>
                /// Resource: Fonts/Open_Sans/LICENSE
                /// </summary>
                public static UnityEngine.TextAsset LICENSE { get { return RHelper.Load<UnityEngine.TextAsset>(ref _LICENSE, "Fonts/Open_Sans/LICENSE"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-Bold
                /// </summary>
                public static UnityEngine.Font OpenSansBold { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansBold, "Fonts/Open_Sans/OpenSans-Bold"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-BoldItalic
                /// </summary>
                public static UnityEngine.Font OpenSansBoldItalic { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansBoldItalic, "Fonts/Open_Sans/OpenSans-BoldItalic"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-ExtraBold
                /// </summary>
                public static UnityEngine.Font OpenSansExtraBold { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansExtraBold, "Fonts/Open_Sans/OpenSans-ExtraBold"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-ExtraBoldItalic
                /// </summary>
                public static UnityEngine.Font OpenSansExtraBoldItalic { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansExtraBoldItalic, "Fonts/Open_Sans/OpenSans-ExtraBoldItalic"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-Italic
                /// </summary>
                public static UnityEngine.Font OpenSansItalic { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansItalic, "Fonts/Open_Sans/OpenSans-Italic"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-Light
                /// </summary>
                public static UnityEngine.Font OpenSansLight { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansLight, "Fonts/Open_Sans/OpenSans-Light"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-LightItalic
                /// </summary>
                public static UnityEngine.Font OpenSansLightItalic { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansLightItalic, "Fonts/Open_Sans/OpenSans-LightItalic"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-Regular SDF
                /// </summary>
                public static TMPro.TMP_FontAsset OpenSansRegularSDF { get { return RHelper.Load<TMPro.TMP_FontAsset>(ref _OpenSansRegularSDF, "Fonts/Open_Sans/OpenSans-Regular SDF"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-Regular
                /// </summary>
                public static UnityEngine.Font OpenSansRegular { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansRegular, "Fonts/Open_Sans/OpenSans-Regular"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-SemiBold
                /// </summary>
                public static UnityEngine.Font OpenSansSemiBold { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansSemiBold, "Fonts/Open_Sans/OpenSans-SemiBold"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans/OpenSans-SemiBoldItalic
                /// </summary>
                public static UnityEngine.Font OpenSansSemiBoldItalic { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansSemiBoldItalic, "Fonts/Open_Sans/OpenSans-SemiBoldItalic"); } }

            }

            /// <summary>
            /// Fonts resources for OpenSansCondensed.
            /// </summary>
            public static class OpenSansCondensed
            {
                /// <summary>
                /// OpenSansCondensed holds four assets: the license text and three Font weights,
                /// namely Bold, Light and LightItalic. There is no Regular weight and no
                /// TMP_FontAsset in this class. The paths all sit under Fonts/Open_Sans_Condensed,
                /// and the file names use the OpenSansCondensed- prefix.
                /// </summary>
                static TextAsset _LICENSE;
                static Font _OpenSansCondensedBold;
                /// <summary>
                /// Light and LightItalic are separate files here as well. Each has its own field
                /// and path, for example Fonts/Open_Sans_Condensed/OpenSansCondensed-LightItalic
                /// for the italic.
                /// </summary>
                static Font _OpenSansCondensedLight;
                static Font _OpenSansCondensedLightItalic;

                /// <summary>
                /// Resource: Fonts/Open_Sans_Condensed/LICENSE
                /// </summary>
                public static UnityEngine.TextAsset LICENSE { get { return RHelper.Load<UnityEngine.TextAsset>(ref _LICENSE, "Fonts/Open_Sans_Condensed/LICENSE"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans_Condensed/OpenSansCondensed-Bold
                /// </summary>
                public static UnityEngine.Font OpenSansCondensedBold { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansCondensedBold, "Fonts/Open_Sans_Condensed/OpenSansCondensed-Bold"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans_Condensed/OpenSansCondensed-Light
                /// </summary>
                public static UnityEngine.Font OpenSansCondensedLight { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansCondensedLight, "Fonts/Open_Sans_Condensed/OpenSansCondensed-Light"); } }

                /// <summary>
                /// Resource: Fonts/Open_Sans_Condensed/OpenSansCondensed-LightItalic
                /// </summary>
                public static UnityEngine.Font OpenSansCondensedLightItalic { get { return RHelper.Load<UnityEngine.Font>(ref _OpenSansCondensedLightItalic, "Fonts/Open_Sans_Condensed/OpenSansCondensed-LightItalic"); } }

            }

        }

        /// <summary>
        /// Game resources.
        /// </summary>
        public static partial class Game
        {
            /// <summary>
            /// Types here come from QuateRel.Tools as well as UnityEngine. The field type must
            /// stay identical to the property's type argument, or the ref argument to RHelper.Load
            /// will not compile.
            /// </summary>
            static QuateRel.Tools.CostTooltipSettings _CostTooltipSettings;
            /// <summary>
            /// The day and night skyboxes are two separate Material assets, each with its own
            /// field. Reading DaySkybox touches only _DaySkybox and the path Game/DaySkybox, and
            /// NightSkybox touches only _NightSkybox and Game/NightSkybox.
            /// </summary>
            static Material _DaySkybox;
            /// <summary>
            /// AnimationCurveContainer is written without a namespace, so it resolves through the
            /// enclosing QuateRel namespace or one of the using directives. Four fields in this
            /// class share that type. Since the type argument is the same for all four, only the
            /// path literal in each property decides which curve asset comes back.
            /// </summary>
            static AnimationCurveContainer _GameCameraViewZoomVelocityAnimationCurve;
            /// <summary>
            /// The Game and Legacy camera zoom velocity curves are distinct assets:
            /// Game/GameCameraViewZoomVelocityAnimationCurve and
            /// Game/LegacyCameraViewZoomVelocityAnimationCurve. Swapping the two path strings would
            /// still compile, because both properties use the same type.
            /// </summary>
            static AnimationCurveContainer _LegacyCameraViewZoomVelocityAnimationCurve;
            static Material _NightSkybox;
            /// <summary>
            /// TimeToDarkness and TimeToDarknessDebug are also two separate curve assets with
            /// separate fields. Which one a caller reads is decided by the property it names; this
            /// code does not choose between them.
            /// </summary>
            static AnimationCurveContainer _TimeToDarknessAnimationCurve;
            static AnimationCurveContainer _TimeToDarknessDebugAnimationCurve;

            /// <summary>
            /// Resource: Game/CostTooltipSettings
            /// </summary>
            public static QuateRel.Tools.CostTooltipSettings CostTooltipSettings { get { return RHelper.Load<QuateRel.Tools.CostTooltipSettings>(ref _CostTooltipSettings, "Game/CostTooltipSettings"); } }

            /// <summary>
            /// Resource: Game/DaySkybox
            /// </summary>
            public static UnityEngine.Material DaySkybox { get { return RHelper.Load<UnityEngine.Material>(ref _DaySkybox, "Game/DaySkybox"); } }

            /// <summary>
            /// Resource: Game/GameCameraViewZoomVelocityAnimationCurve
            /// </summary>
            public static AnimationCurveContainer GameCameraViewZoomVelocityAnimationCurve { get { return RHelper.Load<AnimationCurveContainer>(ref _GameCameraViewZoomVelocityAnimationCurve, "Game/GameCameraViewZoomVelocityAnimationCurve"); } }

            /// <summary>
            /// Resource: Game/LegacyCameraViewZoomVelocityAnimationCurve
            /// </summary>
            public static AnimationCurveContainer LegacyCameraViewZoomVelocityAnimationCurve { get { return RHelper.Load<AnimationCurveContainer>(ref _LegacyCameraViewZoomVelocityAnimationCurve, "Game/LegacyCameraViewZoomVelocityAnimationCurve"); } }

            /// <summary>
            /// Resource: Game/NightSkybox
            /// </summary>
            public static UnityEngine.Material NightSkybox { get { return RHelper.Load<UnityEngine.Material>(ref _NightSkybox, "Game/NightSkybox"); } }

            /// <summary>
            /// Resource: Game/TimeToDarknessAnimationCurve
            /// </summary>
            public static AnimationCurveContainer TimeToDarknessAnimationCurve { get { return RHelper.Load<AnimationCurveContainer>(ref _TimeToDarknessAnimationCurve, "Game/TimeToDarknessAnimationCurve"); } }

            /// <summary>
            /// Resource: Game/TimeToDarknessDebugAnimationCurve
            /// </summary>
            public static AnimationCurveContainer TimeToDarknessDebugAnimationCurve { get { return RHelper.Load<AnimationCurveContainer>(ref _TimeToDarknessDebugAnimationCurve, "Game/TimeToDarknessDebugAnimationCurve"); } }

            /// <summary>
            /// UI resources.
            /// </summary>
            public static partial class UI
            {
                /// <summary>
                /// Templates in this class are loaded from Game/UI/ followed by the asset name. UI
                /// is declared partial, as are R, Fonts and Game, so its members may be spread over
                /// several partial declarations. BudgetSummaryWindow and BuilderWindow below are
                /// plain static classes, so each keeps its whole member list in one place.
                /// </summary>
                static QuateRel.Game.UI.BadgeLabel _BadgeLabel;
                /// <summary>
                /// BadgeLabelIconTemplate and BadgeLabelTextTemplate share the type
                /// UnityEngine.UI.Text but have separate fields and paths. The type argument only
                /// sets what Load is asked to return; the path alone tells the two assets apart.
                /// </summary>
                static UnityEngine.UI.Text _BadgeLabelIconTemplate;
                static UnityEngine.UI.Text _BadgeLabelTextTemplate;
                /// <summary>
                /// ColorGridPickerItem is one of several picker item templates with their own
                /// classes. The others are ItemGridPickerItem, StorageGridPickerItem and the
                /// VehicleRoute picker items below.
                /// </summary>
                static QuateRel.Game.UI.ColorGridPickerItem _ColorGridPickerItem;
                static QuateRel.Game.UI.DeadLocationWindowContent _DeadLocationWindowContent;
                static QuateRel.Game.UI.DemandIndicator _DemandIndicator;
                static QuateRel.Game.UI.DeviceConnectionIndicator _DeviceConnectionIndicator;
                static QuateRel.Game.UI.DeviceIndicator _DeviceIndicator;
                /// <summary>
                /// This template is requested as a VerticalLayoutGroup, a Unity UI layout
                /// component, rather than a class of its own. GridPickerExHeader follows the same
                /// pattern. GridPickerContent is requested as a ScrollRect and
                /// TrainStationWindowContent as a LayoutElement.
                /// </summary>
                static UnityEngine.UI.VerticalLayoutGroup _DeviceWindowOverviewTabHeader;
                static QuateRel.Game.UI.DirectionWarningIndicator _DirectionWarningIndicator;
                static QuateRel.Game.UI.FilterIndicator _FilterIndicator;
                /// <summary>
                /// GridPickerContent and GridPickerExContent are different assets with different
                /// types: the first is a plain ScrollRect, the second a project class
                /// GridPickerExContent. The Ex variant also has a separate header template,
                /// GridPickerExHeader.
                /// </summary>
                static UnityEngine.UI.ScrollRect _GridPickerContent;
                static QuateRel.Game.UI.GridPickerExContent _GridPickerExContent;
                static UnityEngine.UI.VerticalLayoutGroup _GridPickerExHeader;
                /// <summary>
                /// This template lives under Game/UI, but its type comes from QuateRel.Tools.
                /// Moving the type to another namespace means updating this field and its property.
                /// </summary>
                static QuateRel.Tools.HandleIndicator _HandleIndicator;
                /// <summary>
                /// HexagonConnectionView comes from QuateRel.Game.UI, like most fields here. The
                /// field list mixes in types from QuateRel.Tools, QuateRel.UI and UnityEngine.UI,
                /// and each is written with its full namespace.
                /// </summary>
                static QuateRel.Game.UI.HexagonConnectionView _HexagonConnectionView;
                /// <summary>
                /// InputItemResourceView and OutputItemResourceView, two fields below, have the
                /// same type, ItemResourceView, and differ only in field and path. Because the
                /// types match, swapping the two path strings would swap what the properties return
                /// without any compile error.
                /// </summary>
                static QuateRel.Game.UI.ItemResourceView _InputItemResourceView;
                static QuateRel.Game.UI.ItemGridPickerDefaultItem _ItemGridPickerDefaultItem;
                static QuateRel.Game.UI.ItemGridPickerItem _ItemGridPickerItem;
                /// <summary>
                /// This is the output side of the pair, read from Game/UI/OutputItemResourceView.
                /// It is declared after the ItemGridPicker fields, but field order has no effect on
                /// loading.
                /// </summary>
                static QuateRel.Game.UI.ItemResourceView _OutputItemResourceView;
                /// <summary>
                /// ProgressResourceView and ResourceView come from QuateRel.UI, not
                /// QuateRel.Game.UI. Both are still loaded from the Game/UI folder.
                /// </summary>
                static QuateRel.UI.ProgressResourceView _ProgressResourceView;
                /// <summary>
                /// RecipeView is a QuateRel.Game.UI type placed between the two QuateRel.UI fields.
                /// Its path is Game/UI/RecipeView.
                /// </summary>
                static QuateRel.Game.UI.RecipeView _RecipeView;
                static QuateRel.UI.ResourceView _ResourceView;
                /// <summary>
                /// StorageGridPickerDefaultItem and StorageGridPickerItem mirror the
                /// ItemGridPickerDefaultItem and ItemGridPickerItem pair: two templates with two
                /// classes, each loaded from its own path under Game/UI.
                /// </summary>
                static QuateRel.Game.UI.StorageGridPickerDefaultItem _StorageGridPickerDefaultItem;
                static QuateRel.Game.UI.StorageGridPickerItem _StorageGridPickerItem;
                /// <summary>
                /// StorageIndicatorView is requested through its own class. Its name places it
                /// among the indicators, but its type stands apart from them.
                /// </summary>
                static QuateRel.Game.UI.StorageIndicatorView _StorageIndicatorView;
                static UnityEngine.UI.LayoutElement _TrainStationWindowContent;
                /// <summary>
                /// VehicleRouteFilterPickerContent and VehicleRouteFilterPickerItem form a content
                /// and item pair. VehicleRoutePickerItem has no matching content field in this
                /// class.
                /// </summary>
                static QuateRel.Game.UI.VehicleRouteFilterPickerContent _VehicleRouteFilterPickerContent;
                static QuateRel.Game.UI.VehicleRouteFilterPickerItem _VehicleRouteFilterPickerItem;
                static QuateRel.Game.UI.VehicleRoutePickerItem _VehicleRoutePickerItem;
                /// <summary>
                /// VirtualWarehouseIndicator is one of the indicator templates in this class, along
                /// with DemandIndicator, DeviceIndicator, DeviceConnectionIndicator,
                /// DirectionWarningIndicator, FilterIndicator, WarningIndicator and
                /// HandleIndicator. Each has its own type and path.
                /// </summary>
                static QuateRel.Game.UI.VirtualWarehouseIndicator _VirtualWarehouseIndicator;
                /// <summary>
                /// This is the last field of UI, backing WarningIndicator at
                /// Game/UI/WarningIndicator. Every field in this class has exactly one property
                /// below that uses it.
                /// </summary>
                static QuateRel.Game.UI.WarningIndicator _WarningIndicator;

                /// <summary>
                /// Resource: Game/UI/BadgeLabel
                /// </summary>
                public static QuateRel.Game.UI.BadgeLabel BadgeLabel { get { return RHelper.Load<QuateRel.Game.UI.BadgeLabel>(ref _BadgeLabel, "Game/UI/BadgeLabel"); } }

                /// <summary>
                /// Resource: Game/UI/BadgeLabelIconTemplate
                /// </summary>
                public static UnityEngine.UI.Text BadgeLabelIconTemplate { get { return RHelper.Load<UnityEngine.UI.Text>(ref _BadgeLabelIconTemplate, "Game/UI/BadgeLabelIconTemplate"); } }

                /// <summary>
                /// Resource: Game/UI/BadgeLabelTextTemplate
                /// </summary>
                public static UnityEngine.UI.Text BadgeLabelTextTemplate { get { return RHelper.Load<UnityEngine.UI.Text>(ref _BadgeLabelTextTemplate, "Game/UI/BadgeLabelTextTemplate"); } }

                /// <summary>
                /// Resource: Game/UI/ColorGridPickerItem
                /// </summary>
                public static QuateRel.Game.UI.ColorGridPickerItem ColorGridPickerItem { get { return RHelper.Load<QuateRel.Game.UI.ColorGridPickerItem>(ref _ColorGridPickerItem, "Game/UI/ColorGridPickerItem"); } }

                /// <summary>
                /// Resource: Game/UI/DeadLocationWindowContent
                /// </summary>
                public static QuateRel.Game.UI.DeadLocationWindowContent DeadLocationWindowContent { get { return RHelper.Load<QuateRel.Game.UI.DeadLocationWindowContent>(ref _DeadLocationWindowContent, "Game/UI/DeadLocationWindowContent"); } }

                /// <summary>
                /// Resource: Game/UI/DemandIndicator
                /// </summary>
                public static QuateRel.Game.UI.DemandIndicator DemandIndicator { get { return RHelper.Load<QuateRel.Game.UI.DemandIndicator>(ref _DemandIndicator, "Game/UI/DemandIndicator"); } }

                /// <summary>
                /// Resource: Game/UI/DeviceConnectionIndicator
                /// </summary>
                public static QuateRel.Game.UI.DeviceConnectionIndicator DeviceConnectionIndicator { get { return RHelper.Load<QuateRel.Game.UI.DeviceConnectionIndicator>(ref _DeviceConnectionIndicator, "Game/UI/DeviceConnectionIndicator"); } }

                /// <summary>
                /// Resource: Game/UI/DeviceIndicator
                /// </summary>
                public static QuateRel.Game.UI.DeviceIndicator DeviceIndicator { get { return RHelper.Load<QuateRel.Game.UI.DeviceIndicator>(ref _DeviceIndicator, "Game/UI/DeviceIndicator"); } }

                /// <summary>
                /// Resource: Game/UI/DeviceWindowOverviewTabHeader
                /// </summary>
                public static UnityEngine.UI.VerticalLayoutGroup DeviceWindowOverviewTabHeader { get { return RHelper.Load<UnityEngine.UI.VerticalLayoutGroup>(ref _DeviceWindowOverviewTabHeader, "Game/UI/DeviceWindowOverviewTabHeader"); } }

                /// <summary>
                /// Resource: Game/UI/DirectionWarningIndicator
                /// </summary>
                public static QuateRel.Game.UI.DirectionWarningIndicator DirectionWarningIndicator { get { return RHelper.Load<QuateRel.Game.UI.DirectionWarningIndicator>(ref _DirectionWarningIndicator, "Game/UI/DirectionWarningIndicator"); } }

                /// <summary>
                /// Resource: Game/UI/FilterIndicator
                /// </summary>
                public static QuateRel.Game.UI.FilterIndicator FilterIndicator { get { return RHelper.Load<QuateRel.Game.UI.FilterIndicator>(ref _FilterIndicator, "Game/UI/FilterIndicator"); } }

                /// <summary>
                /// Resource: Game/UI/GridPickerContent
                /// </summary>
                public static UnityEngine.UI.ScrollRect GridPickerContent { get { return RHelper.Load<UnityEngine.UI.ScrollRect>(ref _GridPickerContent, "Game/UI/GridPickerContent"); } }

                /// <summary>
                /// Resource: Game/UI/GridPickerExContent
                /// </summary>
                public static QuateRel.Game.UI.GridPickerExContent GridPickerExContent { get { return RHelper.Load<QuateRel.Game.UI.GridPickerExContent>(ref _GridPickerExContent, "Game/UI/GridPickerExContent"); } }

                /// <summary>
                /// Resource: Game/UI/GridPickerExHeader
                /// </summary>
                public static UnityEngine.UI.VerticalLayoutGroup GridPickerExHeader { get { return RHelper.Load<UnityEngine.UI.VerticalLayoutGroup>(ref _GridPickerExHeader, "Game/UI/GridPickerExHeader"); } }

                /// <summary>
                /// Resource: Game/UI/HandleIndicator
                /// </summary>
                public static QuateRel.Tools.HandleIndicator HandleIndicator { get { return RHelper.Load<QuateRel.Tools.HandleIndicator>(ref _HandleIndicator, "Game/UI/HandleIndicator"); } }

                /// <summary>
                /// Resource: Game/UI/HexagonConnectionView
                /// </summary>
                public static QuateRel.Game.UI.HexagonConnectionView HexagonConnectionView { get { return RHelper.Load<QuateRel.Game.UI.HexagonConnectionView>(ref _HexagonConnectionView, "Game/UI/HexagonConnectionView"); } }

                /// <summary>
                /// Resource: Game/UI/InputItemResourceView
                /// </summary>
                public static QuateRel.Game.UI.ItemResourceView InputItemResourceView { get { return RHelper.Load<QuateRel.Game.UI.ItemResourceView>(ref _InputItemResourceView, "Game/UI/InputItemResourceView"); } }

                /// <summary>
                /// Resource: Game/UI/ItemGridPickerDefaultItem
                /// </summary>
                public static QuateRel.Game.UI.ItemGridPickerDefaultItem ItemGridPickerDefaultItem { get { return RHelper.Load<QuateRel.Game.UI.ItemGridPickerDefaultItem>(ref _ItemGridPickerDefaultItem, "Game/UI/ItemGridPickerDefaultItem"); } }

                /// <summary>
                /// Resource: Game/UI/ItemGridPickerItem
                /// </summary>
                public static QuateRel.Game.UI.ItemGridPickerItem ItemGridPickerItem { get { return RHelper.Load<QuateRel.Game.UI.ItemGridPickerItem>(ref _ItemGridPickerItem, "Game/UI/ItemGridPickerItem"); } }

                /// <summary>
                /// Resource: Game/UI/OutputItemResourceView
                /// </summary>
                public static QuateRel.Game.UI.ItemResourceView OutputItemResourceView { get { return RHelper.Load<QuateRel.Game.UI.ItemResourceView>(ref _OutputItemResourceView, "Game/UI/OutputItemResourceView"); } }

                /// <summary>
                /// Resource: Game/UI/ProgressResourceView
                /// </summary>
                public static QuateRel.UI.ProgressResourceView ProgressResourceView { get { return RHelper.Load<QuateRel.UI.ProgressResourceView>(ref _ProgressResourceView, "Game/UI/ProgressResourceView"); } }

                /// <summary>
                /// Resource: Game/UI/RecipeView
                /// </summary>
                public static QuateRel.Game.UI.RecipeView RecipeView { get { return RHelper.Load<QuateRel.Game.UI.RecipeView>(ref _RecipeView, "Game/UI/RecipeView"); } }

                /// <summary>
                /// Resource: Game/UI/ResourceView
                /// </summary>
                public static QuateRel.UI.ResourceView ResourceView { get { return RHelper.Load<QuateRel.UI.ResourceView>(ref _ResourceView, "Game/UI/ResourceView"); } }

                /// <summary>
                /// Resource: Game/UI/StorageGridPickerDefaultItem
                /// </summary>
                public static QuateRel.Game.UI.StorageGridPickerDefaultItem StorageGridPickerDefaultItem { get { return RHelper.Load<QuateRel.Game.UI.StorageGridPickerDefaultItem>(ref _StorageGridPickerDefaultItem, "Game/UI/StorageGridPickerDefaultItem"); } }

                /// <summary>
                /// Resource: Game/UI/StorageGridPickerItem
                /// </summary>
                public static QuateRel.Game.UI.StorageGridPickerItem StorageGridPickerItem { get { return RHelper.Load<QuateRel.Game.UI.StorageGridPickerItem>(ref _StorageGridPickerItem, "Game/UI/StorageGridPickerItem"); } }

                /// <summary>
                /// Resource: Game/UI/StorageIndicatorView
                /// </summary>
                public static QuateRel.Game.UI.StorageIndicatorView StorageIndicatorView { get { return RHelper.Load<QuateRel.Game.UI.StorageIndicatorView>(ref _StorageIndicatorView, "Game/UI/StorageIndicatorView"); } }

                /// <summary>
                /// Resource: Game/UI/TrainStationWindowContent
                /// </summary>
                public static UnityEngine.UI.LayoutElement TrainStationWindowContent { get { return RHelper.Load<UnityEngine.UI.LayoutElement>(ref _TrainStationWindowContent, "Game/UI/TrainStationWindowContent"); } }

                /// <summary>
                /// Resource: Game/UI/VehicleRouteFilterPickerContent
                /// </summary>
                public static QuateRel.Game.UI.VehicleRouteFilterPickerContent VehicleRouteFilterPickerContent { get { return RHelper.Load<QuateRel.Game.UI.VehicleRouteFilterPickerContent>(ref _VehicleRouteFilterPickerContent, "Game/UI/VehicleRouteFilterPickerContent"); } }

                /// <summary>
                /// Resource: Game/UI/VehicleRouteFilterPickerItem
                /// </summary>
                public static QuateRel.Game.UI.VehicleRouteFilterPickerItem VehicleRouteFilterPickerItem { get { return RHelper.Load<QuateRel.Game.UI.VehicleRouteFilterPickerItem>(ref _VehicleRouteFilterPickerItem, "Game/UI/VehicleRouteFilterPickerItem"); } }

                /// <summary>
                /// Resource: Game/UI/VehicleRoutePickerItem
                /// </summary>
                public static QuateRel.Game.UI.VehicleRoutePickerItem VehicleRoutePickerItem { get { return RHelper.Load<QuateRel.Game.UI.VehicleRoutePickerItem>(ref _VehicleRoutePickerItem, "Game/UI/VehicleRoutePickerItem"); } }

                /// <summary>
                /// Resource: Game/UI/VirtualWarehouseIndicator
                /// </summary>
                public static QuateRel.Game.UI.VirtualWarehouseIndicator VirtualWarehouseIndicator { get { return RHelper.Load<QuateRel.Game.UI.VirtualWarehouseIndicator>(ref _VirtualWarehouseIndicator, "Game/UI/VirtualWarehouseIndicator"); } }

                /// <summary>
                /// Resource: Game/UI/WarningIndicator
                /// </summary>
                public static QuateRel.Game.UI.WarningIndicator WarningIndicator { get { return RHelper.Load<QuateRel.Game.UI.WarningIndicator>(ref _WarningIndicator, "Game/UI/WarningIndicator"); } }

                /// <summary>
                /// UI resources for BudgetSummaryWindow.
                /// </summary>
                public static class BudgetSummaryWindow
                {
                    /// <summary>
                    /// These templates are loaded from Game/UI/BudgetSummaryWindow/. Every property
                    /// name repeats the BudgetSummaryWindow prefix, so a full call reads
                    /// R.Game.UI.BudgetSummaryWindow.BudgetSummaryWindowBudgetItem.
                    /// </summary>
                    static QuateRel.Game.UI.BudgetSummaryWindowBudgetItem _BudgetSummaryWindowBudgetItem;
                    /// <summary>
                    /// The content template is requested as a VerticalLayoutGroup, using the same
                    /// pattern as the header templates in UI.
                    /// </summary>
                    static UnityEngine.UI.VerticalLayoutGroup _BudgetSummaryWindowContent;
                    /// <summary>
                    /// BudgetSummaryWindowItem is requested as a plain LayoutElement, while
                    /// BudgetItem and TotalItem have classes of their own. Only its path separates
                    /// it from any other LayoutElement template, such as TrainStationWindowContent.
                    /// </summary>
                    static UnityEngine.UI.LayoutElement _BudgetSummaryWindowItem;
                    /// <summary>
                    /// TotalItem is the second class-typed template in this window. Its path is
                    /// Game/UI/BudgetSummaryWindow/BudgetSummaryWindowTotalItem.
                    /// </summary>
                    static QuateRel.Game.UI.BudgetSummaryWindowTotalItem _BudgetSummaryWindowTotalItem;

                    /// <summary>
                    /// Resource: Game/UI/BudgetSummaryWindow/BudgetSummaryWindowBudgetItem
                    /// </summary>
                    public static QuateRel.Game.UI.BudgetSummaryWindowBudgetItem BudgetSummaryWindowBudgetItem { get { return RHelper.Load<QuateRel.Game.UI.BudgetSummaryWindowBudgetItem>(ref _BudgetSummaryWindowBudgetItem, "Game/UI/BudgetSummaryWindow/BudgetSummaryWindowBudgetItem"); } }

                    /// <summary>
                    /// Resource: Game/UI/BudgetSummaryWindow/BudgetSummaryWindowContent
                    /// </summary>
                    public static UnityEngine.UI.VerticalLayoutGroup BudgetSummaryWindowContent { get { return RHelper.Load<UnityEngine.UI.VerticalLayoutGroup>(ref _BudgetSummaryWindowContent, "Game/UI/BudgetSummaryWindow/BudgetSummaryWindowContent"); } }

                    /// <summary>
                    /// Resource: Game/UI/BudgetSummaryWindow/BudgetSummaryWindowItem
                    /// </summary>
                    public static UnityEngine.UI.LayoutElement BudgetSummaryWindowItem { get { return RHelper.Load<UnityEngine.UI.LayoutElement>(ref _BudgetSummaryWindowItem, "Game/UI/BudgetSummaryWindow/BudgetSummaryWindowItem"); } }

                    /// <summary>
                    /// Resource: Game/UI/BudgetSummaryWindow/BudgetSummaryWindowTotalItem
                    /// </summary>
                    public static QuateRel.Game.UI.BudgetSummaryWindowTotalItem BudgetSummaryWindowTotalItem { get { return RHelper.Load<QuateRel.Game.UI.BudgetSummaryWindowTotalItem>(ref _BudgetSummaryWindowTotalItem, "Game/UI/BudgetSummaryWindow/BudgetSummaryWindowTotalItem"); } }

                }

                /// <summary>
                /// UI resources for BuilderWindow.
                /// </summary>
                public static class BuilderWindow
                {
                    /// <summary>
                    /// Fields for templates under Game/UI/BuilderWindow. The item and separator
                    /// views come from QuateRel.UI, while the sidebar and sorting picker types
                    /// come from QuateRel.Game.UI.
                    /// </summary>
                    static UnityEngine.UI.LayoutElement _BuilderWindowContent;
                    /// <summary>
                    /// The BuilderWindowItem property stores into a field typed
                    /// BuilderWindowItemView. The View suffix appears in the type name but in
                    /// neither the field name nor the path,
                    /// Game/UI/BuilderWindow/BuilderWindowItem.
                    /// </summary>
                    static QuateRel.UI.BuilderWindowItemView _BuilderWindowItem;
                    /// <summary>
                    /// The separator follows the same naming as the item. The type
                    /// BuilderWindowSeparatorView carries View, while the field, the property and
                    /// the path BuilderWindowSeparator do not.
                    /// </summary>
                    static QuateRel.UI.BuilderWindowSeparatorView _BuilderWindowSeparator;
                    /// <summary>
                    /// The sidebar item type also ends in View, BuilderWindowSidebarItemView, while
                    /// the path ends in BuilderWindowSidebarItem.
                    /// </summary>
                    static QuateRel.Game.UI.BuilderWindowSidebarItemView _BuilderWindowSidebarItem;
                    /// <summary>
                    /// The sorting picker templates form a content and item pair, like the
                    /// VehicleRouteFilterPicker pair in UI. Both are loaded from
                    /// Game/UI/BuilderWindow/.
                    /// </summary>
                    static QuateRel.Game.UI.BuilderWindowSortingPickerContent _BuilderWindowSortingPickerContent;
                    /// <summary>
                    /// This is the last field of BuilderWindow and of this code, backing
                    /// BuilderWindowSortingPickerItem. It is the item template paired with
                    /// BuilderWindowSortingPickerContent above.
                    /// </summary>
                    static QuateRel.Game.UI.BuilderWindowSortingPickerItem _BuilderWindowSortingPickerItem;

                    /// <summary>
                    /// Resource: Game/UI/BuilderWindow/BuilderWindowContent
                    /// </summary>
                    public static UnityEngine.UI.LayoutElement BuilderWindowContent { get { return RHelper.Load<UnityEngine.UI.LayoutElement>(ref _BuilderWindowContent, "Game/UI/BuilderWindow/BuilderWindowContent"); } }

                    /// <summary>
                    /// Resource: Game/UI/BuilderWindow/BuilderWindowItem
                    /// </summary>
                    public static QuateRel.UI.BuilderWindowItemView BuilderWindowItem { get { return RHelper.Load<QuateRel.UI.BuilderWindowItemView>(ref _BuilderWindowItem, "Game/UI/BuilderWindow/BuilderWindowItem"); } }

                    /// <summary>
                    /// Resource: Game/UI/BuilderWindow/BuilderWindowSeparator
                    /// </summary>
                    public static QuateRel.UI.BuilderWindowSeparatorView BuilderWindowSeparator { get { return RHelper.Load<QuateRel.UI.BuilderWindowSeparatorView>(ref _BuilderWindowSeparator, "Game/UI/BuilderWindow/BuilderWindowSeparator"); } }

                    /// <summary>
                    /// Resource: Game/UI/BuilderWindow/BuilderWindowSidebarItem
                    /// </summary>
                    public static QuateRel.Game.UI.BuilderWindowSidebarItemView BuilderWindowSidebarItem { get { return RHelper.Load<QuateRel.Game.UI.BuilderWindowSidebarItemView>(ref _BuilderWindowSidebarItem, "Game/UI/BuilderWindow/BuilderWindowSidebarItem"); } }

                    /// <summary>
                    /// Resource: Game/UI/BuilderWindow/BuilderWindowSortingPickerContent
                    /// </summary>
                    public static QuateRel.Game.UI.BuilderWindowSortingPickerContent BuilderWindowSortingPickerContent { get { return RHelper.Load<QuateRel.Game.UI.BuilderWindowSortingPickerContent>(ref _BuilderWindowSortingPickerContent, "Game/UI/BuilderWindow/BuilderWindowSortingPickerContent"); } }

                    /// <summary>
                    /// Resource: Game/UI/BuilderWindow/BuilderWindowSortingPickerItem
                    /// </summary>
                    public static QuateRel.Game.UI.BuilderWindowSortingPickerItem BuilderWindowSortingPickerItem { get { return RHelper.Load<QuateRel.Game.UI.BuilderWindowSortingPickerItem>(ref _BuilderWindowSortingPickerItem, "Game/UI/BuilderWindow/BuilderWindowSortingPickerItem"); } }

                }

            }

        }

    }
}
