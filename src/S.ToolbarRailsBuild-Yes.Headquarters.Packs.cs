/*
 * Supplies the interface's translatable labels, tooltips, error texts and hotkey names as static
 * read-only properties of S. Each property forwards one fixed key to
 * LazyManager<LocaleManager>.Current.Locale.GetString and hands back the DisplayString it yields.
 * Nothing is stored in between, and no property reads another, so reads can happen in any order
 * once the locale manager is reachable. Every key is the literal text base/ followed by a
 * snake-case form of the property name, for example ToolbarRailsBuild reads
 * base/toolbar_rails_build.
 */
using System;
using QuateRel.Localization;

namespace QuateRel
{
	public static partial class S
	{
		/// <summary>
		/// Each property is re-evaluated on every read, so it always returns the text for the
		/// language that is active at that moment. If a value is stored in a static field or cached
		/// at startup, it keeps the old language after the player switches.
		/// </summary>
		public static DisplayString ToolbarRailsBuild => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_rails_build");

		/// <summary>
		/// The key string is matched literally against the locale data. Renaming the C# property is
		/// harmless, but editing the key text breaks the lookup unless the locale entries are
		/// renamed with it.
		/// </summary>
		public static DisplayString ToolbarRailsDepots => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_rails_depots");

		/// <summary>
		/// Rail sub-items follow the pattern toolbar_rails_&lt;item&gt;, so Electrification becomes
		/// base/toolbar_rails_electrification. The rails segment is what separates these keys from
		/// the road group further down.
		/// </summary>
		public static DisplayString ToolbarRailsElectrification => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_rails_electrification");

		/// <summary>
		/// Reads base/toolbar_rails_signals. No road counterpart is declared here, so a road
		/// signals label would need both a new property and a new locale entry.
		/// </summary>
		public static DisplayString ToolbarRailsSignals => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_rails_signals");

		/// <summary>
		/// ToolbarRailsStations and ToolbarRoadsStations differ only in the rails or roads segment.
		/// Both keys exist, so mistyping that segment still finds an entry and quietly shows the
		/// other mode's label.
		/// </summary>
		public static DisplayString ToolbarRailsStations => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_rails_stations");

		/// <summary>
		/// Section names such as toolbar_roads and their sub-items such as toolbar_roads_build are
		/// separate keys. A section label never contributes to an item label.
		/// </summary>
		public static DisplayString ToolbarRoads => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_roads");

		/// <summary>
		/// This is the road twin of ToolbarRailsBuild. It shares the build wording but has its own
		/// key, so a translation can word the two differently.
		/// </summary>
		public static DisplayString ToolbarRoadsBuild => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_roads_build");

		public static DisplayString ToolbarRoadsDepots => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_roads_depots");

		public static DisplayString ToolbarRoadsStations => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_roads_stations");

		/// <summary>
		/// Section label for the terraforming group. Its sub-items below each take the form
		/// toolbar_terraforming_&lt;item&gt;, which gives seven item keys from decorations to
		/// water.
		/// </summary>
		public static DisplayString ToolbarTerraforming => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming");

		/// <summary>
		/// For a multi-word item the words are joined with underscores.
		/// ToolbarTerraformingDecorations becomes base/toolbar_terraforming_decorations.
		/// </summary>
		public static DisplayString ToolbarTerraformingDecorations => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming_decorations");

		public static DisplayString ToolbarTerraformingLevel => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming_level");

		public static DisplayString ToolbarTerraformingLower => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming_lower");

		public static DisplayString ToolbarTerraformingRaise => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming_raise");

		/// <summary>
		/// Tnt is written as a normal capitalised word in the property name and comes out lower
		/// case in the key, as base/toolbar_terraforming_tnt.
		/// </summary>
		public static DisplayString ToolbarTerraformingTnt => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming_tnt");

		public static DisplayString ToolbarTerraformingTrees => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming_trees");

		public static DisplayString ToolbarTerraformingWater => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_terraforming_water");

		/// <summary>
		/// A single generic word key. Any screen that reads Total gets the same text, so giving one
		/// screen different wording needs a separate key.
		/// </summary>
		public static DisplayString Total => LazyManager<LocaleManager>.Current.Locale.GetString("base/total");

		/// <summary>
		/// Town and Village are separate keys, so each settlement size can have its own
		/// translation.
		/// </summary>
		public static DisplayString Town => LazyManager<LocaleManager>.Current.Locale.GetString("base/town");

		/// <summary>
		/// Only the message text comes from here. Nothing in this property checks a bridge height;
		/// it returns the same text on every read.
		/// </summary>
		public static DisplayString TrackBuilderToolBridgeTooHigh => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_tool_bridge_too_high");

		/// <summary>
		/// Error text for an overlong conveyor, held under the track_builder_tool prefix like the
		/// bridge message above it.
		/// </summary>
		public static DisplayString TrackBuilderToolConveyorTooLong => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_tool_conveyor_too_long");

		/// <summary>
		/// The tool's cursor-height text is a separate key from TrackBuilderWindowCursorHeight
		/// further down. The tool reads base/track_builder_tool_cursor_height and the window reads
		/// base/track_builder_window_cursor_height.
		/// </summary>
		public static DisplayString TrackBuilderToolCursorHeight => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_tool_cursor_height");

		/// <summary>
		/// The three mode labels, bridge, default and tunnel, share the track_builder_tool_mode_
		/// prefix. Each mode has exactly one key and no mode label is built from another.
		/// </summary>
		public static DisplayString TrackBuilderToolModeBridge => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_tool_mode_bridge");

		public static DisplayString TrackBuilderToolModeDefault => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_tool_mode_default");

		public static DisplayString TrackBuilderToolModeTunnel => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_tool_mode_tunnel");

		/// <summary>
		/// Reads base/track_builder_tool_none, a separate entry from the three mode keys.
		/// </summary>
		public static DisplayString TrackBuilderToolNone => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_tool_none");

		public static DisplayString TrainDriver => LazyManager<LocaleManager>.Current.Locale.GetString("base/train_driver");

		public static DisplayString TrainHorn => LazyManager<LocaleManager>.Current.Locale.GetString("base/train_horn");

		/// <summary>
		/// The key is the literal text base/train_no. It is a different entry from Yes at the end
		/// of the alphabetical run.
		/// </summary>
		public static DisplayString TrainNo => LazyManager<LocaleManager>.Current.Locale.GetString("base/train_no");

		/// <summary>
		/// TurnAround and TurningAround point at two keys that differ only by the ing form,
		/// turn_around and turning_around. Switching one for the other still finds an entry and
		/// shows the wrong wording.
		/// </summary>
		public static DisplayString TurnAround => LazyManager<LocaleManager>.Current.Locale.GetString("base/turn_around");

		public static DisplayString TurningAround => LazyManager<LocaleManager>.Current.Locale.GetString("base/turning_around");

		/// <summary>
		/// Inside S the simple name Type binds to this property, not to System.Type. C# member
		/// lookup finds the class member before names brought in by using directives, so code in S
		/// that needs the framework type must write System.Type.
		/// </summary>
		public static DisplayString Type => LazyManager<LocaleManager>.Current.Locale.GetString("base/type");

		/// <summary>
		/// A lone leading capital becomes its own key segment. UTurnsAtIntersections reads
		/// base/u_turns_at_intersections.
		/// </summary>
		public static DisplayString UTurnsAtIntersections => LazyManager<LocaleManager>.Current.Locale.GetString("base/u_turns_at_intersections");

		/// <summary>
		/// The acronym UI stays one segment, so the key is base/ui_blur and not base/u_i_blur. A
		/// mechanical case conversion would not produce it, so take key text from the locale data
		/// rather than deriving it.
		/// </summary>
		public static DisplayString UIBlur => LazyManager<LocaleManager>.Current.Locale.GetString("base/ui_blur");

		/// <summary>
		/// Same acronym handling as UIBlur, giving base/ui_scale.
		/// </summary>
		public static DisplayString UIScale => LazyManager<LocaleManager>.Current.Locale.GetString("base/ui_scale");

		/// <summary>
		/// There are separate keys for the singular and plural forms. The caller chooses between
		/// UnitSelected and UnitsSelected from the count; nothing here looks at the number.
		/// </summary>
		public static DisplayString UnitSelected => LazyManager<LocaleManager>.Current.Locale.GetString("base/unit_selected");

		/// <summary>
		/// Plural partner of UnitSelected. Its key units_selected differs from the singular key by
		/// one letter, so the two are easy to swap by mistake.
		/// </summary>
		public static DisplayString UnitsSelected => LazyManager<LocaleManager>.Current.Locale.GetString("base/units_selected");

		public static DisplayString Unlimited => LazyManager<LocaleManager>.Current.Locale.GetString("base/unlimited");

		/// <summary>
		/// Unload and UnloadDescription form a label and description pair with separate keys.
		/// WorldSeed and WorldSeedDescription further down follow the same pattern.
		/// </summary>
		public static DisplayString Unload => LazyManager<LocaleManager>.Current.Locale.GetString("base/unload");

		public static DisplayString UnloadDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/unload_description");

		/// <summary>
		/// Unloading is a different key from Unload, not a form of it derived from the same entry.
		/// </summary>
		public static DisplayString Unloading => LazyManager<LocaleManager>.Current.Locale.GetString("base/unloading");

		public static DisplayString UnlockFor => LazyManager<LocaleManager>.Current.Locale.GetString("base/unlock_for");

		public static DisplayString Unpowered => LazyManager<LocaleManager>.Current.Locale.GetString("base/unpowered");

		public static DisplayString Vehicle => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle");

		/// <summary>
		/// Holds only the message text. The length comparison against the platform is made wherever
		/// this text is shown.
		/// </summary>
		public static DisplayString VehicleLongerThanPlatform => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_longer_than_platform");

		/// <summary>
		/// The dead placeholder text and its hint are two keys. The hint key is the placeholder key
		/// with _hint appended.
		/// </summary>
		public static DisplayString VehicleStationOverviewDeadPlaceholder => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_station_overview_dead_placeholder");

		public static DisplayString VehicleStationOverviewDeadPlaceholderHint => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_station_overview_dead_placeholder_hint");

		public static DisplayString VehicleStationOverviewSplitByDestination => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_station_overview_split_by_destination");

		/// <summary>
		/// The two station statistics labels share the prefix vehicle_station_stats_ and each has
		/// its own entry.
		/// </summary>
		public static DisplayString VehicleStationStatsItemsProcessed => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_station_stats_items_processed");

		public static DisplayString VehicleStationStatsVehiclesServiced => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_station_stats_vehicles_serviced");

		/// <summary>
		/// Reads base/vehicle_unit_picker_multiple_mode_tooltip. The _2 variant below is a separate
		/// entry.
		/// </summary>
		public static DisplayString VehicleUnitPickerMultipleModeTooltip => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_unit_picker_multiple_mode_tooltip");

		/// <summary>
		/// The _2 suffix makes this a separate entry from the tooltip above, not a plural form of
		/// it. Both keys must exist in the locale data.
		/// </summary>
		public static DisplayString VehicleUnitPickerMultipleModeTooltip2 => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_unit_picker_multiple_mode_tooltip_2");

		/// <summary>
		/// The three unit-picker texts, placeholder, reset filters and the tooltips above, all
		/// share the vehicle_unit_picker_ prefix.
		/// </summary>
		public static DisplayString VehicleUnitPickerPlaceholder => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_unit_picker_placeholder");

		public static DisplayString VehicleUnitPickerResetFilters => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_unit_picker_reset_filters");

		/// <summary>
		/// Reads base/vehicle_window_details_unit_storage_count. The number of storage units is not
		/// part of this lookup.
		/// </summary>
		public static DisplayString VehicleWindowDetailsUnitStorageCount => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_details_unit_storage_count");

		public static DisplayString Video => LazyManager<LocaleManager>.Current.Locale.GetString("base/video");

		/// <summary>
		/// Reads base/view_distance, one of the short settings keys alongside Video, Vsync and the
		/// ui_ entries.
		/// </summary>
		public static DisplayString ViewDistance => LazyManager<LocaleManager>.Current.Locale.GetString("base/view_distance");

		public static DisplayString Village => LazyManager<LocaleManager>.Current.Locale.GetString("base/village");

		/// <summary>
		/// The property name follows the key spelling exactly. Keep the two in step, because the
		/// lookup depends only on the quoted key.
		/// </summary>
		public static DisplayString VisibiltiySettingsProfits => LazyManager<LocaleManager>.Current.Locale.GetString("base/visibiltiy_settings_profits");

		/// <summary>
		/// Vsync is treated as one word, giving base/vsync. Compare UIBlur, where the acronym also
		/// stays whole.
		/// </summary>
		public static DisplayString Vsync => LazyManager<LocaleManager>.Current.Locale.GetString("base/vsync");

		/// <summary>
		/// The full-load and full-unload status texts differ only by the load or unload word in
		/// their keys.
		/// </summary>
		public static DisplayString WaitingForFullLoad => LazyManager<LocaleManager>.Current.Locale.GetString("base/waiting_for_full_load");

		public static DisplayString WaitingForFullUnload => LazyManager<LocaleManager>.Current.Locale.GetString("base/waiting_for_full_unload");

		/// <summary>
		/// Status text for a vehicle held at a signal. It comes from its own key and is not built
		/// from the two waiting_for_full_ keys.
		/// </summary>
		public static DisplayString WaitingForOpenSignal => LazyManager<LocaleManager>.Current.Locale.GetString("base/waiting_for_open_signal");

		public static DisplayString Warnings => LazyManager<LocaleManager>.Current.Locale.GetString("base/warnings");

		public static DisplayString Weight => LazyManager<LocaleManager>.Current.Locale.GetString("base/weight");

		/// <summary>
		/// Reads base/welcome_to_region. No region name is passed to GetString here; the property
		/// takes only the key.
		/// </summary>
		public static DisplayString WelcomeToRegion => LazyManager<LocaleManager>.Current.Locale.GetString("base/welcome_to_region");

		public static DisplayString WindowLocateButtonTooltip => LazyManager<LocaleManager>.Current.Locale.GetString("base/window_locate_button_tooltip");

		/// <summary>
		/// WorldSeed is the label and WorldSeedDescription the longer text. They are separate keys,
		/// so the description can change without touching the label.
		/// </summary>
		public static DisplayString WorldSeed => LazyManager<LocaleManager>.Current.Locale.GetString("base/world_seed");

		public static DisplayString WorldSeedDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/world_seed_description");

		public static DisplayString Wrecked => LazyManager<LocaleManager>.Current.Locale.GetString("base/wrecked");

		/// <summary>
		/// Last key of the alphabetical run. Yes and TrainNo are unrelated entries.
		/// </summary>
		public static DisplayString Yes => LazyManager<LocaleManager>.Current.Locale.GetString("base/yes");

		/// <summary>
		/// Declaration order carries no meaning. These entries come after the alphabetical run
		/// above, and moving them changes nothing.
		/// </summary>
		public static DisplayString ToolbarOther => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_other");

		/// <summary>
		/// Object information is a sub-item of the other toolbar section. It follows the same
		/// toolbar_&lt;section&gt;_&lt;item&gt; pattern as the rails, roads and terraforming
		/// groups.
		/// </summary>
		public static DisplayString ToolbarOtherObjectInformation => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_other_object_information");

		/// <summary>
		/// Notifications come as title and message pairs. Each pair shares a stem and ends in
		/// _title or _message, as in notification_vehicle_unprofitable_title and
		/// notification_vehicle_unprofitable_message.
		/// </summary>
		public static DisplayString NotificationVehicleUnprofitableTitle => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_vehicle_unprofitable_title");

		public static DisplayString NotificationVehicleUnprofitableMessage => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_vehicle_unprofitable_message");

		/// <summary>
		/// Second notification pair, with the stem notification_headquarters_can_upgrade.
		/// </summary>
		public static DisplayString NotificationHeadquartersCanUpgradeTitle => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_headquarters_can_upgrade_title");

		public static DisplayString NotificationHeadquartersCanUpgradeMessage => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_headquarters_can_upgrade_message");

		/// <summary>
		/// Headquarters texts are separate entries under the headquarters_ prefix, and none of them
		/// is built from this base word.
		/// </summary>
		public static DisplayString Headquarters => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters");

		public static DisplayString HeadquartersLevel => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_level");

		public static DisplayString HeadquartersLocalPrices => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_local_prices");

		/// <summary>
		/// HeadquartersUpgrade and HeadquartersBuild are separate action labels. They come from
		/// headquarters_upgrade and headquarters_build.
		/// </summary>
		public static DisplayString HeadquartersUpgrade => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_upgrade");

		public static DisplayString HeadquartersBuild => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_build");

		/// <summary>
		/// Holds only the label for the value required to upgrade. The amount itself is not passed
		/// to GetString here.
		/// </summary>
		public static DisplayString HeadquartersUpgradeValueRequired => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_upgrade_value_required");

		/// <summary>
		/// Value, money and loan are three independent keys, one per figure.
		/// </summary>
		public static DisplayString HeadquartersValue => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_value");

		public static DisplayString HeadquartersMoney => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_money");

		public static DisplayString HeadquartersLoan => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_loan");

		/// <summary>
		/// The three numbered placeholders are independent keys, one per slot. Adding a fourth slot
		/// needs both a new property and a new locale entry.
		/// </summary>
		public static DisplayString HeadquartersPlaceholder1 => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_placeholder_1");

		/// <summary>
		/// The number in the name becomes a trailing segment of the key, so
		/// HeadquartersPlaceholder2 reads base/headquarters_placeholder_2.
		/// </summary>
		public static DisplayString HeadquartersPlaceholder2 => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_placeholder_2");

		public static DisplayString HeadquartersPlaceholder3 => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_placeholder_3");

		/// <summary>
		/// Buildings, regions, trains and trucks are separate headquarters keys, one per category.
		/// </summary>
		public static DisplayString HeadquartersBuildings => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_buildings");

		public static DisplayString HeadquartersRegions => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_regions");

		/// <summary>
		/// The key belongs to the goal window, goal_window_researched, even though it is declared
		/// among the headquarters entries.
		/// </summary>
		public static DisplayString GoalWindowResearched => LazyManager<LocaleManager>.Current.Locale.GetString("base/goal_window_researched");

		/// <summary>
		/// Tooltip text for the headquarters builder tool, under the key
		/// headquarters_builder_tool_tooltip.
		/// </summary>
		public static DisplayString HeadquartersBuilderToolTooltip => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_builder_tool_tooltip");

		public static DisplayString HeadquartersTrains => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_trains");

		public static DisplayString HeadquartersTrucks => LazyManager<LocaleManager>.Current.Locale.GetString("base/headquarters_trucks");

		/// <summary>
		/// All keys share the base/ prefix. A string added under another prefix would be a
		/// different entry and would not be found under base/.
		/// </summary>
		public static DisplayString RecipePickerWindowTitle => LazyManager<LocaleManager>.Current.Locale.GetString("base/recipe_picker_window_title");

		/// <summary>
		/// Reads base/speed_is_limited_no_cab. The key contains no speed value.
		/// </summary>
		public static DisplayString SpeedIsLimitedNoCab => LazyManager<LocaleManager>.Current.Locale.GetString("base/speed_is_limited_no_cab");

		/// <summary>
		/// The track builder window has its own bridge, tunnel, build, type and cursor-height keys.
		/// They are separate from the track_builder_tool_ keys above, so a tool label and a window
		/// label can be translated differently.
		/// </summary>
		public static DisplayString TrackBuilderWindowBridge => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_window_bridge");

		public static DisplayString TrackBuilderWindowTunnel => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_window_tunnel");

		public static DisplayString TrackBuilderWindowBuild => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_window_build");

		public static DisplayString TrackBuilderWindowType => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_window_type");

		public static DisplayString TrackBuilderWindowCursorHeight => LazyManager<LocaleManager>.Current.Locale.GetString("base/track_builder_window_cursor_height");

		/// <summary>
		/// The electrification option uses the rail_builder_window prefix, not
		/// track_builder_window, so it has no counterpart under the generic track prefix.
		/// </summary>
		public static DisplayString RailBuilderWindowElectrification => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_builder_window_electrification");

		/// <summary>
		/// Length and width of a rail station are two keys that differ only in the final word.
		/// </summary>
		public static DisplayString RailStationBuilderWindowLength => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_station_builder_window_length");

		public static DisplayString RailStationBuilderWindowWidth => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_station_builder_window_width");

		/// <summary>
		/// Pack detail fields each have one key under pack_details_window_content_. Author, updated
		/// date, size and game version are all separate entries.
		/// </summary>
		public static DisplayString PackDetailsWindowContentAuthor => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_details_window_content_author");

		public static DisplayString PackDetailsWindowContentUpdatedDate => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_details_window_content_updated_date");

		/// <summary>
		/// Only the size label comes from here. The unit suffixes are the SizeShort properties
		/// further down.
		/// </summary>
		public static DisplayString PackDetailsWindowContentSize => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_details_window_content_size");

		public static DisplayString PackDetailsWindowContentGameVersion => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_details_window_content_game_version");

		/// <summary>
		/// The "publish" and "publish update" action labels are distinct keys. The caller picks one
		/// depending on whether the pack was already published.
		/// </summary>
		public static DisplayString PublishPackChecklistWindowContentPublishUpdateAction => LazyManager<LocaleManager>.Current.Locale.GetString("base/publish_pack_checklist_window_content_publish_update_action");

		/// <summary>
		/// Reads base/publish_pack_checklist_window_content_publish_action. It is a separate key
		/// from PublishPackChecklistWindowPublishAction below, which lacks the content segment.
		/// </summary>
		public static DisplayString PublishPackChecklistWindowContentPublishAction => LazyManager<LocaleManager>.Current.Locale.GetString("base/publish_pack_checklist_window_content_publish_action");

		/// <summary>
		/// Each publishing check has a name key and one or more error keys. The preview check has
		/// three separate error texts: missing, constraints and size.
		/// </summary>
		public static DisplayString DescriptionCheckName => LazyManager<LocaleManager>.Current.Locale.GetString("base/description_check_name");

		/// <summary>
		/// Name and error keys for a check share a stem: description_check_ followed by name or
		/// error.
		/// </summary>
		public static DisplayString DescriptionCheckError => LazyManager<LocaleManager>.Current.Locale.GetString("base/description_check_error");

		public static DisplayString PreviewCheckName => LazyManager<LocaleManager>.Current.Locale.GetString("base/preview_check_name");

		/// <summary>
		/// The three preview error keys differ only in the last word: missing, constraints or size.
		/// </summary>
		public static DisplayString PreviewCheckErrorMissing => LazyManager<LocaleManager>.Current.Locale.GetString("base/preview_check_error_missing");

		public static DisplayString PreviewCheckErrorConstraints => LazyManager<LocaleManager>.Current.Locale.GetString("base/preview_check_error_constraints");

		public static DisplayString PreviewCheckErrorSize => LazyManager<LocaleManager>.Current.Locale.GetString("base/preview_check_error_size");

		public static DisplayString TitleCheckName => LazyManager<LocaleManager>.Current.Locale.GetString("base/title_check_name");

		/// <summary>
		/// The title check follows the same one-name, one-error pattern as the description check.
		/// </summary>
		public static DisplayString TitleCheckError => LazyManager<LocaleManager>.Current.Locale.GetString("base/title_check_error");

		/// <summary>
		/// Reads base/free_camera_view_walk_mode. It is not one of the hotkey keys further down.
		/// </summary>
		public static DisplayString FreeCameraViewWalkMode => LazyManager<LocaleManager>.Current.Locale.GetString("base/free_camera_view_walk_mode");

		/// <summary>
		/// These are unit suffixes only, from byte up to gigabyte. Choosing the unit and scaling
		/// the number is left to the caller.
		/// </summary>
		public static DisplayString SizeShortByte => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_short_byte");

		/// <summary>
		/// The suffix keys run size_short_byte, size_short_kilobyte, size_short_megabyte and
		/// size_short_gigabyte, one key per unit.
		/// </summary>
		public static DisplayString SizeShortKilobyte => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_short_kilobyte");

		public static DisplayString SizeShortMegabyte => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_short_megabyte");

		public static DisplayString SizeShortGigabyte => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_short_gigabyte");

		/// <summary>
		/// Label for the option that mutes unprofitable notifications, under its own
		/// vehicle_window_ key.
		/// </summary>
		public static DisplayString VehicleWindowMuteUnprofitableNotifications => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_mute_unprofitable_notifications");

		/// <summary>
		/// This hotkey label sits outside the settings_ group keys, under
		/// base/free_camera_cursor_lock_hotkey.
		/// </summary>
		public static DisplayString FreeCameraCursorLockHotkey => LazyManager<LocaleManager>.Current.Locale.GetString("base/free_camera_cursor_lock_hotkey");

		public static DisplayString PackDetailsWindowDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_details_window_description");

		/// <summary>
		/// PackBrowserItemDetails, under pack_browser_item_details, is a separate entry from the
		/// pack details window title and content keys.
		/// </summary>
		public static DisplayString PackBrowserItemDetails => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_item_details");

		public static DisplayString PublishPackChecklistWindowTitle => LazyManager<LocaleManager>.Current.Locale.GetString("base/publish_pack_checklist_window_title");

		/// <summary>
		/// This window-level publish action and PublishPackChecklistWindowContentPublishAction are
		/// two keys that differ only by the content segment. Using the wrong property still finds
		/// text, but from the other entry.
		/// </summary>
		public static DisplayString PublishPackChecklistWindowPublishAction => LazyManager<LocaleManager>.Current.Locale.GetString("base/publish_pack_checklist_window_publish_action");

		/// <summary>
		/// Pack browser states share the prefix pack_browser_item_state_. Downloading, installed,
		/// not published and published each have their own key.
		/// </summary>
		public static DisplayString PackBrowserItemStateDownloading => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_item_state_downloading");

		public static DisplayString PackBrowserItemStateInstalled => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_item_state_installed");

		public static DisplayString PackBrowserItemStateNotPublished => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_item_state_not_published");

		public static DisplayString PackBrowserItemStatePublished => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_item_state_published");

		public static DisplayString GameVersionSetting => LazyManager<LocaleManager>.Current.Locale.GetString("base/game_version_setting");

		/// <summary>
		/// GameVersionSettingCopy adds _copy to the game_version_setting key, which makes it a
		/// second, independent entry.
		/// </summary>
		public static DisplayString GameVersionSettingCopy => LazyManager<LocaleManager>.Current.Locale.GetString("base/game_version_setting_copy");

		/// <summary>
		/// Each hotkey group heading has its own key. A new hotkey group needs a matching entry
		/// here and in the locale data.
		/// </summary>
		public static DisplayString SettingsGeneralHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_general_hotkeys");

		/// <summary>
		/// Group heading keys follow settings_&lt;group&gt;_hotkeys. SettingsToolbarHotkeys reads
		/// base/settings_toolbar_hotkeys.
		/// </summary>
		public static DisplayString SettingsToolbarHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_toolbar_hotkeys");

		public static DisplayString SettingsGameSpeedHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_game_speed_hotkeys");

		public static DisplayString SettingsCameraHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_camera_hotkeys");

		/// <summary>
		/// The vehicle-camera and free-camera groups are separate keys from the general camera
		/// group, so each heading translates on its own.
		/// </summary>
		public static DisplayString SettingsVehicleCameraHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_vehicle_camera_hotkeys");

		public static DisplayString SettingsFreeCameraHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_free_camera_hotkeys");

		public static DisplayString SettingsCameraPlaybackHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_camera_playback_hotkeys");

		public static DisplayString SettingsBuilderToolHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_builder_tool_hotkeys");

		/// <summary>
		/// The builder, track builder, station builder, object remover and TNT groups each have
		/// their own heading key, one per tool.
		/// </summary>
		public static DisplayString SettingsTrackBuilderToolHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_track_builder_tool_hotkeys");

		public static DisplayString SettingsStationBuilderToolHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_station_builder_tool_hotkeys");

		public static DisplayString SettingsObjectRemoverToolHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_object_remover_tool_hotkeys");

		public static DisplayString SettingsTntToolHotkeys => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_tnt_tool_hotkeys");

		/// <summary>
		/// Key mappings and reset key mappings are independent entries, not one text with a suffix
		/// added.
		/// </summary>
		public static DisplayString SettingsKeyMappings => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_key_mappings");

		public static DisplayString SettingsResetKeyMappings => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_reset_key_mappings");

		public static DisplayString SettingsClearHotkeyTooltip => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings_clear_hotkey_tooltip");

		/// <summary>
		/// Single hotkey names end in _hotkey, such as toggle_orthographic_camera_hotkey, while
		/// group headings end in _hotkeys.
		/// </summary>
		public static DisplayString ToggleOrthographicCameraHotkey => LazyManager<LocaleManager>.Current.Locale.GetString("base/toggle_orthographic_camera_hotkey");

		public static DisplayString ToggleFreeCameraHotkey => LazyManager<LocaleManager>.Current.Locale.GetString("base/toggle_free_camera_hotkey");

		public static DisplayString NextTrackHotkey => LazyManager<LocaleManager>.Current.Locale.GetString("base/next_track_hotkey");

		public static DisplayString ToggleAltModeHotkey => LazyManager<LocaleManager>.Current.Locale.GetString("base/toggle_alt_mode_hotkey");

		/// <summary>
		/// Last hotkey name, read from base/close_all_windows_hotkey.
		/// </summary>
		public static DisplayString CloseAllWindowsHotkey => LazyManager<LocaleManager>.Current.Locale.GetString("base/close_all_windows_hotkey");
	}
}
