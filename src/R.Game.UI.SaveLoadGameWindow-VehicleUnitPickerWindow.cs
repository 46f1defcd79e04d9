/*
 * Gives static, read-only access to UI components, each named by a slash-separated resource path
 * under "Game/UI". Nested static classes group the entries by window or feature, and each path
 * repeats that nesting, for example "Game/UI/StoreWindow/OverviewTab/...". Each entry pairs a
 * private static field with a public property. The property passes the field by reference,
 * together with the path, to RHelper.Load and returns the result, so the helper can write into the
 * field. The property's declared type sets which component callers receive, and it does not always
 * match the last path segment.
 */
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.Game.UI.VehicleEditorWindowViews;
using QuateRel.Game.UI.VehicleReplacement;
using QuateRel.Game.UI.VehicleUnitPickerWindowViews;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.Utils;

namespace QuateRel {
	public static partial class R {
		public static partial class Game
		{
			public static partial class UI
			{
				/// <summary>
				/// Holds the save/load window entries. Two of them are plain LayoutElement values
				/// and one is a SaveLoadWindowItem, and every path starts with
				/// "Game/UI/SaveLoadGameWindow/" followed by the member name.
				/// </summary>
				public static class SaveLoadGameWindow
				{
					/// <summary>
					/// These fields start as null by the static default. Nothing in this class
					/// assigns them, so the only writes come through the ref argument that the
					/// matching property hands to RHelper.Load.
					/// </summary>
					private static LayoutElement _SaveLoadGameWindowContent;
					private static SaveLoadWindowItem _SaveLoadGameWindowItem;
					private static LayoutElement _SaveLoadGameWindowItemAdd;
				
					/// <summary>
					/// The expression-bodied getter calls RHelper.Load on every read and has no
					/// null check of its own, so whether a later read repeats the lookup depends
					/// entirely on the helper. Renaming the asset means editing this string,
					/// because the property name is not used to build the path.
					/// </summary>
					public static LayoutElement SaveLoadGameWindowContent => RHelper.Load(ref _SaveLoadGameWindowContent, "Game/UI/SaveLoadGameWindow/SaveLoadGameWindowContent");
					public static SaveLoadWindowItem SaveLoadGameWindowItem => RHelper.Load(ref _SaveLoadGameWindowItem, "Game/UI/SaveLoadGameWindow/SaveLoadGameWindowItem");
					public static LayoutElement SaveLoadGameWindowItemAdd => RHelper.Load(ref _SaveLoadGameWindowItemAdd, "Game/UI/SaveLoadGameWindow/SaveLoadGameWindowItemAdd");
				}
				
				/// <summary>
				/// Holds thirteen settings-window entries whose fields and properties are listed
				/// alphabetically by name. Each path is "Game/UI/Settings/" plus the member name,
				/// so adding an entry means adding both a field and a property with a matching
				/// path.
				/// </summary>
				public static class Settings
				{
					private static ContentSizeFitterEx _SettingsButton;
					private static SettingsWindowButtonItem _SettingsButtonItem;
					private static SettingsWindowColorItem _SettingsColorItem;
					private static SettingsWindowDropdownItem _SettingsDropdownItem;
					private static SettingsWindowHeaderItem _SettingsHeaderItem;
					private static SettingsWindowHotkeyItem _SettingsHotkeyItem;
					private static SettingsPage _SettingsPage;
					private static LayoutElement _SettingsSeparator;
					private static SettingsWindowSliderItem _SettingsSliderItem;
					private static SettingsStepper _SettingsStepper;
					private static SettingsWindowStepperItem _SettingsStepperItem;
					private static SettingsWindowToggleItem _SettingsToggleItem;
					private static SettingsWindowUpDownItem _SettingsUpDownItem;
				
					/// <summary>
					/// The name says button, but the declared type is ContentSizeFitterEx, so
					/// callers receive that component and not a button type. A caller that needs a
					/// different component from this asset has to get it from what this property
					/// returns.
					/// </summary>
					public static ContentSizeFitterEx SettingsButton => RHelper.Load(ref _SettingsButton, "Game/UI/Settings/SettingsButton");
					public static SettingsWindowButtonItem SettingsButtonItem => RHelper.Load(ref _SettingsButtonItem, "Game/UI/Settings/SettingsButtonItem");
					public static SettingsWindowColorItem SettingsColorItem => RHelper.Load(ref _SettingsColorItem, "Game/UI/Settings/SettingsColorItem");
					public static SettingsWindowDropdownItem SettingsDropdownItem => RHelper.Load(ref _SettingsDropdownItem, "Game/UI/Settings/SettingsDropdownItem");
					public static SettingsWindowHeaderItem SettingsHeaderItem => RHelper.Load(ref _SettingsHeaderItem, "Game/UI/Settings/SettingsHeaderItem");
					public static SettingsWindowHotkeyItem SettingsHotkeyItem => RHelper.Load(ref _SettingsHotkeyItem, "Game/UI/Settings/SettingsHotkeyItem");
					/// <summary>
					/// SettingsPage is both the member name and its type. The member name ends the
					/// path "Game/UI/Settings/SettingsPage".
					/// </summary>
					public static SettingsPage SettingsPage => RHelper.Load(ref _SettingsPage, "Game/UI/Settings/SettingsPage");
					public static LayoutElement SettingsSeparator => RHelper.Load(ref _SettingsSeparator, "Game/UI/Settings/SettingsSeparator");
					public static SettingsWindowSliderItem SettingsSliderItem => RHelper.Load(ref _SettingsSliderItem, "Game/UI/Settings/SettingsSliderItem");
					/// <summary>
					/// SettingsStepper and SettingsStepperItem are separate entries with different
					/// paths and types (SettingsStepper versus SettingsWindowStepperItem). Each
					/// keeps its own backing field, so changing one does not affect the other.
					/// </summary>
					public static SettingsStepper SettingsStepper => RHelper.Load(ref _SettingsStepper, "Game/UI/Settings/SettingsStepper");
					public static SettingsWindowStepperItem SettingsStepperItem => RHelper.Load(ref _SettingsStepperItem, "Game/UI/Settings/SettingsStepperItem");
					public static SettingsWindowToggleItem SettingsToggleItem => RHelper.Load(ref _SettingsToggleItem, "Game/UI/Settings/SettingsToggleItem");
					public static SettingsWindowUpDownItem SettingsUpDownItem => RHelper.Load(ref _SettingsUpDownItem, "Game/UI/Settings/SettingsUpDownItem");
				}
				
				/// <summary>
				/// Holds four station-window entries, all under "Game/UI/StationWindow/". Three are
				/// overview-tab parts: the tab, a vehicle item and a vehicles group.
				/// </summary>
				public static class StationWindow
				{
					private static StationWindowOverviewTab _StationWindowOverviewTab;
					private static StationWindowOverviewTabVehicleItem _StationWindowOverviewTabVehicleItem;
					private static StationWindowOverviewTabVehiclesGroup _StationWindowOverviewTabVehiclesGroup;
					private static StationWindowStorageNetworkTabTipView _StationWindowStorageNetworkTabTipView;
				
					public static StationWindowOverviewTab StationWindowOverviewTab => RHelper.Load(ref _StationWindowOverviewTab, "Game/UI/StationWindow/StationWindowOverviewTab");
					public static StationWindowOverviewTabVehicleItem StationWindowOverviewTabVehicleItem => RHelper.Load(ref _StationWindowOverviewTabVehicleItem, "Game/UI/StationWindow/StationWindowOverviewTabVehicleItem");
					public static StationWindowOverviewTabVehiclesGroup StationWindowOverviewTabVehiclesGroup => RHelper.Load(ref _StationWindowOverviewTabVehiclesGroup, "Game/UI/StationWindow/StationWindowOverviewTabVehiclesGroup");
					/// <summary>
					/// Although the name mentions the storage network tab, the path sits under the
					/// StationWindow folder, not under "Game/UI/StorageNetworking". Moving the
					/// asset to that folder would require editing this string.
					/// </summary>
					public static StationWindowStorageNetworkTabTipView StationWindowStorageNetworkTabTipView => RHelper.Load(ref _StationWindowStorageNetworkTabTipView, "Game/UI/StationWindow/StationWindowStorageNetworkTabTipView");
				}
				
				/// <summary>
				/// Holds the two stats entries: a SolidStatsView and its SolidStatsViewItem, both
				/// under "Game/UI/Stats/".
				/// </summary>
				public static class Stats
				{
					private static SolidStatsView _SolidStatsView;
					private static SolidStatsViewItem _SolidStatsViewItem;
				
					public static SolidStatsView SolidStatsView => RHelper.Load(ref _SolidStatsView, "Game/UI/Stats/SolidStatsView");
					public static SolidStatsViewItem SolidStatsViewItem => RHelper.Load(ref _SolidStatsViewItem, "Game/UI/Stats/SolidStatsViewItem");
				}
				
				/// <summary>
				/// Holds the storage-networking entries under "Game/UI/StorageNetworking/". The tab
				/// itself is declared only as a LayoutElement, while the connected-node item has
				/// its own component type.
				/// </summary>
				public static class StorageNetworking
				{
					private static LayoutElement _StorageNetworkTab;
					private static StorageNetworkTabConnectedNodeItem _StorageNetworkTabConnectedNodeItem;
				
					public static LayoutElement StorageNetworkTab => RHelper.Load(ref _StorageNetworkTab, "Game/UI/StorageNetworking/StorageNetworkTab");
					public static StorageNetworkTabConnectedNodeItem StorageNetworkTabConnectedNodeItem => RHelper.Load(ref _StorageNetworkTabConnectedNodeItem, "Game/UI/StorageNetworking/StorageNetworkTabConnectedNodeItem");
				}
				
				/// <summary>
				/// Has no entries of its own and only wraps OverviewTab. The extra nesting level
				/// shows up as an extra "OverviewTab" segment in every path below.
				/// </summary>
				public static class StoreWindow
				{
					/// <summary>
					/// Holds five store overview-tab entries: the tab, a card, and the card's
					/// header, info and stats item.
					/// </summary>
					public static class OverviewTab
					{
						private static StoreWindowOverviewTab _StoreWindowOverviewTab;
						private static StoreWindowOverviewTabCard _StoreWindowOverviewTabCard;
						private static StoreWindowOverviewTabCardHeader _StoreWindowOverviewTabCardHeader;
						private static StoreWindowOverviewTabCardInfo _StoreWindowOverviewTabCardInfo;
						private static StoreWindowOverviewTabCardStatsItem _StoreWindowOverviewTabCardStatsItem;
					
						/// <summary>
						/// This path has five segments,
						/// "Game/UI/StoreWindow/OverviewTab/StoreWindowOverviewTab", one more than
						/// the three-segment prefix plus name used by the un-nested classes.
						/// </summary>
						public static StoreWindowOverviewTab StoreWindowOverviewTab => RHelper.Load(ref _StoreWindowOverviewTab, "Game/UI/StoreWindow/OverviewTab/StoreWindowOverviewTab");
						public static StoreWindowOverviewTabCard StoreWindowOverviewTabCard => RHelper.Load(ref _StoreWindowOverviewTabCard, "Game/UI/StoreWindow/OverviewTab/StoreWindowOverviewTabCard");
						public static StoreWindowOverviewTabCardHeader StoreWindowOverviewTabCardHeader => RHelper.Load(ref _StoreWindowOverviewTabCardHeader, "Game/UI/StoreWindow/OverviewTab/StoreWindowOverviewTabCardHeader");
						public static StoreWindowOverviewTabCardInfo StoreWindowOverviewTabCardInfo => RHelper.Load(ref _StoreWindowOverviewTabCardInfo, "Game/UI/StoreWindow/OverviewTab/StoreWindowOverviewTabCardInfo");
						public static StoreWindowOverviewTabCardStatsItem StoreWindowOverviewTabCardStatsItem => RHelper.Load(ref _StoreWindowOverviewTabCardStatsItem, "Game/UI/StoreWindow/OverviewTab/StoreWindowOverviewTabCardStatsItem");
					}
				}
				
				/// <summary>
				/// Holds the tech tree window's history and overall tabs, both under
				/// "Game/UI/TechTreeWindow/".
				/// </summary>
				public static class TechTreeWindow
				{
					private static TechTreeWindowHistoryTab _TechTreeWindowHistoryTab;
					private static TechTreeWindowOverallTab _TechTreeWindowOverallTab;
				
					public static TechTreeWindowHistoryTab TechTreeWindowHistoryTab => RHelper.Load(ref _TechTreeWindowHistoryTab, "Game/UI/TechTreeWindow/TechTreeWindowHistoryTab");
					public static TechTreeWindowOverallTab TechTreeWindowOverallTab => RHelper.Load(ref _TechTreeWindowOverallTab, "Game/UI/TechTreeWindow/TechTreeWindowOverallTab");
				}
				
				/// <summary>
				/// Note the plural: TutorialsWindow, with content and list item under
				/// "Game/UI/TutorialsWindow/", is a separate class and folder from TutorialWindow
				/// below. Mixing the two names would point a path at the wrong folder.
				/// </summary>
				public static class TutorialsWindow
				{
					private static TutorialsWindowContent _TutorialsWindowContent;
					private static TutorialsWindowListItem _TutorialsWindowListItem;
				
					public static TutorialsWindowContent TutorialsWindowContent => RHelper.Load(ref _TutorialsWindowContent, "Game/UI/TutorialsWindow/TutorialsWindowContent");
					public static TutorialsWindowListItem TutorialsWindowListItem => RHelper.Load(ref _TutorialsWindowListItem, "Game/UI/TutorialsWindow/TutorialsWindowListItem");
				}
				
				/// <summary>
				/// Holds the singular TutorialWindow entries under "Game/UI/TutorialWindow/":
				/// collapsed content, full content and a step button.
				/// </summary>
				public static class TutorialWindow
				{
					private static TutorialWindowCollapsedContent _TutorialWindowCollapsedContent;
					private static TutorialWindowContent _TutorialWindowContent;
					private static TutorialWindowStepButton _TutorialWindowStepButton;
				
					public static TutorialWindowCollapsedContent TutorialWindowCollapsedContent => RHelper.Load(ref _TutorialWindowCollapsedContent, "Game/UI/TutorialWindow/TutorialWindowCollapsedContent");
					public static TutorialWindowContent TutorialWindowContent => RHelper.Load(ref _TutorialWindowContent, "Game/UI/TutorialWindow/TutorialWindowContent");
					public static TutorialWindowStepButton TutorialWindowStepButton => RHelper.Load(ref _TutorialWindowStepButton, "Game/UI/TutorialWindow/TutorialWindowStepButton");
				}
				
				/// <summary>
				/// Holds five vehicle editor entries. Content and SummaryItem use short names, so
				/// only the enclosing class keeps them apart from similarly named entries
				/// elsewhere, and their paths are "Game/UI/VehicleEditorWindow/Content" and
				/// "Game/UI/VehicleEditorWindow/SummaryItem".
				/// </summary>
				public static class VehicleEditorWindow
				{
					/// <summary>
					/// Typed as a VerticalLayoutGroup, so Content gives callers that layout
					/// component directly.
					/// </summary>
					private static VerticalLayoutGroup _Content;
					private static SummaryViewItem _SummaryItem;
					private static VehicleEditorWindowSection _VehicleEditorWindowSection;
					private static VehicleUnitCheckboxGroup _VehicleUnitCheckboxGroup;
					private static VehicleUnitView _VehicleUnitView;
				
					public static VerticalLayoutGroup Content => RHelper.Load(ref _Content, "Game/UI/VehicleEditorWindow/Content");
					public static SummaryViewItem SummaryItem => RHelper.Load(ref _SummaryItem, "Game/UI/VehicleEditorWindow/SummaryItem");
					public static VehicleEditorWindowSection VehicleEditorWindowSection => RHelper.Load(ref _VehicleEditorWindowSection, "Game/UI/VehicleEditorWindow/VehicleEditorWindowSection");
					public static VehicleUnitCheckboxGroup VehicleUnitCheckboxGroup => RHelper.Load(ref _VehicleUnitCheckboxGroup, "Game/UI/VehicleEditorWindow/VehicleUnitCheckboxGroup");
					public static VehicleUnitView VehicleUnitView => RHelper.Load(ref _VehicleUnitView, "Game/UI/VehicleEditorWindow/VehicleUnitView");
				}
				
				/// <summary>
				/// Holds twelve vehicle replacement entries under
				/// "Game/UI/VehicleReplacementWindow/". They cover the pick-replacee and
				/// pick-routes steps with their items, the edit window's header and settings, and
				/// the page, its items, route popup items and storage views.
				/// </summary>
				public static class VehicleReplacementWindow
				{
					private static CreateVehicleReplacementRecipeWindowPickReplaceeStep _CreateVehicleReplacementRecipeWindowPickReplaceeStep;
					private static CreateVehicleReplacementRecipeWindowPickReplaceeStepItem _CreateVehicleReplacementRecipeWindowPickReplaceeStepItem;
					private static CreateVehicleReplacementRecipeWindowPickRoutesStep _CreateVehicleReplacementRecipeWindowPickRoutesStep;
					private static CreateVehicleReplacementRecipeWindowPickRoutesStepItem _CreateVehicleReplacementRecipeWindowPickRoutesStepItem;
					/// <summary>
					/// The header is declared only as a VerticalLayoutGroup, unlike the settings
					/// entry next to it, which has its own component type.
					/// </summary>
					private static VerticalLayoutGroup _EditReplacementVehicleWindowHeader;
					private static EditReplacementVehicleWindowSettings _EditReplacementVehicleWindowSettings;
					/// <summary>
					/// The field and property end in "Content", but the type is
					/// VehicleReplacementWindowPage. The path follows the member name,
					/// "VehicleReplacementWindowPageContent", not the type name.
					/// </summary>
					private static VehicleReplacementWindowPage _VehicleReplacementWindowPageContent;
					private static VehicleReplacementWindowPageItem _VehicleReplacementWindowPageItem;
					/// <summary>
					/// This route item is returned as a VehicleRouteBadgeView, a type whose name
					/// does not follow the replacement-window prefix that its path uses.
					/// </summary>
					private static VehicleRouteBadgeView _VehicleReplacementWindowPageItemRouteItem;
					private static VehicleReplacementWindowPageItemRoutesPopupItem _VehicleReplacementWindowPageItemRoutesPopupItem;
					/// <summary>
					/// The storages view item is returned as a RawImage, so callers receive that
					/// image component for this path.
					/// </summary>
					private static RawImage _VehicleReplacementWindowStoragesViewItem;
					private static VehicleReplacementWindowStoragesViewTooltipItem _VehicleReplacementWindowStoragesViewTooltipItem;
				
					public static CreateVehicleReplacementRecipeWindowPickReplaceeStep CreateVehicleReplacementRecipeWindowPickReplaceeStep => RHelper.Load(ref _CreateVehicleReplacementRecipeWindowPickReplaceeStep, "Game/UI/VehicleReplacementWindow/CreateVehicleReplacementRecipeWindowPickReplaceeStep");
					public static CreateVehicleReplacementRecipeWindowPickReplaceeStepItem CreateVehicleReplacementRecipeWindowPickReplaceeStepItem => RHelper.Load(ref _CreateVehicleReplacementRecipeWindowPickReplaceeStepItem, "Game/UI/VehicleReplacementWindow/CreateVehicleReplacementRecipeWindowPickReplaceeStepItem");
					public static CreateVehicleReplacementRecipeWindowPickRoutesStep CreateVehicleReplacementRecipeWindowPickRoutesStep => RHelper.Load(ref _CreateVehicleReplacementRecipeWindowPickRoutesStep, "Game/UI/VehicleReplacementWindow/CreateVehicleReplacementRecipeWindowPickRoutesStep");
					public static CreateVehicleReplacementRecipeWindowPickRoutesStepItem CreateVehicleReplacementRecipeWindowPickRoutesStepItem => RHelper.Load(ref _CreateVehicleReplacementRecipeWindowPickRoutesStepItem, "Game/UI/VehicleReplacementWindow/CreateVehicleReplacementRecipeWindowPickRoutesStepItem");
					public static VerticalLayoutGroup EditReplacementVehicleWindowHeader => RHelper.Load(ref _EditReplacementVehicleWindowHeader, "Game/UI/VehicleReplacementWindow/EditReplacementVehicleWindowHeader");
					public static EditReplacementVehicleWindowSettings EditReplacementVehicleWindowSettings => RHelper.Load(ref _EditReplacementVehicleWindowSettings, "Game/UI/VehicleReplacementWindow/EditReplacementVehicleWindowSettings");
					public static VehicleReplacementWindowPage VehicleReplacementWindowPageContent => RHelper.Load(ref _VehicleReplacementWindowPageContent, "Game/UI/VehicleReplacementWindow/VehicleReplacementWindowPageContent");
					public static VehicleReplacementWindowPageItem VehicleReplacementWindowPageItem => RHelper.Load(ref _VehicleReplacementWindowPageItem, "Game/UI/VehicleReplacementWindow/VehicleReplacementWindowPageItem");
					/// <summary>
					/// The path ends in "VehicleReplacementWindowPageItemRouteItem" to match the
					/// member name, even though the declared type is VehicleRouteBadgeView.
					/// </summary>
					public static VehicleRouteBadgeView VehicleReplacementWindowPageItemRouteItem => RHelper.Load(ref _VehicleReplacementWindowPageItemRouteItem, "Game/UI/VehicleReplacementWindow/VehicleReplacementWindowPageItemRouteItem");
					public static VehicleReplacementWindowPageItemRoutesPopupItem VehicleReplacementWindowPageItemRoutesPopupItem => RHelper.Load(ref _VehicleReplacementWindowPageItemRoutesPopupItem, "Game/UI/VehicleReplacementWindow/VehicleReplacementWindowPageItemRoutesPopupItem");
					public static RawImage VehicleReplacementWindowStoragesViewItem => RHelper.Load(ref _VehicleReplacementWindowStoragesViewItem, "Game/UI/VehicleReplacementWindow/VehicleReplacementWindowStoragesViewItem");
					public static VehicleReplacementWindowStoragesViewTooltipItem VehicleReplacementWindowStoragesViewTooltipItem => RHelper.Load(ref _VehicleReplacementWindowStoragesViewTooltipItem, "Game/UI/VehicleReplacementWindow/VehicleReplacementWindowStoragesViewTooltipItem");
				}
				
				public static partial class VehicleUnitPickerWindow
				{
					/// <summary>
					/// VehicleUnitPickerWindow also holds the livery picker's content and item, all
					/// four under "Game/UI/VehicleUnitPickerWindow/". Of its members, only the
					/// livery content uses a plain VerticalLayoutGroup type.
					/// </summary>
					private static VerticalLayoutGroup _VehicleLiveryPickerContent;
					private static VehicleLiveryPickerItem _VehicleLiveryPickerItem;
					private static VehicleUnitPickerWindowContentView _VehicleUnitPickerWindowContent;
					private static VehicleUnitPickerWindowItemView _VehicleUnitPickerWindowItem;
				
					public static VerticalLayoutGroup VehicleLiveryPickerContent => RHelper.Load(ref _VehicleLiveryPickerContent, "Game/UI/VehicleUnitPickerWindow/VehicleLiveryPickerContent");
					public static VehicleLiveryPickerItem VehicleLiveryPickerItem => RHelper.Load(ref _VehicleLiveryPickerItem, "Game/UI/VehicleUnitPickerWindow/VehicleLiveryPickerItem");
					/// <summary>
					/// The member drops the "View" suffix that its type
					/// VehicleUnitPickerWindowContentView carries, and the path follows the member
					/// name, "VehicleUnitPickerWindowContent".
					/// </summary>
					public static VehicleUnitPickerWindowContentView VehicleUnitPickerWindowContent => RHelper.Load(ref _VehicleUnitPickerWindowContent, "Game/UI/VehicleUnitPickerWindow/VehicleUnitPickerWindowContent");
					/// <summary>
					/// The same naming holds here: the path ends in "VehicleUnitPickerWindowItem"
					/// while callers receive a VehicleUnitPickerWindowItemView.
					/// </summary>
					public static VehicleUnitPickerWindowItemView VehicleUnitPickerWindowItem => RHelper.Load(ref _VehicleUnitPickerWindowItem, "Game/UI/VehicleUnitPickerWindow/VehicleUnitPickerWindowItem");
				}
			}
		}
	}
}
