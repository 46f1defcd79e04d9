/*
 * Exposes localized text entries as static read-only properties, each of which fetches one string
 * from the active locale by a fixed key. Every getter is expression-bodied, so each read goes
 * through LazyManager<LocaleManager>.Current and then its Locale, and calls GetString with a
 * literal key. Nothing is cached here. A change of the current locale shows up on the next read,
 * but a DisplayString that a caller keeps in a field of its own stays as it was fetched. Keys are
 * "base/" followed by the snake_case form of the property name, with digits split off by an
 * underscore.
 */
namespace QuateRel
{
  public static partial class S
  {
    /// <summary>
    /// The chain runs on every access: LazyManager&lt;...&gt;.Current, then .Locale, then
    /// GetString("base/warehouse_window_overview_placeholder"). The global:: prefix makes
    /// QuateRel.Localization resolve from the root namespace. Without it, the lookup inside
    /// namespace QuateRel would first search for a nested QuateRel member. The key here follows the
    /// file's pattern: WarehouseWindowOverviewPlaceholder becomes
    /// warehouse_window_overview_placeholder, with each capital starting a new underscore-separated
    /// word.
    /// </summary>
    public static DisplayString WarehouseWindowOverviewPlaceholder => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/warehouse_window_overview_placeholder");
    /// <summary>
    /// The key base/in_storage is its own entry, separate from base/demand_card_in_storage fetched
    /// by DemandCardInStorage. The two properties can return different text even though their names
    /// overlap.
    /// </summary>
    public static DisplayString InStorage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/in_storage");
    public static DisplayString WarehouseWindowOverviewPrimaryButton => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/warehouse_window_overview_primary_button");
    /// <summary>
    /// ContinueGame reads base/continue_game, while Continue further down reads base/continue.
    /// These are two independent entries, so editing one translation leaves the other untouched.
    /// </summary>
    public static DisplayString ContinueGame => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/continue_game");
    public static DisplayString MainMenuWelcomeWindowTitle => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_title");
    /// <summary>
    /// Starts a numbered run of thirteen properties, Content1 through Content13. Each one maps its
    /// trailing number straight into the key, for example MainMenuWelcomeWindowContent3 becomes
    /// base/main_menu_welcome_window_content_3. The run is not a collection, so code that wants the
    /// nth line has to name the matching property itself.
    /// </summary>
    public static DisplayString MainMenuWelcomeWindowContent1 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_1");
    public static DisplayString MainMenuWelcomeWindowContent2 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_2");
    public static DisplayString MainMenuWelcomeWindowContent3 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_3");
    public static DisplayString MainMenuWelcomeWindowContent4 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_4");
    public static DisplayString MainMenuWelcomeWindowContent5 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_5");
    public static DisplayString MainMenuWelcomeWindowContent6 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_6");
    public static DisplayString MainMenuWelcomeWindowContent7 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_7");
    public static DisplayString MainMenuWelcomeWindowContent8 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_8");
    public static DisplayString MainMenuWelcomeWindowContent9 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_9");
    /// <summary>
    /// Two-digit numbers stay whole in the key: Content10 becomes ..._content_10, not
    /// ..._content_1_0. The same holds for 11, 12 and 13 below.
    /// </summary>
    public static DisplayString MainMenuWelcomeWindowContent10 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_10");
    public static DisplayString MainMenuWelcomeWindowContent11 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_11");
    public static DisplayString MainMenuWelcomeWindowContent12 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_12");
    public static DisplayString MainMenuWelcomeWindowContent13 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_welcome_window_content_13");
    /// <summary>
    /// GetString receives only the key, with no arguments. Whatever the stored entry for
    /// base/passenger_from_to contains comes back as stored, and nothing is filled into it by this
    /// getter. CargoFromTo on the next line is read the same way.
    /// </summary>
    public static DisplayString PassengerFromTo => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/passenger_from_to");
    public static DisplayString CargoFromTo => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cargo_from_to");
    public static DisplayString StorageEmpty => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/storage_empty");
    public static DisplayString DirectionWarningIndicatorTooltip => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/direction_warning_indicator_tooltip");
    public static DisplayString ConveyorCleanerToolHint => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/conveyor_cleaner_tool_hint");
    /// <summary>
    /// Like the other getters, NResidents passes no count to the lookup. The returned DisplayString
    /// is the raw entry for base/n_residents, and any number shown with it is not supplied at this
    /// point.
    /// </summary>
    public static DisplayString NResidents => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_residents");
    public static DisplayString NPassengers => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_passengers");
    public static DisplayString MineBuilderToolTooCloseError => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/mine_builder_tool_too_close_error");
    public static DisplayString TaskWaitStatus => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/task_wait_status");
    /// <summary>
    /// The critical and warning variants read two separate keys. Choosing between them is not done
    /// here: both properties are always available, whatever state the game is in.
    /// </summary>
    public static DisplayString NotificationCompanyBankruptcyCriticalMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_company_bankruptcy_critical_message");
    public static DisplayString NotificationCompanyBankruptcyWarningMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_company_bankruptcy_warning_message");
    public static DisplayString CityWindowOverviewTabEconomyCard => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/city_window_overview_tab_economy_card");
    public static DisplayString VehicleWindowScheduleSaveButton => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_save_button");
    public static DisplayString StoreWindowOverviewDemands => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/store_window_overview_demands");
    /// <summary>
    /// This only returns the text stored under base/toggle_fullscreen_hotkey. Reading it registers
    /// or changes no input binding.
    /// </summary>
    public static DisplayString ToggleFullscreenHotkey => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/toggle_fullscreen_hotkey");
    public static DisplayString TechTreeWindowOverallTabPlaceholder => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/tech_tree_window_overall_tab_placeholder");
    public static DisplayString VehicleWindowScheduleAddOrder => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_add_order");
    public static DisplayString VehicleWindowScheduleRemoveOrder => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_remove_order");
    public static DisplayString DemandCardConsumed => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_card_consumed");
    public static DisplayString DemandCardInStorage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_card_in_storage");
    /// <summary>
    /// Sources and targets labels are separate keys, so each can be translated on its own. They are
    /// read independently, one lookup per property access.
    /// </summary>
    public static DisplayString StationWindowOverviewSourcesLabel => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/station_window_overview_sources_label");
    public static DisplayString StationWindowOverviewTargetsLabel => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/station_window_overview_targets_label");
    public static DisplayString DemandOversupplied => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_oversupplied");
    public static DisplayString DemandOversuppliedMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_oversupplied_message");
    public static DisplayString DemandOversuppliedWarnings => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_oversupplied_warnings");
    public static DisplayString LockedByResearch => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/locked_by_research");
    public static DisplayString LockedByRegion => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/locked_by_region");
    public static DisplayString TutorialMarkAsCompleted => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/tutorial_mark_as_completed");
    /// <summary>
    /// The key base/prevent_business_from_closing_days_left is fetched without a day count. The
    /// getter returns the entry unchanged.
    /// </summary>
    public static DisplayString PreventBusinessFromClosingDaysLeft => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/prevent_business_from_closing_days_left");
    public static DisplayString VehicleWindowDetailsClickToRefit => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_details_click_to_refit");
    public static DisplayString SelectedCargo => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/selected_cargo");
    /// <summary>
    /// The long property name maps word by word to
    /// base/vehicle_editor_window_hold_to_apply_to_similar_units. Renaming the property does not
    /// change the key, because the key is a literal string and not built from the name.
    /// </summary>
    public static DisplayString VehicleEditorWindowHoldToApplyToSimilarUnits => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_editor_window_hold_to_apply_to_similar_units");
    public static DisplayString SelectedCargoAutoHint => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/selected_cargo_auto_hint");
    public static DisplayString SettingsSlowDownOnCriticalNotification => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_slow_down_on_critical_notification");
    /// <summary>
    /// RenameFor reads base/rename_for with no subject passed in, so the returned entry is the same
    /// whatever is being renamed.
    /// </summary>
    public static DisplayString RenameFor => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/rename_for");
    public static DisplayString RailSignalBuilderToolHighlightSignalBlocks => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/rail_signal_builder_tool_highlight_signal_blocks");
    /// <summary>
    /// Title and message are two separate reads. If the locale switches between reading
    /// NotificationVehicleLostBySignalTitle and NotificationVehicleLostBySignalMessage, the pair
    /// can come from different locales.
    /// </summary>
    public static DisplayString NotificationVehicleLostBySignalTitle => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_lost_by_signal_title");
    public static DisplayString NotificationVehicleLostBySignalMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_lost_by_signal_message");
    /// <summary>
    /// ImLostBySignal maps to base/im_lost_by_signal. The leading "Im" is kept as a single word in
    /// the key.
    /// </summary>
    public static DisplayString ImLostBySignal => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/im_lost_by_signal");
    public static DisplayString StationWindowStorageTabTip => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/station_window_storage_tab_tip");
    /// <summary>
    /// Returns only the label text for base/horn_volume. No volume value is read or stored by this
    /// property.
    /// </summary>
    public static DisplayString HornVolume => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/horn_volume");
    public static DisplayString DataPrivacyButtonName => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/data_privacy_button_name");
    /// <summary>
    /// Name and value are fetched from distinct keys, base/data_privacy_button_name and
    /// base/data_privacy_button_value. Each access performs its own lookup.
    /// </summary>
    public static DisplayString DataPrivacyButtonValue => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/data_privacy_button_value");
    /// <summary>
    /// The tow and send wording uses four separate keys across this and the next three lines. Each
    /// pair, such as TowToDepotTooltip and TowToSelectedDepot, resolves independently.
    /// </summary>
    public static DisplayString TowToDepotTooltip => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/tow_to_depot_tooltip");
    public static DisplayString SendToNearestDepot => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/send_to_nearest_depot");
    public static DisplayString SendToSelectedDepot => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/send_to_selected_depot");
    public static DisplayString TowToSelectedDepot => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/tow_to_selected_depot");
    public static DisplayString DepotIsUnreachableErrorMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_is_unreachable_error_message");
    /// <summary>
    /// Disable and enable tooltips are both always resolvable. Which one to show depends on state
    /// that these getters neither read nor hold.
    /// </summary>
    public static DisplayString DisableCloudSyncTooltip => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/disable_cloud_sync_tooltip");
    public static DisplayString EnableCloudSyncTooltip => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/enable_cloud_sync_tooltip");
    public static DisplayString FleetWindowPendingReplaceTooltip => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/fleet_window_pending_replace_tooltip");
    /// <summary>
    /// StepN reads base/step_n with no step number supplied. The same entry is returned for every
    /// step.
    /// </summary>
    public static DisplayString StepN => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/step_n");
    public static DisplayString VehicleReplacementPickReplacee => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_pick_replacee");
    public static DisplayString VehicleReplacementPickReplaceePlaceholder => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_pick_replacee_placeholder");
    /// <summary>
    /// Continue maps to the single-word key base/continue. It is unrelated to base/continue_game,
    /// fetched by ContinueGame.
    /// </summary>
    public static DisplayString Continue => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/continue");
    public static DisplayString VehicleReplacementSelectRoutes => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_select_routes");
    public static DisplayString VehicleReplacementSetupReplacement => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_setup_replacement");
    public static DisplayString VehicleReplacementStartNew => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_start_new");
    /// <summary>
    /// The bare VehicleReplacement key base/vehicle_replacement is a separate entry from the many
    /// base/vehicle_replacement_* keys around it. A prefix match plays no part in the lookup.
    /// </summary>
    public static DisplayString VehicleReplacement => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement");
    public static DisplayString VehicleReplacementThreshold => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_threshold");
    public static DisplayString VehicleReplacementWindowPlaceholder => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_window_placeholder");
    public static DisplayString VehicleReplacementPauseAll => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_pause_all");
    public static DisplayString VehicleReplacementRemoveAll => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_remove_all");
    /// <summary>
    /// RemoveAll and RemoveAllReplacements read different keys, ..._remove_all and
    /// ..._remove_all_replacements. Changing one translation leaves the other as it was.
    /// </summary>
    public static DisplayString VehicleReplacementRemoveAllReplacements => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_remove_all_replacements");
    public static DisplayString CantFindSuitableDepotNotificationTitle => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cant_find_suitable_depot_notification_title");
    public static DisplayString CantFindSuitableDepotNotificationMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cant_find_suitable_depot_notification_message");
    /// <summary>
    /// The key string is compared literally with the locale data. The spelling "colmpleted" in
    /// base/vehicle_replacement_colmpleted_notification_title has to match the locale entry
    /// character for character, and the same goes for the message key on the next line.
    /// </summary>
    public static DisplayString VehicleReplacementColmpletedNotificationTitle => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_colmpleted_notification_title");
    public static DisplayString VehicleReplacementColmpletedNotificationMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_colmpleted_notification_message");
    public static DisplayString VehicleReplacementNotEnoughMoneyNotificationMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_not_enough_money_notification_message");
    /// <summary>
    /// The title property comes after its message here, unlike the other title/message pairs.
    /// Declaration order has no effect on lookup, since each property resolves its own key when
    /// read.
    /// </summary>
    public static DisplayString VehicleReplacementNotEnoughMoneyNotificationTitle => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_not_enough_money_notification_title");
    public static DisplayString VehicleReplacementThresholdTooltip => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_threshold_tooltip");
    public static DisplayString VehicleReplacementConflictTitle => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_conflict_title");
    public static DisplayString VehicleReplacementConflictMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_replacement_conflict_message");
    /// <summary>
    /// The pack browser keys form a small group: enabled, open workshop page and state disabled.
    /// Each is a plain lookup with no state check.
    /// </summary>
    public static DisplayString PackBrowserItemEnabled => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pack_browser_item_enabled");
    public static DisplayString PackBrowserItemOpenWorkshopPage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pack_browser_item_open_workshop_page");
    public static DisplayString PackBrowserItemStateDisabled => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pack_browser_item_state_disabled");
    public static DisplayString TagsCheckName => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/tags_check_name");
    public static DisplayString TagsCheckError => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/tags_check_error");
    public static DisplayString TagsCheckHint => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/tags_check_hint");
    /// <summary>
    /// This label key base/vehicle_unprofitable_warnings_frequency is separate from the three
    /// option keys further down, which extend it with _never, _30_days and _60_days.
    /// </summary>
    public static DisplayString VehicleUnprofitableWarningsFrequency => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_unprofitable_warnings_frequency");
    public static DisplayString CameraEffects => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/camera_effects");
    public static DisplayString AmbientVolume => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/ambient_volume");
    public static DisplayString VisibilitySettingsOther => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/visibility_settings_other");
    public static DisplayString ReloadGameToActivateModsConfirmation => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/reload_game_to_activate_mods_confirmation");
    public static DisplayString VehicleUnprofitableWarningsFrequencyNever => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_unprofitable_warnings_frequency_never");
    /// <summary>
    /// The digits in the name become their own word in the key:
    /// VehicleUnprofitableWarningsFrequency30Days becomes ..._frequency_30_days. The 60-day variant
    /// on the next line follows the same rule.
    /// </summary>
    public static DisplayString VehicleUnprofitableWarningsFrequency30Days => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_unprofitable_warnings_frequency_30_days");
    public static DisplayString VehicleUnprofitableWarningsFrequency60Days => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_unprofitable_warnings_frequency_60_days");
    /// <summary>
    /// LoadingProgressMessage reads base/loading_progress_message as a fixed entry. No progress
    /// value is passed to the lookup.
    /// </summary>
    public static DisplayString LoadingProgressMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/loading_progress_message");
    /// <summary>
    /// Starts a run of twenty-five numbered properties whose keys end in _1 through _25. For
    /// example, GameCustomLoadingMessage7 reads base/game_custom_loading_message_7. There is no
    /// array or count here, so a twenty-sixth message needs both a new property and a matching
    /// locale entry.
    /// </summary>
    public static DisplayString GameCustomLoadingMessage1 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_1");
    public static DisplayString GameCustomLoadingMessage2 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_2");
    public static DisplayString GameCustomLoadingMessage3 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_3");
    public static DisplayString GameCustomLoadingMessage4 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_4");
    public static DisplayString GameCustomLoadingMessage5 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_5");
    public static DisplayString GameCustomLoadingMessage6 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_6");
    public static DisplayString GameCustomLoadingMessage7 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_7");
    public static DisplayString GameCustomLoadingMessage8 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_8");
    public static DisplayString GameCustomLoadingMessage9 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_9");
    public static DisplayString GameCustomLoadingMessage10 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_10");
    public static DisplayString GameCustomLoadingMessage11 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_11");
    public static DisplayString GameCustomLoadingMessage12 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_12");
    public static DisplayString GameCustomLoadingMessage13 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_13");
    /// <summary>
    /// From 10 upward the full number is appended, so GameCustomLoadingMessage14 reads
    /// ..._message_14.
    /// </summary>
    public static DisplayString GameCustomLoadingMessage14 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_14");
    public static DisplayString GameCustomLoadingMessage15 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_15");
    public static DisplayString GameCustomLoadingMessage16 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_16");
    public static DisplayString GameCustomLoadingMessage17 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_17");
    public static DisplayString GameCustomLoadingMessage18 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_18");
    public static DisplayString GameCustomLoadingMessage19 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_19");
    public static DisplayString GameCustomLoadingMessage20 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_20");
    public static DisplayString GameCustomLoadingMessage21 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_21");
    public static DisplayString GameCustomLoadingMessage22 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_22");
    public static DisplayString GameCustomLoadingMessage23 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_23");
    public static DisplayString GameCustomLoadingMessage24 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_24");
    /// <summary>
    /// The last property in the numbered run is GameCustomLoadingMessage25, which reads
    /// base/game_custom_loading_message_25.
    /// </summary>
    public static DisplayString GameCustomLoadingMessage25 => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_custom_loading_message_25");
    /// <summary>
    /// The asset load error entries cover a title, a message, and several option or hint strings,
    /// in this and the next five lines. Every one of them reaches the locale through LazyManager at
    /// the moment it is read.
    /// </summary>
    public static DisplayString AssetLoadErrorTitle => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_load_error_title");
    public static DisplayString AssetLoadErrorMessage => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_load_error_message");
    public static DisplayString AssetLoadErrorBaseCorrupted => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_load_error_base_corrupted");
    public static DisplayString AssetLoadErrorVerifyIntegrity => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_load_error_verify_integrity");
    public static DisplayString AssetLoadErrorGoToMainMenu => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_load_error_go_to_main_menu");
    /// <summary>
    /// The key base/asset_load_error_disable_mod_and_retry is fetched as fixed text. No mod name is
    /// supplied to it.
    /// </summary>
    public static DisplayString AssetLoadErrorDisableModAndRetry => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_load_error_disable_mod_and_retry");
    /// <summary>
    /// OtherCategory reads base/other_category. It is a plain label lookup.
    /// </summary>
    public static DisplayString OtherCategory => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/other_category");
    /// <summary>
    /// The hotkeys heading and the decoration builder entries that follow use separate keys. Those
    /// entries are rotation, scale, reset, and increase or decrease for each of rotation and scale.
    /// </summary>
    public static DisplayString SettingsDecorationBuilderToolHotkeys => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_decoration_builder_tool_hotkeys");
    public static DisplayString DecorationBuilderToolRotation => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/decoration_builder_tool_rotation");
    public static DisplayString DecorationBuilderToolScale => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/decoration_builder_tool_scale");
    public static DisplayString DecorationBuilderToolReset => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/decoration_builder_tool_reset");
    /// <summary>
    /// Increase and decrease rotation read different keys, ..._increase_rotation and
    /// ..._decrease_rotation. The scale pair below follows the same pattern.
    /// </summary>
    public static DisplayString DecorationBuilderToolIncreaseRotation => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/decoration_builder_tool_increase_rotation");
    public static DisplayString DecorationBuilderToolDecreaseRotation => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/decoration_builder_tool_decrease_rotation");
    public static DisplayString DecorationBuilderToolIncreaseScale => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/decoration_builder_tool_increase_scale");
    public static DisplayString DecorationBuilderToolDecreaseScale => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/decoration_builder_tool_decrease_scale");
    /// <summary>
    /// ConsoleSkipped maps to base/console_skipped and, like every property above it, runs a fresh
    /// lookup on each read.
    /// </summary>
    public static DisplayString ConsoleSkipped => LazyManager<global::QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_skipped");
  }
}
