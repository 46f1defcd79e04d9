/*
 * Exposes a tree of static properties, nested under R, where each property returns a Unity object
 * of a fixed type by calling RHelper.Load with a path string and a reference to its own private
 * static field. The class nesting mirrors the path, with R left out:
 * R.Game.UI.VehicleWear.VehicleWearPopupEffect reads "Game/UI/VehicleWear/VehicleWearPopupEffect".
 * Each backing field is passed by ref, so RHelper.Load is able to assign it. That field is the
 * only per-entry state. The using directives bring the component types named by the fields into
 * scope.
 */
using UnityEngine;
using QuateRel.Game.UI;
using UnityEngine.UI;
using QuateRel.Game.UI.VehicleUnitPickerWindowViews;
using QuateRel.MainMenu;
using QuateRel.MainMenu.UI;
using QuateRel.Game.UI.VehicleWear;
using QuateRel.Utils;

namespace QuateRel {
	public static partial class R {
		public static partial class Game {
			public static partial class UI {
				public static partial class VehicleUnitPickerWindow {
					/// <summary>
					/// Backing field for the property below. As a static reference field it starts
					/// null, and only that property's getter passes it on, by ref, to RHelper.Load.
					/// </summary>
					private static VehicleUnitPickerWindowItemCapacityIndicatorItem _VehicleUnitPickerWindowItemCapacityIndicatorItem;
					/// <summary>
					/// Each read of this expression-bodied getter calls RHelper.Load again, and
					/// there is no null check here. Any reuse of an earlier result therefore has to
					/// come from the helper reading the ref field. The path is the class chain
					/// under R plus the member name, joined by slashes: Game, UI,
					/// VehicleUnitPickerWindow, then this member's name.
					/// </summary>
					public static VehicleUnitPickerWindowItemCapacityIndicatorItem VehicleUnitPickerWindowItemCapacityIndicatorItem => RHelper.Load(ref _VehicleUnitPickerWindowItemCapacityIndicatorItem, "Game/UI/VehicleUnitPickerWindow/VehicleUnitPickerWindowItemCapacityIndicatorItem");

					/// <summary>
					/// The tooltip item has its own field and path, so it is stored apart from the
					/// indicator item above even though both names share a prefix.
					/// </summary>
					private static VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem _VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem;
					public static VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem => RHelper.Load(ref _VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem, "Game/UI/VehicleUnitPickerWindow/VehicleUnitPickerWindowItemCapacityIndicatorTooltipItem");

					/// <summary>
					/// Typed as the stock ScrollRect component rather than a project class, so
					/// callers receive only what ScrollRect exposes.
					/// </summary>
					private static ScrollRect _VehicleUnitPickerWindowList;
					/// <summary>
					/// The string literal is the only link to the asset. Renaming this property
					/// leaves the path unchanged, and moving the asset means editing the string by
					/// hand.
					/// </summary>
					public static ScrollRect VehicleUnitPickerWindowList => RHelper.Load(ref _VehicleUnitPickerWindowList, "Game/UI/VehicleUnitPickerWindow/VehicleUnitPickerWindowList");

					/// <summary>
					/// The field is declared with the view type from the
					/// VehicleUnitPickerWindowViews namespace, which is imported above for this
					/// entry and the others like it.
					/// </summary>
					private static VehicleUnitPickerWindowSeparatorView _VehicleUnitPickerWindowSeparator;
					public static VehicleUnitPickerWindowSeparatorView VehicleUnitPickerWindowSeparator => RHelper.Load(ref _VehicleUnitPickerWindowSeparator, "Game/UI/VehicleUnitPickerWindow/VehicleUnitPickerWindowSeparator");

					/// <summary>
					/// This is the last entry of VehicleUnitPickerWindow, and it follows the same
					/// field, property and path layout as the rest.
					/// </summary>
					private static VehicleUnitPickerWindowSidebarCheckbox _VehicleUnitPickerWindowSidebarCheckbox;
					public static VehicleUnitPickerWindowSidebarCheckbox VehicleUnitPickerWindowSidebarCheckbox => RHelper.Load(ref _VehicleUnitPickerWindowSidebarCheckbox, "Game/UI/VehicleUnitPickerWindow/VehicleUnitPickerWindowSidebarCheckbox");

				}
				/// <summary>
				/// A plain static class, not partial, so the language requires every member of
				/// R.Game.UI.VehicleWear to be declared in this block. All its paths begin with
				/// Game/UI/VehicleWear/.
				/// </summary>
				public static class VehicleWear {
					private static VehicleWearPopupContent _VehicleWearPopupContent;
					public static VehicleWearPopupContent VehicleWearPopupContent => RHelper.Load(ref _VehicleWearPopupContent, "Game/UI/VehicleWear/VehicleWearPopupContent");

					/// <summary>
					/// The popup effect is kept separate from the popup content above, with its own
					/// field and its own path.
					/// </summary>
					private static VehicleWearPopupEffect _VehicleWearPopupEffect;
					public static VehicleWearPopupEffect VehicleWearPopupEffect => RHelper.Load(ref _VehicleWearPopupEffect, "Game/UI/VehicleWear/VehicleWearPopupEffect");

					/// <summary>
					/// The service interval picker content and item below both live under the same
					/// VehicleWear path segment, one entry per type.
					/// </summary>
					private static VehicleWearServiceIntervalPickerContent _VehicleWearServiceIntervalPickerContent;
					public static VehicleWearServiceIntervalPickerContent VehicleWearServiceIntervalPickerContent => RHelper.Load(ref _VehicleWearServiceIntervalPickerContent, "Game/UI/VehicleWear/VehicleWearServiceIntervalPickerContent");

					private static VehicleWearServiceIntervalPickerItem _VehicleWearServiceIntervalPickerItem;
					public static VehicleWearServiceIntervalPickerItem VehicleWearServiceIntervalPickerItem => RHelper.Load(ref _VehicleWearServiceIntervalPickerItem, "Game/UI/VehicleWear/VehicleWearServiceIntervalPickerItem");

				}
				/// <summary>
				/// VehicleWindow has one direct entry and two nested tab classes. Each nesting
				/// level adds one path segment, as the DetailsTab and ScheduleTab strings below
				/// show.
				/// </summary>
				public static class VehicleWindow {
					/// <summary>
					/// Sits directly under VehicleWindow, so its path has no tab segment:
					/// Game/UI/VehicleWindow/VehicleWindowHeaderView.
					/// </summary>
					private static VehicleWindowHeaderView _VehicleWindowHeaderView;
					public static VehicleWindowHeaderView VehicleWindowHeaderView => RHelper.Load(ref _VehicleWindowHeaderView, "Game/UI/VehicleWindow/VehicleWindowHeaderView");

					/// <summary>
					/// Adds the DetailsTab segment, so every path in this class starts with
					/// Game/UI/VehicleWindow/DetailsTab/.
					/// </summary>
					public static class DetailsTab {
						/// <summary>
						/// The tab itself is listed among its own item entries. Nothing here orders
						/// them, so each can be read on its own.
						/// </summary>
						private static VehicleWindowDetailsTab _VehicleWindowDetailsTab;
						public static VehicleWindowDetailsTab VehicleWindowDetailsTab => RHelper.Load(ref _VehicleWindowDetailsTab, "Game/UI/VehicleWindow/DetailsTab/VehicleWindowDetailsTab");

						private static VehicleWindowDetailsTabBodyItem _VehicleWindowDetailsTabBodyItem;
						public static VehicleWindowDetailsTabBodyItem VehicleWindowDetailsTabBodyItem => RHelper.Load(ref _VehicleWindowDetailsTabBodyItem, "Game/UI/VehicleWindow/DetailsTab/VehicleWindowDetailsTabBodyItem");

						private static VehicleWindowDetailsTabBodySubItem _VehicleWindowDetailsTabBodySubItem;
						public static VehicleWindowDetailsTabBodySubItem VehicleWindowDetailsTabBodySubItem => RHelper.Load(ref _VehicleWindowDetailsTabBodySubItem, "Game/UI/VehicleWindow/DetailsTab/VehicleWindowDetailsTabBodySubItem");

						private static VehicleWindowDetailsTabHeaderItem _VehicleWindowDetailsTabHeaderItem;
						public static VehicleWindowDetailsTabHeaderItem VehicleWindowDetailsTabHeaderItem => RHelper.Load(ref _VehicleWindowDetailsTabHeaderItem, "Game/UI/VehicleWindow/DetailsTab/VehicleWindowDetailsTabHeaderItem");

						/// <summary>
						/// The service interval entry for the details tab is a distinct type from
						/// the VehicleWear service interval picker types. Each has its own field
						/// and path.
						/// </summary>
						private static VehicleWindowDetailsTabServiceInterval _VehicleWindowDetailsTabServiceInterval;
						public static VehicleWindowDetailsTabServiceInterval VehicleWindowDetailsTabServiceInterval => RHelper.Load(ref _VehicleWindowDetailsTabServiceInterval, "Game/UI/VehicleWindow/DetailsTab/VehicleWindowDetailsTabServiceInterval");

					}
					/// <summary>
					/// ScheduleTab holds the most entries in this tree, plus two nested property
					/// classes that add one more path segment.
					/// </summary>
					public static class ScheduleTab {
						/// <summary>
						/// Path: Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTab.
						/// </summary>
						private static VehicleWindowScheduleTab _VehicleWindowScheduleTab;
						public static VehicleWindowScheduleTab VehicleWindowScheduleTab => RHelper.Load(ref _VehicleWindowScheduleTab, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTab");

						private static VehicleWindowScheduleTabAddSubTaskView _VehicleWindowScheduleTabAddSubTaskView;
						public static VehicleWindowScheduleTabAddSubTaskView VehicleWindowScheduleTabAddSubTaskView => RHelper.Load(ref _VehicleWindowScheduleTabAddSubTaskView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabAddSubTaskView");

						private static VehicleWindowScheduleTabDelayPropertyView _VehicleWindowScheduleTabDelayPropertyView;
						public static VehicleWindowScheduleTabDelayPropertyView VehicleWindowScheduleTabDelayPropertyView => RHelper.Load(ref _VehicleWindowScheduleTabDelayPropertyView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabDelayPropertyView");

						/// <summary>
						/// Declared with the same type as DepotBehaviorProperty.View further down,
						/// but with a different field and path. The two properties are therefore
						/// stored separately and can return different objects. The path string
						/// matches the member name exactly as spelled.
						/// </summary>
						private static VehicleWindowScheduleTabDepotBehaviorPropertyView _VehicleWindowScheduleTabForceServiceProperyView;
						public static VehicleWindowScheduleTabDepotBehaviorPropertyView VehicleWindowScheduleTabForceServiceProperyView => RHelper.Load(ref _VehicleWindowScheduleTabForceServiceProperyView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabForceServiceProperyView");

						private static VehicleWindowScheduleTabFullPropertyView _VehicleWindowScheduleTabFullPropertyView;
						public static VehicleWindowScheduleTabFullPropertyView VehicleWindowScheduleTabFullPropertyView => RHelper.Load(ref _VehicleWindowScheduleTabFullPropertyView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabFullPropertyView");

						private static VehicleWindowScheduleTabRefitPropertyView _VehicleWindowScheduleTabRefitPropertyView;
						public static VehicleWindowScheduleTabRefitPropertyView VehicleWindowScheduleTabRefitPropertyView => RHelper.Load(ref _VehicleWindowScheduleTabRefitPropertyView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabRefitPropertyView");

						/// <summary>
						/// Typed as a bare LayoutElement, so callers get only the layout component.
						/// It is paired with the root task view entry that follows.
						/// </summary>
						private static LayoutElement _VehicleWindowScheduleTabRootTaskPlaceholder;
						public static LayoutElement VehicleWindowScheduleTabRootTaskPlaceholder => RHelper.Load(ref _VehicleWindowScheduleTabRootTaskPlaceholder, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabRootTaskPlaceholder");

						private static VehicleWindowScheduleTabRootTaskView _VehicleWindowScheduleTabRootTaskView;
						public static VehicleWindowScheduleTabRootTaskView VehicleWindowScheduleTabRootTaskView => RHelper.Load(ref _VehicleWindowScheduleTabRootTaskView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabRootTaskView");

						private static VehicleWindowScheduleTabSeparatorView _VehicleWindowScheduleTabSeparatorView;
						public static VehicleWindowScheduleTabSeparatorView VehicleWindowScheduleTabSeparatorView => RHelper.Load(ref _VehicleWindowScheduleTabSeparatorView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabSeparatorView");

						/// <summary>
						/// This is the second LayoutElement placeholder. It mirrors the root task
						/// placeholder, but under its own field and path.
						/// </summary>
						private static LayoutElement _VehicleWindowScheduleTabSubTaskPlaceholder;
						public static LayoutElement VehicleWindowScheduleTabSubTaskPlaceholder => RHelper.Load(ref _VehicleWindowScheduleTabSubTaskPlaceholder, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabSubTaskPlaceholder");

						/// <summary>
						/// The picker item types in this class each have their own entry. None of
						/// them reads another's field.
						/// </summary>
						private static VehicleWindowScheduleTabSubTasksPickerItem _VehicleWindowScheduleTabSubTasksPickerItem;
						public static VehicleWindowScheduleTabSubTasksPickerItem VehicleWindowScheduleTabSubTasksPickerItem => RHelper.Load(ref _VehicleWindowScheduleTabSubTasksPickerItem, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabSubTasksPickerItem");

						private static VehicleWindowScheduleTabSubTaskView _VehicleWindowScheduleTabSubTaskView;
						public static VehicleWindowScheduleTabSubTaskView VehicleWindowScheduleTabSubTaskView => RHelper.Load(ref _VehicleWindowScheduleTabSubTaskView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabSubTaskView");

						/// <summary>
						/// Like its neighbours, this picker item is loaded by name under the
						/// ScheduleTab segment.
						/// </summary>
						private static VehicleWindowScheduleTabTraverseOrderPickerItem _VehicleWindowScheduleTabTraverseOrderPickerItem;
						public static VehicleWindowScheduleTabTraverseOrderPickerItem VehicleWindowScheduleTabTraverseOrderPickerItem => RHelper.Load(ref _VehicleWindowScheduleTabTraverseOrderPickerItem, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabTraverseOrderPickerItem");

						/// <summary>
						/// The units property has two entries, a picker item and a view, and each
						/// has a separate field.
						/// </summary>
						private static VehicleWindowScheduleTabUnitsPropertyPickerItem _VehicleWindowScheduleTabUnitsPropertyPickerItem;
						public static VehicleWindowScheduleTabUnitsPropertyPickerItem VehicleWindowScheduleTabUnitsPropertyPickerItem => RHelper.Load(ref _VehicleWindowScheduleTabUnitsPropertyPickerItem, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabUnitsPropertyPickerItem");

						private static VehicleWindowScheduleTabUnitsPropertyView _VehicleWindowScheduleTabUnitsPropertyView;
						public static VehicleWindowScheduleTabUnitsPropertyView VehicleWindowScheduleTabUnitsPropertyView => RHelper.Load(ref _VehicleWindowScheduleTabUnitsPropertyView, "Game/UI/VehicleWindow/ScheduleTab/VehicleWindowScheduleTabUnitsPropertyView");

						/// <summary>
						/// Nested class whose members use short names, PickerItem and View, while
						/// their types carry full names. The path takes the short member name, for
						/// example
						/// Game/UI/VehicleWindow/ScheduleTab/DepotBehaviorProperty/PickerItem.
						/// </summary>
						public static class DepotBehaviorProperty {
							private static VehicleWindowScheduleTabDepotBehaviorPropertyPickerItem _PickerItem;
							public static VehicleWindowScheduleTabDepotBehaviorPropertyPickerItem PickerItem => RHelper.Load(ref _PickerItem, "Game/UI/VehicleWindow/ScheduleTab/DepotBehaviorProperty/PickerItem");

							/// <summary>
							/// The names _PickerItem and _View appear again in
							/// StationBehaviorProperty. They don't clash, because each field is
							/// scoped to its own nested static class.
							/// </summary>
							private static VehicleWindowScheduleTabDepotBehaviorPropertyView _View;
							public static VehicleWindowScheduleTabDepotBehaviorPropertyView View => RHelper.Load(ref _View, "Game/UI/VehicleWindow/ScheduleTab/DepotBehaviorProperty/View");

						}
						/// <summary>
						/// Same shape as DepotBehaviorProperty, with the StationBehaviorProperty
						/// segment in its paths and its own PickerItem and View types.
						/// </summary>
						public static class StationBehaviorProperty {
							private static VehicleWindowScheduleTabStationBehaviorPropertyPickerItem _PickerItem;
							public static VehicleWindowScheduleTabStationBehaviorPropertyPickerItem PickerItem => RHelper.Load(ref _PickerItem, "Game/UI/VehicleWindow/ScheduleTab/StationBehaviorProperty/PickerItem");

							/// <summary>
							/// Path:
							/// Game/UI/VehicleWindow/ScheduleTab/StationBehaviorProperty/View.
							/// </summary>
							private static VehicleWindowScheduleTabStationBehaviorPropertyView _View;
							public static VehicleWindowScheduleTabStationBehaviorPropertyView View => RHelper.Load(ref _View, "Game/UI/VehicleWindow/ScheduleTab/StationBehaviorProperty/View");

						}
					}
				}
				/// <summary>
				/// VisibilitySettingsPopup is a sibling of VehicleWindow under R.Game.UI, so its
				/// paths start with Game/UI/VisibilitySettingsPopup/.
				/// </summary>
				public static class VisibilitySettingsPopup {
					/// <summary>
					/// The content entry is typed as a VerticalLayoutGroup rather than a project
					/// class.
					/// </summary>
					private static VerticalLayoutGroup _VisibilitySettingsPopupContent;
					public static VerticalLayoutGroup VisibilitySettingsPopupContent => RHelper.Load(ref _VisibilitySettingsPopupContent, "Game/UI/VisibilitySettingsPopup/VisibilitySettingsPopupContent");

					/// <summary>
					/// The popup item has its own project type, unlike the content entry above.
					/// </summary>
					private static VisibilitySettingsPopupItem _VisibilitySettingsPopupItem;
					public static VisibilitySettingsPopupItem VisibilitySettingsPopupItem => RHelper.Load(ref _VisibilitySettingsPopupItem, "Game/UI/VisibilitySettingsPopup/VisibilitySettingsPopupItem");

				}
				/// <summary>
				/// WarehouseWindow has a single entry, under Game/UI/WarehouseWindow/.
				/// </summary>
				public static class WarehouseWindow {
					private static WarehouseWindowOverviewTab _WarehouseWindowOverviewTab;
					public static WarehouseWindowOverviewTab WarehouseWindowOverviewTab => RHelper.Load(ref _WarehouseWindowOverviewTab, "Game/UI/WarehouseWindow/WarehouseWindowOverviewTab");

				}
			}
		}
		/// <summary>
		/// MainMenu sits beside Game directly under R, so its paths start with MainMenu/UI/ instead
		/// of Game/UI/. It is not partial, so its full contents are given here.
		/// </summary>
		public static class MainMenu {
			/// <summary>
			/// UI is nested in MainMenu and adds the UI segment. Its own members are listed without
			/// further nesting.
			/// </summary>
			public static class UI {
				private static CreditsFrameContent _CreditsFrameContent;
				public static CreditsFrameContent CreditsFrameContent => RHelper.Load(ref _CreditsFrameContent, "MainMenu/UI/CreditsFrameContent");

				/// <summary>
				/// Typed as a HorizontalLayoutGroup, so callers get only that layout component.
				/// </summary>
				private static HorizontalLayoutGroup _FoolsCheerContent;
				public static HorizontalLayoutGroup FoolsCheerContent => RHelper.Load(ref _FoolsCheerContent, "MainMenu/UI/FoolsCheerContent");

				/// <summary>
				/// Typed as a CanvasRenderer, the component Unity UI uses to draw; callers receive
				/// that and nothing more specific.
				/// </summary>
				private static CanvasRenderer _MainMenuContent;
				public static CanvasRenderer MainMenuContent => RHelper.Load(ref _MainMenuContent, "MainMenu/UI/MainMenuContent");

				private static MainMenuItem _MainMenuItem;
				public static MainMenuItem MainMenuItem => RHelper.Load(ref _MainMenuItem, "MainMenu/UI/MainMenuItem");

				private static MainMenuWelcomeWindowContent _MainMenuWelcomeWindowContent;
				public static MainMenuWelcomeWindowContent MainMenuWelcomeWindowContent => RHelper.Load(ref _MainMenuWelcomeWindowContent, "MainMenu/UI/MainMenuWelcomeWindowContent");

				/// <summary>
				/// The notification entry is typed as a VerticalLayoutGroup, the same component
				/// type as VisibilitySettingsPopupContent, but with a separate field and path.
				/// </summary>
				private static VerticalLayoutGroup _NewVersionAvailableNotification;
				public static VerticalLayoutGroup NewVersionAvailableNotification => RHelper.Load(ref _NewVersionAvailableNotification, "MainMenu/UI/NewVersionAvailableNotification");

				/// <summary>
				/// Typed as a ContentSizeFitter.
				/// </summary>
				private static ContentSizeFitter _Socials;
				public static ContentSizeFitter Socials => RHelper.Load(ref _Socials, "MainMenu/UI/Socials");

				/// <summary>
				/// The Text type is written fully qualified, so it binds to UnityEngine.UI.Text
				/// even if another imported namespace also declares a Text.
				/// </summary>
				private static UnityEngine.UI.Text _VersionFrameContent;
				public static UnityEngine.UI.Text VersionFrameContent => RHelper.Load(ref _VersionFrameContent, "MainMenu/UI/VersionFrameContent");

			}
		}
		public static partial class Materials {
			/// <summary>
			/// R.Materials entries are all typed Material. Their paths are one level deep,
			/// Materials/ plus the member name, because this class has no nested classes.
			/// </summary>
			private static Material _BorderedSelection;
			public static Material BorderedSelection => RHelper.Load(ref _BorderedSelection, "Materials/BorderedSelection");

			private static Material _BorderedSelectionNoFill;
			public static Material BorderedSelectionNoFill => RHelper.Load(ref _BorderedSelectionNoFill, "Materials/BorderedSelectionNoFill");

			/// <summary>
			/// Path: Materials/CameraPlaybackPathRendererMaterial. The string repeats the member
			/// name, so renaming one without the other separates them.
			/// </summary>
			private static Material _CameraPlaybackPathRendererMaterial;
			public static Material CameraPlaybackPathRendererMaterial => RHelper.Load(ref _CameraPlaybackPathRendererMaterial, "Materials/CameraPlaybackPathRendererMaterial");

			private static Material _ClippingPlaneMaterial;
			public static Material ClippingPlaneMaterial => RHelper.Load(ref _ClippingPlaneMaterial, "Materials/ClippingPlaneMaterial");

			/// <summary>
			/// CombinedPaletteMaterial and NoPaletteMaterial further down are separate entries. The
			/// code here does not choose between them.
			/// </summary>
			private static Material _CombinedPaletteMaterial;
			public static Material CombinedPaletteMaterial => RHelper.Load(ref _CombinedPaletteMaterial, "Materials/CombinedPaletteMaterial");

			private static Material _ConveyorBeltMaterial;
			public static Material ConveyorBeltMaterial => RHelper.Load(ref _ConveyorBeltMaterial, "Materials/ConveyorBeltMaterial");

			private static Material _DebrisMaterial;
			public static Material DebrisMaterial => RHelper.Load(ref _DebrisMaterial, "Materials/DebrisMaterial");

			private static Material _DustMaterial;
			public static Material DustMaterial => RHelper.Load(ref _DustMaterial, "Materials/DustMaterial");

			/// <summary>
			/// GradientSkybox, RainyDaySkybox and SunnyDaySkybox each have their own field. Picking
			/// one is left to the callers.
			/// </summary>
			private static Material _GradientSkybox;
			public static Material GradientSkybox => RHelper.Load(ref _GradientSkybox, "Materials/GradientSkybox");

			private static Material _GridMaterial;
			public static Material GridMaterial => RHelper.Load(ref _GridMaterial, "Materials/GridMaterial");

			/// <summary>
			/// The hard clipping plane has its own entry, apart from ClippingPlaneMaterial above.
			/// </summary>
			private static Material _HardClippingPlaneMaterial;
			public static Material HardClippingPlaneMaterial => RHelper.Load(ref _HardClippingPlaneMaterial, "Materials/HardClippingPlaneMaterial");

			/// <summary>
			/// KnownSliceMaterial and UnknownSliceMaterial below are loaded independently, each
			/// from its own path.
			/// </summary>
			private static Material _KnownSliceMaterial;
			public static Material KnownSliceMaterial => RHelper.Load(ref _KnownSliceMaterial, "Materials/KnownSliceMaterial");

			private static Material _LandMaterial;
			public static Material LandMaterial => RHelper.Load(ref _LandMaterial, "Materials/LandMaterial");

			/// <summary>
			/// Same pattern: a null-initialized field passed by ref together with the path
			/// Materials/NoPaletteMaterial.
			/// </summary>
			private static Material _NoPaletteMaterial;
			public static Material NoPaletteMaterial => RHelper.Load(ref _NoPaletteMaterial, "Materials/NoPaletteMaterial");

			private static Material _OreSelectionMaterial;
			public static Material OreSelectionMaterial => RHelper.Load(ref _OreSelectionMaterial, "Materials/OreSelectionMaterial");

			private static Material _OuterBorderedSelection;
			public static Material OuterBorderedSelection => RHelper.Load(ref _OuterBorderedSelection, "Materials/OuterBorderedSelection");

			private static Material _PerlinMaterial;
			public static Material PerlinMaterial => RHelper.Load(ref _PerlinMaterial, "Materials/PerlinMaterial");

			private static Material _RailBlockMaterial;
			public static Material RailBlockMaterial => RHelper.Load(ref _RailBlockMaterial, "Materials/RailBlockMaterial");

			/// <summary>
			/// The second of the three skybox entries.
			/// </summary>
			private static Material _RainyDaySkybox;
			public static Material RainyDaySkybox => RHelper.Load(ref _RainyDaySkybox, "Materials/RainyDaySkybox");

			private static Material _RegionSelection;
			public static Material RegionSelection => RHelper.Load(ref _RegionSelection, "Materials/RegionSelection");

			private static Material _RegionSelectionNoFill;
			public static Material RegionSelectionNoFill => RHelper.Load(ref _RegionSelectionNoFill, "Materials/RegionSelectionNoFill");

			/// <summary>
			/// Path: Materials/ShadowMaterial.
			/// </summary>
			private static Material _ShadowMaterial;
			public static Material ShadowMaterial => RHelper.Load(ref _ShadowMaterial, "Materials/ShadowMaterial");

			private static Material _SimpleSelection;
			public static Material SimpleSelection => RHelper.Load(ref _SimpleSelection, "Materials/SimpleSelection");

			private static Material _SmokeMeshMaterial;
			public static Material SmokeMeshMaterial => RHelper.Load(ref _SmokeMeshMaterial, "Materials/SmokeMeshMaterial");

			/// <summary>
			/// The connection input and output materials are two separate entries with matching
			/// naming. Neither depends on the other.
			/// </summary>
			private static Material _StorageNetworkConnectionInputMaterial;
			public static Material StorageNetworkConnectionInputMaterial => RHelper.Load(ref _StorageNetworkConnectionInputMaterial, "Materials/StorageNetworkConnectionInputMaterial");

			private static Material _StorageNetworkConnectionOutputMaterial;
			public static Material StorageNetworkConnectionOutputMaterial => RHelper.Load(ref _StorageNetworkConnectionOutputMaterial, "Materials/StorageNetworkConnectionOutputMaterial");

			/// <summary>
			/// The last of the three skybox entries.
			/// </summary>
			private static Material _SunnyDaySkybox;
			public static Material SunnyDaySkybox => RHelper.Load(ref _SunnyDaySkybox, "Materials/SunnyDaySkybox");

			/// <summary>
			/// The counterpart of KnownSliceMaterial, under its own path.
			/// </summary>
			private static Material _UnknownSliceMaterial;
			public static Material UnknownSliceMaterial => RHelper.Load(ref _UnknownSliceMaterial, "Materials/UnknownSliceMaterial");

			private static Material _VoxelSelection;
			public static Material VoxelSelection => RHelper.Load(ref _VoxelSelection, "Materials/VoxelSelection");

			/// <summary>
			/// Path: Materials/WaterMaterial.
			/// </summary>
			private static Material _WaterMaterial;
			public static Material WaterMaterial => RHelper.Load(ref _WaterMaterial, "Materials/WaterMaterial");

			private static Material _WireMaterial;
			/// <summary>
			/// The final entry follows the same field, property and path layout as every other
			/// entry in R.
			/// </summary>
			public static Material WireMaterial => RHelper.Load(ref _WireMaterial, "Materials/WireMaterial");

		}
	}
}
