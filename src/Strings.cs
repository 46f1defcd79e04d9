/*
 * Exposes localized interface text as static read-only properties of S, each of which fetches one
 * string by a fixed key from the locale held by LazyManager<LocaleManager>.Current. Every property
 * follows the same path: it reads Current, takes its Locale, passes one key to GetString and
 * returns the resulting DisplayString. The class keeps no state of its own. The lookup therefore
 * runs again on every read and uses whatever locale the manager holds at that moment. Every key
 * starts with "base/", followed by the property name in lower snake case, with any number split
 * off as its own segment.
 */
using QuateRel.Localization;

namespace QuateRel {

	public static partial class S {
		/// <summary>
		/// Expression-bodied getter with no setter, so callers can only read it. The key literal is
		/// the only link to the locale entry. Renaming the C# property therefore touches only its
		/// callers. Editing the key string changes which entry GetString is asked for.
		/// </summary>
		public static DisplayString TutorialsGettingStartedFinalStepTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_final_step_title");
		}

		/// <summary>
		/// The key is the property name snake-cased under "base/":
		/// TutorialsGettingStartedSetupTruckStep becomes
		/// tutorials_getting_started_setup_truck_step. The numbered variants that follow add the
		/// number as its own segment, so Step1 maps to ..._step_1, not ..._step1. A new numbered
		/// string should copy that form so its key matches the pattern readers expect from the
		/// name.
		/// </summary>
		public static DisplayString TutorialsGettingStartedSetupTruckStep {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step");
		}

		public static DisplayString TutorialsGettingStartedSetupTruckStep1 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_1");
		}

		public static DisplayString TutorialsGettingStartedSetupTruckStep2 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_2");
		}

		/// <summary>
		/// Position inside S has no effect on lookup, because each property resolves only its own
		/// key. This entry therefore does not depend on the tutorial entries around it. Its key,
		/// vehicle_window_schedule_add_stop, is also the start of the transfer, waypoint and go-to
		/// keys further down, but GetString receives each of those as a separate full key.
		/// </summary>
		public static DisplayString VehicleWindowScheduleAddStop {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_stop");
		}

		public static DisplayString TutorialsGettingStartedSetupTruckStep3 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_3");
		}

		public static DisplayString TutorialsGettingStartedSetupTruckStep4 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_4");
		}

		public static DisplayString TutorialsGettingStartedSetupTruckStep5 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_5");
		}

		public static DisplayString TutorialsGettingStartedSetupTruckStep6 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_6");
		}

		/// <summary>
		/// The number in the name and the number in the key agree (9 and _9). Nothing computes keys
		/// from a counter, so each numbered step is declared by hand, and its name and key have to
		/// be kept in step when either is edited.
		/// </summary>
		public static DisplayString TutorialsGettingStartedSetupTruckStep9 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_9");
		}

		public static DisplayString TutorialsGettingStartedWelcomeStep {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_welcome_step");
		}

		public static DisplayString TutorialsGettingStartedWelcomeStep1 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_welcome_step_1");
		}

		/// <summary>
		/// The shortest key form: a single word gives base/tutorials. Its text is the first segment
		/// of every tutorials_getting_started_ key in this class, yet each of those is looked up as
		/// its own complete key.
		/// </summary>
		public static DisplayString Tutorials {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials");
		}

		public static DisplayString TutorialsGettingStartedWelcomeStepTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_welcome_step_title");
		}

		/// <summary>
		/// GettingStarted appears twice in this name, and the key repeats it too, as
		/// getting_started_getting_started_. The name is a straight transcription of the key, so
		/// changing one without the other breaks the pattern readers use to find a key from its
		/// property.
		/// </summary>
		public static DisplayString TutorialsGettingStartedGettingStartedTutorialDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_getting_started_tutorial_description");
		}

		public static DisplayString TutorialsGettingStartedGettingStartedTutorialTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_getting_started_tutorial_title");
		}

		public static DisplayString TutorialsGettingStartedSetupTruckStepTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorials_getting_started_setup_truck_step_title");
		}

		/// <summary>
		/// The notification_ keys below are single properties. Some of them share a stem with a
		/// title and message ending, as BankruptcyAvoided does, while the critical and warning
		/// cases each have one entry. Each is read independently, so a title can be fetched without
		/// its message.
		/// </summary>
		public static DisplayString NotificationCompanyBankruptcyAvoidedTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_company_bankruptcy_avoided_title");
		}

		public static DisplayString NotificationCompanyBankruptcyAvoidedMessage {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_company_bankruptcy_avoided_message");
		}

		public static DisplayString NotificationCompanyBankruptcyCriticalTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_company_bankruptcy_critical_title");
		}

		public static DisplayString NotificationCompanyBankruptcyWarning {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_company_bankruptcy_warning");
		}

		/// <summary>
		/// SteamWorkshop and its description form a name-and-description pair under the
		/// steam_workshop stem. The description key only appends _description to the base key.
		/// </summary>
		public static DisplayString SteamWorkshop {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/steam_workshop");
		}

		public static DisplayString SteamWorkshopDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/steam_workshop_description");
		}

		/// <summary>
		/// PackBrowser2 and PackBrowser3 map to pack_browser_2 and pack_browser_3. The digits are
		/// part of the key, so they select separate entries and are not an index the code can
		/// compute from a number.
		/// </summary>
		public static DisplayString PackBrowser2 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_2");
		}

		public static DisplayString PackBrowser3 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_3");
		}

		public static DisplayString RevealInExplorer {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/reveal_in_explorer");
		}

		public static DisplayString PackBrowserItemUnsubscribeAction {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/pack_browser_item_unsubscribe_action");
		}

		/// <summary>
		/// Two separate entries. A caller that shows both reads each property and joins the texts
		/// itself, because nothing in this class concatenates them.
		/// </summary>
		public static DisplayString PublishPackWindowLegal1 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/publish_pack_window_legal_1");
		}

		public static DisplayString PublishPackWindowLegal2 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/publish_pack_window_legal_2");
		}

		public static DisplayString NotificationFirstSupplyTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_first_supply_title");
		}

		public static DisplayString NotificationFirstSupplyMessage {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_first_supply_message");
		}

		public static DisplayString VisibilitySettings {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/visibility_settings");
		}

		public static DisplayString InGameMenu {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/in_game_menu");
		}

		/// <summary>
		/// StorageLocked and StorageAuto use the short storage_ prefix. The storage_network_tab_
		/// keys further down are distinct entries with their own longer stem.
		/// </summary>
		public static DisplayString StorageLocked {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_locked");
		}

		public static DisplayString StorageAuto {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_auto");
		}

		public static DisplayString ResetFilter {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/reset_filter");
		}

		public static DisplayString RouteShowVehicles {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/route_show_vehicles");
		}

		public static DisplayString TaskWait {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/task_wait");
		}

		public static DisplayString TaskWaitDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/task_wait_description");
		}

		/// <summary>
		/// The borrow and repay tooltips share the budget_summary_ stem with BudgetSummaryTooltip
		/// further down. Each key still ends differently, so every one of them is looked up on its
		/// own.
		/// </summary>
		public static DisplayString BudgetSummaryBorrowTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/budget_summary_borrow_tooltip");
		}

		public static DisplayString BudgetSummaryRepayTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/budget_summary_repay_tooltip");
		}

		public static DisplayString BudgetItemPassengers {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/budget_item_passengers");
		}

		/// <summary>
		/// Four hints share the builder_window_hint_ stem: range, efficiency, loading time and
		/// unloading time. Multi-word endings such as LoadingTime become loading_time in the key.
		/// </summary>
		public static DisplayString BuilderWindowHintRange {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/builder_window_hint_range");
		}

		public static DisplayString BuilderWindowHintEfficiency {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/builder_window_hint_efficiency");
		}

		public static DisplayString BuilderWindowHintLoadingTime {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/builder_window_hint_loading_time");
		}

		public static DisplayString BuilderWindowHintUnloadingTime {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/builder_window_hint_unloading_time");
		}

		/// <summary>
		/// The city_window_overview_ keys often pair a label with a tooltip key that adds _tooltip,
		/// as Growth and GrowthTooltip do. Delta has only a tooltip key here.
		/// </summary>
		public static DisplayString CityWindowOverviewDeltaTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_window_overview_delta_tooltip");
		}

		public static DisplayString CityWindowOverviewEconomy {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_window_overview_economy");
		}

		public static DisplayString CityWindowOverviewGrowth {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_window_overview_growth");
		}

		public static DisplayString CityWindowOverviewGrowthTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_window_overview_growth_tooltip");
		}

		/// <summary>
		/// CityType reads base/city_type. The three tooltip properties after it put the kind before
		/// _tooltip (industrial, tourist, mixed), so another kind would follow
		/// city_type_&lt;kind&gt;_tooltip.
		/// </summary>
		public static DisplayString CityType {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_type");
		}

		public static DisplayString CityTypeIndustrialTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_type_industrial_tooltip");
		}

		public static DisplayString CityTypeTouristTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_type_tourist_tooltip");
		}

		public static DisplayString CityTypeMixedTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_type_mixed_tooltip");
		}

		public static DisplayString CityWindowOverviewPassengers {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_window_overview_passengers");
		}

		public static DisplayString CityWindowOverviewPassengersTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_window_overview_passengers_tooltip");
		}

		/// <summary>
		/// PassengersCoverage extends the passengers key with _coverage. It is a separate entry,
		/// not a variant that GetString derives from city_window_overview_passengers.
		/// </summary>
		public static DisplayString CityWindowOverviewPassengersCoverage {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/city_window_overview_passengers_coverage");
		}

		/// <summary>
		/// Input and output configuration share the device_configure_ stem. The device_window_ keys
		/// that follow split further into stats_ and overview_ segments.
		/// </summary>
		public static DisplayString DeviceConfigureInput {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_configure_input");
		}

		public static DisplayString DeviceConfigureOutput {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_configure_output");
		}

		public static DisplayString DeviceWindowStatsOperator {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_window_stats_operator");
		}

		public static DisplayString DeviceWindowStatsItemsProduced {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_window_stats_items_produced");
		}

		public static DisplayString DeviceWindowOverviewPlaceholder {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_window_overview_placeholder");
		}

		public static DisplayString DeviceWindowOverviewPrimaryButton {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_window_overview_primary_button");
		}

		/// <summary>
		/// Six device_state_ keys follow, one per state name. Nothing here maps a state value to
		/// one of these properties, so each has to be referenced by name.
		/// </summary>
		public static DisplayString DeviceStatePaused {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_state_paused");
		}

		public static DisplayString DeviceStateOutputtingItem {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_state_outputting_item");
		}

		public static DisplayString DeviceStateNoRecipe {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_state_no_recipe");
		}

		public static DisplayString DeviceStateWaitingForConsumeItem {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_state_waiting_for_consume_item");
		}

		public static DisplayString DeviceStateWaitingForOutputItem {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_state_waiting_for_output_item");
		}

		public static DisplayString DeviceStateWorking {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_state_working");
		}

		public static DisplayString DeviceWindowOverviewProducing {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/device_window_overview_producing");
		}

		/// <summary>
		/// The mod, save and settings strings from here on each use their own key with no shared
		/// stem. Keys with a number, such as game_settings_window_packs_page_1, keep that number as
		/// a trailing segment.
		/// </summary>
		public static DisplayString SomeModsAreMissing {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/some_mods_are_missing");
		}

		public static DisplayString NewGameSettingTutorial {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/new_game_setting_tutorial");
		}

		public static DisplayString LocalMod {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/local_mod");
		}

		public static DisplayString GameSettingsWindowPacksPage1 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/game_settings_window_packs_page_1");
		}

		/// <summary>
		/// The key must match the locale entry character for character. The property names
		/// LoosingWindowPrimaryButton and LoosingWindowTitle mirror the keys as written,
		/// loosing_window_..., and altering the spelling in one place only breaks the name-to-key
		/// pattern.
		/// </summary>
		public static DisplayString LoosingWindowPrimaryButton {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/loosing_window_primary_button");
		}

		public static DisplayString LoosingWindowTitle {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/loosing_window_title");
		}

		public static DisplayString MineWindowOverviewTab {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/mine_window_overview_tab");
		}

		/// <summary>
		/// BudgetSummaryTooltip is the bare base/budget_summary_tooltip key. It sits apart from the
		/// borrow and repay variants above, but resolves the same way.
		/// </summary>
		public static DisplayString BudgetSummaryTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/budget_summary_tooltip");
		}

		/// <summary>
		/// Pause and Unpause are two separate keys, not one toggled string. A caller that switches
		/// between them picks whichever property matches its state.
		/// </summary>
		public static DisplayString TimeControlsUnpause {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/time_controls_unpause");
		}

		public static DisplayString TimeControlsPause {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/time_controls_pause");
		}

		public static DisplayString TimeControlsToggleSpeed {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/time_controls_toggle_speed");
		}

		public static DisplayString ToolbarIndustryClearConveyors {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry_clear_conveyors");
		}

		public static DisplayString SwitchTutorialConfirmation {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/switch_tutorial_confirmation");
		}

		public static DisplayString NotificationSettings {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notification_settings");
		}

		public static DisplayString Notifications {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/notifications");
		}

		/// <summary>
		/// The save/load warning and the mod-editing label are read the same way as every other
		/// entry. Nothing here formats a value into them, so whatever placeholder handling they
		/// need happens outside this class.
		/// </summary>
		public static DisplayString SaveLoadWindowIncompatibleWarning {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/save_load_window_incompatible_warning");
		}

		public static DisplayString EditModsInSave {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/edit_mods_in_save");
		}

		/// <summary>
		/// The station_window_overview_ keys have placeholder and range endings. The range entry
		/// parallels builder_window_hint_range but is a different key.
		/// </summary>
		public static DisplayString StationWindowOverviewPlaceholder {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/station_window_overview_placeholder");
		}

		public static DisplayString StationWindowOverviewRange {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/station_window_overview_range");
		}

		/// <summary>
		/// Six storage_network_tab_ keys follow. The connection entries add a connection_ segment
		/// before output or accept, so StorageNetworkTabConnectionOutput maps to
		/// storage_network_tab_connection_output.
		/// </summary>
		public static DisplayString StorageNetworkTabAvailable {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_network_tab_available");
		}

		public static DisplayString StorageNetworkTabAccepted {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_network_tab_accepted");
		}

		public static DisplayString StorageNetworkTabConnected {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_network_tab_connected");
		}

		public static DisplayString StorageNetworkTabPlaceholder {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_network_tab_placeholder");
		}

		public static DisplayString StorageNetworkTabConnectionOutput {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_network_tab_connection_output");
		}

		public static DisplayString StorageNetworkTabConnectionAccept {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/storage_network_tab_connection_accept");
		}

		/// <summary>
		/// The demand_card_ keys mostly end in _tooltip. The stats entries insert stats_, and
		/// StatsDelivered has no tooltip suffix, so its key ends in _delivered.
		/// </summary>
		public static DisplayString DemandCardClickToRevealOriginTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/demand_card_click_to_reveal_origin_tooltip");
		}

		public static DisplayString DemandCardPriceDeltaTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/demand_card_price_delta_tooltip");
		}

		public static DisplayString DemandCardGradeTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/demand_card_grade_tooltip");
		}

		public static DisplayString DemandCardConsumedTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/demand_card_consumed_tooltip");
		}

		public static DisplayString DemandCardWarningTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/demand_card_warning_tooltip");
		}

		public static DisplayString DemandCardStatsLevelTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/demand_card_stats_level_tooltip");
		}

		public static DisplayString DemandCardStatsDelivered {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/demand_card_stats_delivered");
		}

		/// <summary>
		/// The tutorial window strings share the tutorial_ stem in the singular, unlike the
		/// tutorials_ keys at the top. The two stems are different entries.
		/// </summary>
		public static DisplayString TutorialStepsCompleted {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorial_steps_completed");
		}

		public static DisplayString TutorialStartFromScratch {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorial_start_from_scratch");
		}

		public static DisplayString TutorialWindowCollapsedStep {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorial_window_collapsed_step");
		}

		public static DisplayString CollapseWindow {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/collapse_window");
		}

		public static DisplayString TutorialCompleteButton {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorial_complete_button");
		}

		public static DisplayString TutorialContinueButton {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/tutorial_continue_button");
		}

		/// <summary>
		/// Single-entry messages with no shared stem. Each key is the plain snake-cased name, for
		/// example not_suitable_for_depot.
		/// </summary>
		public static DisplayString NotSuitableForDepot {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/not_suitable_for_depot");
		}

		public static DisplayString IncompatibleCouplingType {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/incompatible_coupling_type");
		}

		public static DisplayString ClickToRename {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/click_to_rename");
		}

		public static DisplayString IgnoreClosestSignal {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/ignore_closest_signal");
		}

		/// <summary>
		/// Names in the vehicle_window_schedule_ family that contain Tab carry _tab_ in the key.
		/// VehicleWindowScheduleTabEditButton, for example, gives
		/// vehicle_window_schedule_tab_edit_button, while names such as
		/// VehicleWindowScheduleNonStop have no tab segment. The two forms are different entries
		/// even where their other words agree.
		/// </summary>
		public static DisplayString VehicleWindowSchedulePlaceholder {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_placeholder");
		}

		public static DisplayString VehicleWindowScheduleAddStopTransfer {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_stop_transfer");
		}

		/// <summary>
		/// Each add-stop option has a name key and a _description key. Transfer, waypoint and go-to
		/// all follow this pattern, so a new option would need both properties.
		/// </summary>
		public static DisplayString VehicleWindowScheduleAddStopTransferDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_stop_transfer_description");
		}

		public static DisplayString VehicleWindowScheduleAddStopWaypoint {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_stop_waypoint");
		}

		public static DisplayString VehicleWindowScheduleAddStopWaypointDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_stop_waypoint_description");
		}

		public static DisplayString VehicleWindowScheduleAddStopGoTo {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_stop_go_to");
		}

		public static DisplayString VehicleWindowScheduleAddStopGoToDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_stop_go_to_description");
		}

		/// <summary>
		/// The behavior_ keys pair a short label with a _description key.
		/// VehicleWindowScheduleBehaviorNonStop is a different entry from
		/// VehicleWindowScheduleNonStop further down.
		/// </summary>
		public static DisplayString VehicleWindowScheduleBehaviorDefault {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_behavior_default");
		}

		public static DisplayString VehicleWindowScheduleBehaviorDefaultDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_behavior_default_description");
		}

		public static DisplayString VehicleWindowScheduleBehaviorNonStop {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_behavior_non_stop");
		}

		public static DisplayString VehicleWindowScheduleBehaviorNonStopDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_behavior_non_stop_description");
		}

		public static DisplayString VehicleWindowScheduleTabBehaviorSwitchDirection {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_tab_behavior_switch_direction");
		}

		/// <summary>
		/// The execute-orders entries extend the tab_behavior_ stem with execute_orders_ and then
		/// the action (switch_direction or turn_around). They sit beside the plain
		/// tab_behavior_switch_direction key as separate entries.
		/// </summary>
		public static DisplayString VehicleWindowScheduleTabBehaviorExecuteOrdersSwitchDirection {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_tab_behavior_execute_orders_switch_direction");
		}

		public static DisplayString VehicleWindowScheduleTabBehaviorExecuteOrdersTurnAround {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_tab_behavior_execute_orders_turn_around");
		}

		public static DisplayString VehicleWindowScheduleCustomBehavior {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_custom_behavior");
		}

		public static DisplayString VehicleWindowScheduleNonStop {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_non_stop");
		}

		public static DisplayString VehicleWindowScheduleTurnAround {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_turn_around");
		}

		/// <summary>
		/// Multi-word endings map word by word, so SecondsToWait becomes seconds_to_wait and
		/// WaitForFullUnload becomes wait_for_full_unload.
		/// </summary>
		public static DisplayString VehicleWindowScheduleSecondsToWait {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_seconds_to_wait");
		}

		public static DisplayString VehicleWindowScheduleTabEditButton {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_tab_edit_button");
		}

		public static DisplayString VehicleWindowScheduleFull {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_full");
		}

		public static DisplayString VehicleWindowScheduleWaitForFullUnload {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_wait_for_full_unload");
		}

		public static DisplayString VehicleWindowScheduleWaitForFullLoad {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_wait_for_full_load");
		}

		public static DisplayString VehicleWindowScheduleOkButton {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_ok_button");
		}

		public static DisplayString VehicleWindowScheduleUnlinkButtonTooltip {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_unlink_button_tooltip");
		}

		/// <summary>
		/// RouteView2 to RouteView4 are three separate keys ending in _2, _3 and _4. As with the
		/// other numbered entries, nothing here chooses among them by number.
		/// </summary>
		public static DisplayString VehicleWindowScheduleTabRouteView2 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_tab_route_view_2");
		}

		public static DisplayString VehicleWindowScheduleTabRouteView3 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_tab_route_view_3");
		}

		public static DisplayString VehicleWindowScheduleTabRouteView4 {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_tab_route_view_4");
		}

		public static DisplayString DragToReorder {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/drag_to_reorder");
		}

		/// <summary>
		/// The schedule_traverse_order_ keys end in _description for both orders. BackAndForth
		/// becomes back_and_forth in the key.
		/// </summary>
		public static DisplayString ScheduleTraverseOrderDefaultDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/schedule_traverse_order_default_description");
		}

		public static DisplayString ScheduleTraverseOrderBackAndForthDescription {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/schedule_traverse_order_back_and_forth_description");
		}

		/// <summary>
		/// Single-word names map to single-word keys, so Waypoints reads base/waypoints. The same
		/// holds for Vehicles and Labs below.
		/// </summary>
		public static DisplayString Waypoints {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/waypoints");
		}

		public static DisplayString Vehicles {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/vehicles");
		}

		public static DisplayString Labs {
			get => LazyManager<LocaleManager>.Current.Locale.GetString("base/labs");
		}
	}
}
