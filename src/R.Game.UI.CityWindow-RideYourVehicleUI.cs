/*
 * Gives the game's UI code one static property per UI asset, grouped in nested static classes
 * under R.Game.UI whose nesting follows the folders in each asset's path string. Every property
 * passes its own private static field by reference, together with a fixed path, to RHelper.Load
 * and returns whatever that call returns. Since the field goes by reference, RHelper.Load can
 * write into it, so each property's only state is its own field and no two properties share one.
 * No property needs any other to be read first. R, Game and UI are partial, so other files can add
 * members to those same classes.
 */
namespace QuateRel
{
	using QuateRel.Game.UI;
	using QuateRel.UI;
	using QuateRel.UI.Controls;
	using UnityEngine.UI;
	using QuateRel.Utils;
	using QuateRel.Cameras.Playback.UI;
	using UnityEngine;
	using QuateRel.Game.UI.FleetWindowContent;

	public static partial class R
	{
		public static partial class Game
		{
			public static partial class UI
			{
				/// <summary>
				/// CityWindow is not partial, so another file cannot add to it; a second
				/// declaration of R.Game.UI.CityWindow elsewhere would not compile. Its assets sit
				/// one folder deeper than most, under DemandsTab and OverviewTab, and their paths
				/// carry that extra segment.
				/// </summary>
				public static class CityWindow
				{
					public static class DemandsTab
					{
						/// <summary>
						/// Backing field for the property below, starting at its default value; it
						/// is private to DemandsTab, and nothing in this class assigns it except
						/// through the ref passed to RHelper.Load.
						/// </summary>
						private static CityWindowDemandsTab _CityWindowDemandsTab;

						/// <summary>
						/// Each read calls RHelper.Load again with the same field and path, and the
						/// property holds no check of its own, so any reuse of an earlier result
						/// has to come from that call. The path is the chain Game, UI, CityWindow,
						/// DemandsTab followed by the property name; moving or renaming the
						/// property without editing the string leaves it asking for the old
						/// location.
						/// </summary>
						public static CityWindowDemandsTab CityWindowDemandsTab => RHelper.Load(ref _CityWindowDemandsTab, "Game/UI/CityWindow/DemandsTab/CityWindowDemandsTab");

						private static CityWindowDemandsTabCard _CityWindowDemandsTabCard;

						/// <summary>
						/// Same pattern as the tab above; the card and the tab differ only in the
						/// final path segment and the type the field declares.
						/// </summary>
						public static CityWindowDemandsTabCard CityWindowDemandsTabCard => RHelper.Load(ref _CityWindowDemandsTabCard, "Game/UI/CityWindow/DemandsTab/CityWindowDemandsTabCard");
					}

					public static class OverviewTab
					{
						private static CityWindowOverviewTab _CityWindowOverviewTab;

						public static CityWindowOverviewTab CityWindowOverviewTab => RHelper.Load(ref _CityWindowOverviewTab, "Game/UI/CityWindow/OverviewTab/CityWindowOverviewTab");

						/// <summary>
						/// The field's declared type sets what the property returns, so callers get
						/// the card asset as a VerticalLayoutGroup, not as a card-specific type
						/// like the action and item entries next to it.
						/// </summary>
						private static VerticalLayoutGroup _CityWindowOverviewTabCard;

						/// <summary>
						/// Code using this gets layout-group members only; reaching a script on the
						/// same asset would need a component lookup by the caller.
						/// </summary>
						public static VerticalLayoutGroup CityWindowOverviewTabCard => RHelper.Load(ref _CityWindowOverviewTabCard, "Game/UI/CityWindow/OverviewTab/CityWindowOverviewTabCard");

						private static CityWindowOverviewTabCardAction _CityWindowOverviewTabCardAction;

						public static CityWindowOverviewTabCardAction CityWindowOverviewTabCardAction => RHelper.Load(ref _CityWindowOverviewTabCardAction, "Game/UI/CityWindow/OverviewTab/CityWindowOverviewTabCardAction");

						private static CityWindowOverviewTabCardItem _CityWindowOverviewTabCardItem;

						public static CityWindowOverviewTabCardItem CityWindowOverviewTabCardItem => RHelper.Load(ref _CityWindowOverviewTabCardItem, "Game/UI/CityWindow/OverviewTab/CityWindowOverviewTabCardItem");

						/// <summary>
						/// Typed as HorizontalLayoutGroup, so a row is handed out as its layout
						/// component, in contrast to the VerticalLayoutGroup card above.
						/// </summary>
						private static HorizontalLayoutGroup _CityWindowOverviewTabCardRow;

						public static HorizontalLayoutGroup CityWindowOverviewTabCardRow => RHelper.Load(ref _CityWindowOverviewTabCardRow, "Game/UI/CityWindow/OverviewTab/CityWindowOverviewTabCardRow");
					}
				}

				/// <summary>
				/// Assets here sit directly in the window's folder with no tab level, so each path
				/// is Game/UI/CompanyWindow plus the property name.
				/// </summary>
				public static class CompanyWindow
				{
					private static CompanyWindowContent _CompanyWindowContent;

					public static CompanyWindowContent CompanyWindowContent => RHelper.Load(ref _CompanyWindowContent, "Game/UI/CompanyWindow/CompanyWindowContent");

					private static CompanyWindowInformationItem _CompanyWindowInformationItem;

					public static CompanyWindowInformationItem CompanyWindowInformationItem => RHelper.Load(ref _CompanyWindowInformationItem, "Game/UI/CompanyWindow/CompanyWindowInformationItem");

					private static CompanyWindowInformationProgressionItem _CompanyWindowInformationProgressionItem;

					public static CompanyWindowInformationProgressionItem CompanyWindowInformationProgressionItem => RHelper.Load(ref _CompanyWindowInformationProgressionItem, "Game/UI/CompanyWindow/CompanyWindowInformationProgressionItem");
				}

				public static class ConsoleWindow
				{
					/// <summary>
					/// Typed as ButtonEx, which resolves through the QuateRel.UI.Controls using
					/// directive rather than a console-specific type.
					/// </summary>
					private static ButtonEx _ConsoleBanner;

					public static ButtonEx ConsoleBanner => RHelper.Load(ref _ConsoleBanner, "Game/UI/ConsoleWindow/ConsoleBanner");

					private static ConsoleWindowButton _ConsoleWindowButton;

					public static ConsoleWindowButton ConsoleWindowButton => RHelper.Load(ref _ConsoleWindowButton, "Game/UI/ConsoleWindow/ConsoleWindowButton");

					/// <summary>
					/// Typed as LayoutElement, so the console content asset reaches callers as its
					/// layout element component.
					/// </summary>
					private static LayoutElement _ConsoleWindowContent;

					public static LayoutElement ConsoleWindowContent => RHelper.Load(ref _ConsoleWindowContent, "Game/UI/ConsoleWindow/ConsoleWindowContent");

					private static ConsoleWindowEntry _ConsoleWindowEntry;

					public static ConsoleWindowEntry ConsoleWindowEntry => RHelper.Load(ref _ConsoleWindowEntry, "Game/UI/ConsoleWindow/ConsoleWindowEntry");
				}

				public static class DepotWindow
				{
					private static DepotWindowContent _DepotWindowContent;

					public static DepotWindowContent DepotWindowContent => RHelper.Load(ref _DepotWindowContent, "Game/UI/DepotWindow/DepotWindowContent");

					private static DepotWindowVehicleListItem _DepotWindowVehicleListItem;

					public static DepotWindowVehicleListItem DepotWindowVehicleListItem => RHelper.Load(ref _DepotWindowVehicleListItem, "Game/UI/DepotWindow/DepotWindowVehicleListItem");

					/// <summary>
					/// Typed as RawImage; the storages view item and the unit thumb below both
					/// reach callers as that image component.
					/// </summary>
					private static RawImage _DepotWindowVehicleListItemStoragesViewItem;

					public static RawImage DepotWindowVehicleListItemStoragesViewItem => RHelper.Load(ref _DepotWindowVehicleListItemStoragesViewItem, "Game/UI/DepotWindow/DepotWindowVehicleListItemStoragesViewItem");

					/// <summary>
					/// Written with its full namespace because
					/// QuateRel.Game.UI.VehicleUnitPickerWindowViews is not among the using
					/// directives; the path still points into the DepotWindow folder, since the
					/// folder comes from the string and not from the type's namespace.
					/// </summary>
					private static QuateRel.Game.UI.VehicleUnitPickerWindowViews.DepotWindowVehicleListItemStoragesViewTooltipItem _DepotWindowVehicleListItemStoragesViewTooltipItem;

					public static QuateRel.Game.UI.VehicleUnitPickerWindowViews.DepotWindowVehicleListItemStoragesViewTooltipItem DepotWindowVehicleListItemStoragesViewTooltipItem => RHelper.Load(ref _DepotWindowVehicleListItemStoragesViewTooltipItem, "Game/UI/DepotWindow/DepotWindowVehicleListItemStoragesViewTooltipItem");

					private static RawImage _DepotWindowVehicleListItemUnitThumb;

					public static RawImage DepotWindowVehicleListItemUnitThumb => RHelper.Load(ref _DepotWindowVehicleListItemUnitThumb, "Game/UI/DepotWindow/DepotWindowVehicleListItemUnitThumb");
				}

				public static class DeviceConnectionPopup
				{
					/// <summary>
					/// Typed as VerticalLayoutGroup, so the popup content is handed out as its
					/// layout component while the item below keeps its own type.
					/// </summary>
					private static VerticalLayoutGroup _DeviceConnectionPopupContent;

					public static VerticalLayoutGroup DeviceConnectionPopupContent => RHelper.Load(ref _DeviceConnectionPopupContent, "Game/UI/DeviceConnectionPopup/DeviceConnectionPopupContent");

					private static DeviceConnectionPopupItem _DeviceConnectionPopupItem;

					public static DeviceConnectionPopupItem DeviceConnectionPopupItem => RHelper.Load(ref _DeviceConnectionPopupItem, "Game/UI/DeviceConnectionPopup/DeviceConnectionPopupItem");
				}

				public static class DeviceWindow
				{
					private static DeviceWindowOverviewTab _DeviceWindowOverviewTab;

					public static DeviceWindowOverviewTab DeviceWindowOverviewTab => RHelper.Load(ref _DeviceWindowOverviewTab, "Game/UI/DeviceWindow/DeviceWindowOverviewTab");

					/// <summary>
					/// InputItem and OutputItem below share the type DeviceWindowItemResourceView
					/// and differ only in field and path, so each property keeps its own field and
					/// the two assets are requested separately.
					/// </summary>
					private static DeviceWindowItemResourceView _InputItem;

					public static DeviceWindowItemResourceView InputItem => RHelper.Load(ref _InputItem, "Game/UI/DeviceWindow/InputItem");

					private static DeviceWindowItemResourceView _OutputItem;

					public static DeviceWindowItemResourceView OutputItem => RHelper.Load(ref _OutputItem, "Game/UI/DeviceWindow/OutputItem");
				}

				public static class FleetWindow
				{
					/// <summary>
					/// Field type FleetWindowPage while the property and path say
					/// FleetWindowPageContent; the path string, not the type name, picks the asset.
					/// </summary>
					private static FleetWindowPage _FleetWindowPageContent;

					public static FleetWindowPage FleetWindowPageContent => RHelper.Load(ref _FleetWindowPageContent, "Game/UI/FleetWindow/FleetWindowPageContent");

					private static FleetWindowPageRow _FleetWindowPageRow;

					public static FleetWindowPageRow FleetWindowPageRow => RHelper.Load(ref _FleetWindowPageRow, "Game/UI/FleetWindow/FleetWindowPageRow");

					private static FleetWindowPageRowCargoItem _FleetWindowPageRowCargoItem;

					public static FleetWindowPageRowCargoItem FleetWindowPageRowCargoItem => RHelper.Load(ref _FleetWindowPageRowCargoItem, "Game/UI/FleetWindow/FleetWindowPageRowCargoItem");

					/// <summary>
					/// Typed as StatsTimespanPicker; the property name and path carry the
					/// FleetWindow prefix, and the path alone decides which asset is requested.
					/// </summary>
					private static StatsTimespanPicker _FleetWindowTimespanPicker;

					public static StatsTimespanPicker FleetWindowTimespanPicker => RHelper.Load(ref _FleetWindowTimespanPicker, "Game/UI/FleetWindow/FleetWindowTimespanPicker");
				}

				public static class GameSettingsWindow
				{
					/// <summary>
					/// Footer handed out as HorizontalLayoutGroup and the packs page below as
					/// VerticalLayoutGroup, so both reach callers as layout components.
					/// </summary>
					private static HorizontalLayoutGroup _GameSettingsWindowFooter;

					public static HorizontalLayoutGroup GameSettingsWindowFooter => RHelper.Load(ref _GameSettingsWindowFooter, "Game/UI/GameSettingsWindow/GameSettingsWindowFooter");

					private static VerticalLayoutGroup _GameSettingsWindowPacksPage;

					public static VerticalLayoutGroup GameSettingsWindowPacksPage => RHelper.Load(ref _GameSettingsWindowPacksPage, "Game/UI/GameSettingsWindow/GameSettingsWindowPacksPage");

					private static GameSettingsWindowPacksPageHeader _GameSettingsWindowPacksPageHeader;

					public static GameSettingsWindowPacksPageHeader GameSettingsWindowPacksPageHeader => RHelper.Load(ref _GameSettingsWindowPacksPageHeader, "Game/UI/GameSettingsWindow/GameSettingsWindowPacksPageHeader");

					/// <summary>
					/// The path segment reads GameSettingsWindowPacksPagePackItemView while the
					/// type is GameSettingsWindowPacksPageItemView; a search by type name will not
					/// turn up the path.
					/// </summary>
					private static GameSettingsWindowPacksPageItemView _GameSettingsWindowPacksPagePackItemView;

					public static GameSettingsWindowPacksPageItemView GameSettingsWindowPacksPagePackItemView => RHelper.Load(ref _GameSettingsWindowPacksPagePackItemView, "Game/UI/GameSettingsWindow/GameSettingsWindowPacksPagePackItemView");
				}

				public static class InGameMenuPopup
				{
					private static VerticalLayoutGroup _InGameMenuPopupContent;

					public static VerticalLayoutGroup InGameMenuPopupContent => RHelper.Load(ref _InGameMenuPopupContent, "Game/UI/InGameMenuPopup/InGameMenuPopupContent");

					private static InGameMenuPopupItem _InGameMenuPopupItem;

					public static InGameMenuPopupItem InGameMenuPopupItem => RHelper.Load(ref _InGameMenuPopupItem, "Game/UI/InGameMenuPopup/InGameMenuPopupItem");
				}

				public static class LabWindow
				{
					private static LabWindowOverviewTab _LabWindowOverviewTab;

					public static LabWindowOverviewTab LabWindowOverviewTab => RHelper.Load(ref _LabWindowOverviewTab, "Game/UI/LabWindow/LabWindowOverviewTab");
				}

				public static class MilestoneWindows
				{
					private static MilestoneWindowContent _MilestoneWindowContent;

					public static MilestoneWindowContent MilestoneWindowContent => RHelper.Load(ref _MilestoneWindowContent, "Game/UI/MilestoneWindows/MilestoneWindowContent");

					/// <summary>
					/// Field type MilestoneWindowCustomRuleItem, but the property and path carry
					/// "Content" in the middle, MilestoneWindowContentCustomRuleItem, so the path
					/// and the type name differ.
					/// </summary>
					private static MilestoneWindowCustomRuleItem _MilestoneWindowContentCustomRuleItem;

					public static MilestoneWindowCustomRuleItem MilestoneWindowContentCustomRuleItem => RHelper.Load(ref _MilestoneWindowContentCustomRuleItem, "Game/UI/MilestoneWindows/MilestoneWindowContentCustomRuleItem");

					private static MilestoneWindowContentItem _MilestoneWindowContentItem;

					public static MilestoneWindowContentItem MilestoneWindowContentItem => RHelper.Load(ref _MilestoneWindowContentItem, "Game/UI/MilestoneWindows/MilestoneWindowContentItem");
				}

				public static class MineWindow
				{
					private static MineWindowOverviewTab _MineWindowOverviewTab;

					public static MineWindowOverviewTab MineWindowOverviewTab => RHelper.Load(ref _MineWindowOverviewTab, "Game/UI/MineWindow/MineWindowOverviewTab");
				}

				/// <summary>
				/// Inside R.Game.UI the simple name ModernUI binds to this nested class, so a
				/// shorter ModernUI.SubToolbarItem would be looked up here and not in the namespace
				/// of the same name.
				/// </summary>
				public static class ModernUI
				{
					private static HotkeyPanelItem _HotkeyPanelItem;

					public static HotkeyPanelItem HotkeyPanelItem => RHelper.Load(ref _HotkeyPanelItem, "Game/UI/ModernUI/HotkeyPanelItem");

					private static HotkeyPanelItemKey _HotkeyPanelItemKey;

					public static HotkeyPanelItemKey HotkeyPanelItemKey => RHelper.Load(ref _HotkeyPanelItemKey, "Game/UI/ModernUI/HotkeyPanelItemKey");

					/// <summary>
					/// Starting from QuateRel reaches the namespace QuateRel.Game.UI.ModernUI and
					/// avoids the nested ModernUI class; the two hotkey types above need no prefix
					/// because they resolve by simple name.
					/// </summary>
					private static QuateRel.Game.UI.ModernUI.SubToolbarItem _SubToolbarItem;

					public static QuateRel.Game.UI.ModernUI.SubToolbarItem SubToolbarItem => RHelper.Load(ref _SubToolbarItem, "Game/UI/ModernUI/SubToolbarItem");

					private static QuateRel.Game.UI.ModernUI.ToolbarItem _ToolbarItem;

					public static QuateRel.Game.UI.ModernUI.ToolbarItem ToolbarItem => RHelper.Load(ref _ToolbarItem, "Game/UI/ModernUI/ToolbarItem");
				}

				/// <summary>
				/// Like ModernUI, this nested class shares its simple name with a namespace, which
				/// is why its members name their types from QuateRel downward.
				/// </summary>
				public static class Notifications
				{
					/// <summary>
					/// Notifications.NotificationLogItem alone would look inside this nested class,
					/// which has no such type, so the full name is needed.
					/// </summary>
					private static QuateRel.Game.UI.Notifications.NotificationLogItem _NotificationLogItem;

					public static QuateRel.Game.UI.Notifications.NotificationLogItem NotificationLogItem => RHelper.Load(ref _NotificationLogItem, "Game/UI/Notifications/NotificationLogItem");

					/// <summary>
					/// The spelling "Seperator" appears in both the property and the path; the
					/// string is passed as written, so changing its spelling alone changes which
					/// path is requested.
					/// </summary>
					private static HorizontalLayoutGroup _NotificationLogSeperator;

					public static HorizontalLayoutGroup NotificationLogSeperator => RHelper.Load(ref _NotificationLogSeperator, "Game/UI/Notifications/NotificationLogSeperator");

					private static QuateRel.Game.UI.Notifications.NotificationView _NotificationView;

					public static QuateRel.Game.UI.Notifications.NotificationView NotificationView => RHelper.Load(ref _NotificationView, "Game/UI/Notifications/NotificationView");
				}

				public static class PackFilterPicker
				{
					/// <summary>
					/// The picker content and item keep their own types, so callers get those types
					/// straight from the property with no component lookup.
					/// </summary>
					private static PackFilterPickerContent _PackFilterPickerContent;

					public static PackFilterPickerContent PackFilterPickerContent => RHelper.Load(ref _PackFilterPickerContent, "Game/UI/PackFilterPicker/PackFilterPickerContent");

					private static PackFilterPickerItem _PackFilterPickerItem;

					public static PackFilterPickerItem PackFilterPickerItem => RHelper.Load(ref _PackFilterPickerItem, "Game/UI/PackFilterPicker/PackFilterPickerItem");
				}

				public static class Playback
				{
					/// <summary>
					/// Typed as LineRenderer, a Unity rendering component rather than a UI layout
					/// or script type, though it sits under the UI path with the playback window
					/// assets.
					/// </summary>
					private static LineRenderer _CameraPlaybackPathRenderer;

					public static LineRenderer CameraPlaybackPathRenderer => RHelper.Load(ref _CameraPlaybackPathRenderer, "Game/UI/Playback/CameraPlaybackPathRenderer");

					private static CameraPlaybackWindowContent _CameraPlaybackWindowContent;

					public static CameraPlaybackWindowContent CameraPlaybackWindowContent => RHelper.Load(ref _CameraPlaybackWindowContent, "Game/UI/Playback/CameraPlaybackWindowContent");

					private static CameraPlaybackWindowKeyframeItem _CameraPlaybackWindowKeyframeItem;

					public static CameraPlaybackWindowKeyframeItem CameraPlaybackWindowKeyframeItem => RHelper.Load(ref _CameraPlaybackWindowKeyframeItem, "Game/UI/Playback/CameraPlaybackWindowKeyframeItem");
				}

				public static class RecipePickerWindow
				{
					/// <summary>
					/// Typed as LayoutElement; the item below keeps its own RecipePickerWindowItem
					/// type.
					/// </summary>
					private static LayoutElement _RecipePickerWindowContent;

					public static LayoutElement RecipePickerWindowContent => RHelper.Load(ref _RecipePickerWindowContent, "Game/UI/RecipePickerWindow/RecipePickerWindowContent");

					private static RecipePickerWindowItem _RecipePickerWindowItem;

					public static RecipePickerWindowItem RecipePickerWindowItem => RHelper.Load(ref _RecipePickerWindowItem, "Game/UI/RecipePickerWindow/RecipePickerWindowItem");
				}

				public static class RecipePopup
				{
					/// <summary>
					/// The device list and its item each have their own field and path, so reading
					/// one does not request the other.
					/// </summary>
					private static RecipePopupDeviceList _RecipePopupDeviceList;

					public static RecipePopupDeviceList RecipePopupDeviceList => RHelper.Load(ref _RecipePopupDeviceList, "Game/UI/RecipePopup/RecipePopupDeviceList");

					private static RecipePopupDeviceListItem _RecipePopupDeviceListItem;

					public static RecipePopupDeviceListItem RecipePopupDeviceListItem => RHelper.Load(ref _RecipePopupDeviceListItem, "Game/UI/RecipePopup/RecipePopupDeviceListItem");
				}

				public static class RegionDetailsWindow
				{
					/// <summary>
					/// Four assets under one folder, each with its own field, so reading any of
					/// them leaves the others untouched.
					/// </summary>
					private static RegionDetailsWindowCityItem _RegionDetailsWindowCityItem;

					public static RegionDetailsWindowCityItem RegionDetailsWindowCityItem => RHelper.Load(ref _RegionDetailsWindowCityItem, "Game/UI/RegionDetailsWindow/RegionDetailsWindowCityItem");

					private static RegionDetailsWindowContent _RegionDetailsWindowContent;

					public static RegionDetailsWindowContent RegionDetailsWindowContent => RHelper.Load(ref _RegionDetailsWindowContent, "Game/UI/RegionDetailsWindow/RegionDetailsWindowContent");

					private static RegionDetailsWindowDemandItem _RegionDetailsWindowDemandItem;

					public static RegionDetailsWindowDemandItem RegionDetailsWindowDemandItem => RHelper.Load(ref _RegionDetailsWindowDemandItem, "Game/UI/RegionDetailsWindow/RegionDetailsWindowDemandItem");

					private static RegionDetailsWindowResourceItem _RegionDetailsWindowResourceItem;

					public static RegionDetailsWindowResourceItem RegionDetailsWindowResourceItem => RHelper.Load(ref _RegionDetailsWindowResourceItem, "Game/UI/RegionDetailsWindow/RegionDetailsWindowResourceItem");
				}

				public static class ResearchPickerWindow
				{
					/// <summary>
					/// Typed as HorizontalLayoutGroup, so the research picker content is handed out
					/// as its layout component.
					/// </summary>
					private static HorizontalLayoutGroup _ResearchPickerWindowContent;

					public static HorizontalLayoutGroup ResearchPickerWindowContent => RHelper.Load(ref _ResearchPickerWindowContent, "Game/UI/ResearchPickerWindow/ResearchPickerWindowContent");

					/// <summary>
					/// These types are qualified with QuateRel.UI to point at that namespace
					/// explicitly even though it is imported.
					/// </summary>
					private static QuateRel.UI.ResearchPickerWindowListItem _ResearchPickerWindowListItem;

					/// <summary>
					/// Same pattern as every other property; the qualification changes only how the
					/// type name is resolved, not the path requested.
					/// </summary>
					public static QuateRel.UI.ResearchPickerWindowListItem ResearchPickerWindowListItem => RHelper.Load(ref _ResearchPickerWindowListItem, "Game/UI/ResearchPickerWindow/ResearchPickerWindowListItem");

					/// <summary>
					/// Typed as RectMask2D, so the result item reaches callers as its masking
					/// component rather than as a result-item type.
					/// </summary>
					private static RectMask2D _ResearchPickerWindowResultItem;

					public static RectMask2D ResearchPickerWindowResultItem => RHelper.Load(ref _ResearchPickerWindowResultItem, "Game/UI/ResearchPickerWindow/ResearchPickerWindowResultItem");

					/// <summary>
					/// Qualified the same way as the list item above, for the reasons given there.
					/// </summary>
					private static QuateRel.UI.ResearchPickerWindowTreeItem _ResearchPickerWindowTreeItem;

					public static QuateRel.UI.ResearchPickerWindowTreeItem ResearchPickerWindowTreeItem => RHelper.Load(ref _ResearchPickerWindowTreeItem, "Game/UI/ResearchPickerWindow/ResearchPickerWindowTreeItem");
				}

				/// <summary>
				/// Holds a single asset; the nested class and its folder share the name
				/// RideYourVehicleUI, and the property adds Content to it.
				/// </summary>
				public static class RideYourVehicleUI
				{
					private static RideYourVehicleUIContent _RideYourVehicleUIContent;

					/// <summary>
					/// Follows the same pattern: field by reference and a path of Game/UI, the
					/// folder and the property name.
					/// </summary>
					public static RideYourVehicleUIContent RideYourVehicleUIContent => RHelper.Load(ref _RideYourVehicleUIContent, "Game/UI/RideYourVehicleUI/RideYourVehicleUIContent");
				}
			}
		}
	}
}
