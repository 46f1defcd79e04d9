/*
 * Exposes localized interface text as static read-only properties, each of which looks up one
 * fixed key in the locale held by the current LocaleManager and returns the resulting
 * DisplayString. Nothing is stored in the class itself. Every read runs the chain
 * LazyManager<LocaleManager>.Current, then Locale, then GetString, so the same property can yield
 * different text once the active locale has changed. Every key is the prefix "base/" followed by
 * the property name written in lower snake case. Callers only read properties. No setup call or
 * ordering between reads is required here, and the class is declared partial so its members may be
 * spread over several declarations.
 */
using QuateRel.Localization;

namespace QuateRel
{
    public static partial class S
	{
        /// <summary>
        /// ProTip reads "base/pro_tip". The capital T starts a new word, which gives the
        /// underscore. The numbered accessors below are spelled Protip and read "protip_N" instead.
        /// The two spellings reach different entries, so a caller must pick the one whose key
        /// actually exists in the locale.
        /// </summary>
        public static DisplayString ProTip => LazyManager<LocaleManager>.Current.Locale.GetString("base/pro_tip");
        /// <summary>
        /// In the numbered tips, the digit suffix of the name becomes "_N" in the key, for example
        /// Protip1 reads "base/protip_1". The members are ordered by comparing keys as strings,
        /// giving 1, 10 to 19, then 2 to 9. Declaration order has no runtime effect, so a new
        /// numbered tip works wherever it is placed.
        /// </summary>
        public static DisplayString Protip1 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_1");
        public static DisplayString Protip10 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_10");
        public static DisplayString Protip11 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_11");
        public static DisplayString Protip12 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_12");
        public static DisplayString Protip13 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_13");
        public static DisplayString Protip14 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_14");
        public static DisplayString Protip15 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_15");
        public static DisplayString Protip16 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_16");
        public static DisplayString Protip17 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_17");
        public static DisplayString Protip18 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_18");
        public static DisplayString Protip19 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_19");
        /// <summary>
        /// Protip2 continues the single-digit run after the two-digit entries. Across the nineteen
        /// numbered accessors, 1 through 19 each appear once, and in every one the number in the
        /// name equals the number in the key.
        /// </summary>
        public static DisplayString Protip2 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_2");
        public static DisplayString Protip3 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_3");
        public static DisplayString Protip4 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_4");
        public static DisplayString Protip5 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_5");
        public static DisplayString Protip6 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_6");
        public static DisplayString Protip7 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_7");
        public static DisplayString Protip8 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_8");
        public static DisplayString Protip9 => LazyManager<LocaleManager>.Current.Locale.GetString("base/protip_9");
        /// <summary>
        /// These three confirmation entries follow the same single-key lookup as every other
        /// property. Showing a dialog, or acting on the user's answer, is left entirely to whatever
        /// code reads the text.
        /// </summary>
        public static DisplayString QuitToAssetEditorConfirmation => LazyManager<LocaleManager>.Current.Locale.GetString("base/quit_to_asset_editor_confirmation");
        public static DisplayString QuitToDesktopConfirmation => LazyManager<LocaleManager>.Current.Locale.GetString("base/quit_to_desktop_confirmation");
        public static DisplayString QuitToMainMenuConfirmation => LazyManager<LocaleManager>.Current.Locale.GetString("base/quit_to_main_menu_confirmation");
        /// <summary>
        /// The electrification tool label is followed by three mode labels whose keys share the
        /// prefix "rail_electrification_mode_" with the suffixes left, none and right. Adding a
        /// mode means adding a key with that prefix and a property whose name mirrors it.
        /// </summary>
        public static DisplayString RailBuilderToolElectrification => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_builder_tool_electrification");
        public static DisplayString RailElectrificationModeLeft => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_electrification_mode_left");
        public static DisplayString RailElectrificationModeNone => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_electrification_mode_none");
        public static DisplayString RailElectrificationModeRight => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_electrification_mode_right");
        /// <summary>
        /// There is no cache, so each read of a property such as RecipeName resolves Current and
        /// Locale afresh. A caller that keeps the returned DisplayString holds the text of the
        /// locale that was active at that moment. Reading the property again is what picks up a
        /// later locale change.
        /// </summary>
        public static DisplayString RecipeName => LazyManager<LocaleManager>.Current.Locale.GetString("base/recipe_name");
        public static DisplayString Refund => LazyManager<LocaleManager>.Current.Locale.GetString("base/refund");
        public static DisplayString RegionDetailsWindowText => LazyManager<LocaleManager>.Current.Locale.GetString("base/region_details_window_text");
        /// <summary>
        /// A trailing digit in a name gets its own underscore in the key.
        /// RegionDetailsWindowWelcomeText1 therefore reads
        /// "base/region_details_window_welcome_text_1", and its sibling reads the same key ending
        /// in "_2".
        /// </summary>
        public static DisplayString RegionDetailsWindowWelcomeText1 => LazyManager<LocaleManager>.Current.Locale.GetString("base/region_details_window_welcome_text_1");
        public static DisplayString RegionDetailsWindowWelcomeText2 => LazyManager<LocaleManager>.Current.Locale.GetString("base/region_details_window_welcome_text_2");
        public static DisplayString RegionDisallowsThis => LazyManager<LocaleManager>.Current.Locale.GetString("base/region_disallows_this");
        public static DisplayString RegionName => LazyManager<LocaleManager>.Current.Locale.GetString("base/region_name");
        public static DisplayString ReleaseFromDepot => LazyManager<LocaleManager>.Current.Locale.GetString("base/release_from_depot");
        public static DisplayString ReleaseFromGarage => LazyManager<LocaleManager>.Current.Locale.GetString("base/release_from_garage");
        public static DisplayString ReloadGameToApplyChangesConfirmation => LazyManager<LocaleManager>.Current.Locale.GetString("base/reload_game_to_apply_changes_confirmation");
        public static DisplayString Remove => LazyManager<LocaleManager>.Current.Locale.GetString("base/remove");
        public static DisplayString RemoveBuildingConfirmation => LazyManager<LocaleManager>.Current.Locale.GetString("base/remove_building_confirmation");
        public static DisplayString RemoveObjectConfirmation => LazyManager<LocaleManager>.Current.Locale.GetString("base/remove_object_confirmation");
        public static DisplayString RenderQuality => LazyManager<LocaleManager>.Current.Locale.GetString("base/render_quality");
        public static DisplayString RenderQualitySettingDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/render_quality_setting_description");
        public static DisplayString RepayButton => LazyManager<LocaleManager>.Current.Locale.GetString("base/repay_button");
        public static DisplayString Replace => LazyManager<LocaleManager>.Current.Locale.GetString("base/replace");
        public static DisplayString RequiredPopulation => LazyManager<LocaleManager>.Current.Locale.GetString("base/required_population");
        /// <summary>
        /// GetString receives only the key and no values to insert. If this or other "Format"
        /// entries contain placeholders, filling them in is up to the caller. Nothing here passes
        /// arguments.
        /// </summary>
        public static DisplayString ResearchCompletedFormat => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_completed_format");
        public static DisplayString ResearchDaysCompleted => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_days_completed");
        public static DisplayString ResearchDifficultyAllCompleted => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_difficulty_all_completed");
        public static DisplayString ResearchDifficultyNormal => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_difficulty_normal");
        public static DisplayString ResearchHistoryPlaceholder => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_history_placeholder");
        public static DisplayString ResearchInProgress => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_in_progress");
        public static DisplayString ResearchManagement => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_management");
        public static DisplayString ResearchRequiredItems => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_required_items");
        public static DisplayString ResearchRequires => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_requires");
        public static DisplayString ResearchToUnlock => LazyManager<LocaleManager>.Current.Locale.GetString("base/research_to_unlock");
        public static DisplayString Resolution => LazyManager<LocaleManager>.Current.Locale.GetString("base/resolution");
        public static DisplayString ResolutionSettingDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/resolution_setting_description");
        public static DisplayString Resources => LazyManager<LocaleManager>.Current.Locale.GetString("base/resources");
        public static DisplayString ResourcesUsed => LazyManager<LocaleManager>.Current.Locale.GetString("base/resources_used");
        public static DisplayString RideYourTrainChangeView => LazyManager<LocaleManager>.Current.Locale.GetString("base/ride_your_train_change_view");
        public static DisplayString RideYourTrainRotateView => LazyManager<LocaleManager>.Current.Locale.GetString("base/ride_your_train_rotate_view");
        public static DisplayString RideYourTrainZoom => LazyManager<LocaleManager>.Current.Locale.GetString("base/ride_your_train_zoom");
        public static DisplayString Rotate => LazyManager<LocaleManager>.Current.Locale.GetString("base/rotate");
        public static DisplayString Route => LazyManager<LocaleManager>.Current.Locale.GetString("base/route");
        /// <summary>
        /// A one-letter word in a name becomes a one-letter word in the key. RouteN reads
        /// "base/route_n", and SellNVehiclesFor further down reads "base/sell_n_vehicles_for".
        /// </summary>
        public static DisplayString RouteN => LazyManager<LocaleManager>.Current.Locale.GetString("base/route_n");
        /// <summary>
        /// RouteSuggestedNameFormat reads "base/route_suggested_name_format". As with the other
        /// format entries, the accessor only returns the text stored under that key.
        /// </summary>
        public static DisplayString RouteSuggestedNameFormat => LazyManager<LocaleManager>.Current.Locale.GetString("base/route_suggested_name_format");
        public static DisplayString RunningCost => LazyManager<LocaleManager>.Current.Locale.GetString("base/running_cost");
        public static DisplayString SaveAlreadyExists => LazyManager<LocaleManager>.Current.Locale.GetString("base/save_already_exists");
        public static DisplayString SaveGame => LazyManager<LocaleManager>.Current.Locale.GetString("base/save_game");
        public static DisplayString SaveRoute => LazyManager<LocaleManager>.Current.Locale.GetString("base/save_route");
        public static DisplayString Schedule => LazyManager<LocaleManager>.Current.Locale.GetString("base/schedule");
        /// <summary>
        /// A single-word name maps to its lowercase form alone, so Sec reads "base/sec" and Ton
        /// further down reads "base/ton".
        /// </summary>
        public static DisplayString Sec => LazyManager<LocaleManager>.Current.Locale.GetString("base/sec");
        public static DisplayString Sell => LazyManager<LocaleManager>.Current.Locale.GetString("base/sell");
        public static DisplayString SellForConfirmation => LazyManager<LocaleManager>.Current.Locale.GetString("base/sell_for_confirmation");
        /// <summary>
        /// The name's capitals split into sell, n, vehicles and for, which gives the key
        /// "base/sell_n_vehicles_for". No count or price is supplied at this point.
        /// </summary>
        public static DisplayString SellNVehiclesFor => LazyManager<LocaleManager>.Current.Locale.GetString("base/sell_n_vehicles_for");
        public static DisplayString SendToDepot => LazyManager<LocaleManager>.Current.Locale.GetString("base/send_to_depot");
        public static DisplayString SendToDepotTooltip => LazyManager<LocaleManager>.Current.Locale.GetString("base/send_to_depot_tooltip");
        public static DisplayString SendToGarage => LazyManager<LocaleManager>.Current.Locale.GetString("base/send_to_garage");
        public static DisplayString Sets => LazyManager<LocaleManager>.Current.Locale.GetString("base/sets");
        /// <summary>
        /// An acronym stays one word in the key. SettingAO reads "base/setting_ao", and
        /// SettingAODescription reads "base/setting_ao_description". Splitting on every capital
        /// would give "setting_a_o", which is not the key used. Anyone deriving keys from names has
        /// to follow what is written in the string, not a mechanical rule.
        /// </summary>
        public static DisplayString SettingAO => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_ao");
        public static DisplayString SettingAODescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_ao_description");
        public static DisplayString SettingCameraAutomationDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_camera_automation_description");
        public static DisplayString SettingCameraAutomationName => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_camera_automation_name");
        public static DisplayString SettingCheatsWarning => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_cheats_warning");
        public static DisplayString SettingClouds => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_clouds");
        public static DisplayString SettingDayNightCycle => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_day_night_cycle");
        public static DisplayString SettingDayNightCycleAuto => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_day_night_cycle_auto");
        public static DisplayString SettingDayNightCycleDay => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_day_night_cycle_day");
        public static DisplayString SettingDayNightCycleNight => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_day_night_cycle_night");
        /// <summary>
        /// SettingWorldGridStep sits between the day-night and edge-scroll entries instead of in
        /// alphabetical place. Only the key string decides which text is returned, so its position
        /// has no effect.
        /// </summary>
        public static DisplayString SettingWorldGridStep => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_world_grid_step");
        public static DisplayString SettingEdgeScroll => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_edge_scroll");
        public static DisplayString SettingInvertScroll => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_invert_scroll");
        public static DisplayString SettingLocale => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_locale");
        /// <summary>
        /// "autodetected" is written as one word in this key, even though it could be read as two.
        /// The lookup matches the string exactly as written.
        /// </summary>
        public static DisplayString SettingLocaleAutodetected => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_locale_autodetected");
        public static DisplayString SettingLocaleDefaultValue => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_locale_default_value");
        public static DisplayString SettingLockCursor => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_lock_cursor");
        public static DisplayString SettingLockCursorAlways => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_lock_cursor_always");
        public static DisplayString SettingLockCursorFullscreenOnly => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_lock_cursor_fullscreen_only");
        public static DisplayString SettingLockCursorNoLock => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_lock_cursor_no_lock");
        public static DisplayString SettingTheme => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_theme");
        /// <summary>
        /// The standalone capital U becomes its own word in the key.
        /// SettingUTurnsAtIntersectionsDescription therefore reads
        /// "base/setting_u_turns_at_intersections_description".
        /// </summary>
        public static DisplayString SettingUTurnsAtIntersectionsDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/setting_u_turns_at_intersections_description");
        public static DisplayString Settings => LazyManager<LocaleManager>.Current.Locale.GetString("base/settings");
        public static DisplayString SettlementDisallowsThis => LazyManager<LocaleManager>.Current.Locale.GetString("base/settlement_disallows_this");
        public static DisplayString SettlementType => LazyManager<LocaleManager>.Current.Locale.GetString("base/settlement_type");
        public static DisplayString Shadows => LazyManager<LocaleManager>.Current.Locale.GetString("base/shadows");
        public static DisplayString ShadowsSettingDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/shadows_setting_description");
        public static DisplayString Share => LazyManager<LocaleManager>.Current.Locale.GetString("base/share");
        public static DisplayString ShouldBeAttachedToStorage => LazyManager<LocaleManager>.Current.Locale.GetString("base/should_be_attached_to_storage");
        public static DisplayString Signal => LazyManager<LocaleManager>.Current.Locale.GetString("base/signal");
        public static DisplayString SignalInfo => LazyManager<LocaleManager>.Current.Locale.GetString("base/signal_info");
        public static DisplayString Signals => LazyManager<LocaleManager>.Current.Locale.GetString("base/signals");
        /// <summary>
        /// The four signal-tool distance labels cover next and previous crossed with signal and
        /// intersection. Each name pairs with exactly one key of the same words, for example
        /// RailSignalBuilderToolPreviousIntersectionDistance reads
        /// "base/rail_signal_builder_tool_previous_intersection_distance".
        /// </summary>
        public static DisplayString RailSignalBuilderToolNextSignalDistance => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_signal_builder_tool_next_signal_distance");
        public static DisplayString RailSignalBuilderToolPreviousSignalDistance => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_signal_builder_tool_previous_signal_distance");
        public static DisplayString RailSignalBuilderToolNextIntersectionDistance => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_signal_builder_tool_next_intersection_distance");
        public static DisplayString RailSignalBuilderToolPreviousIntersectionDistance => LazyManager<LocaleManager>.Current.Locale.GetString("base/rail_signal_builder_tool_previous_intersection_distance");
        public static DisplayString SizeSettingBig => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_setting_big");
        public static DisplayString SizeSettingNormal => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_setting_normal");
        public static DisplayString SizeSettingSmall => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_setting_small");
        public static DisplayString SizeSettingVeryBig => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_setting_very_big");
        public static DisplayString SizeSettingVerySmall => LazyManager<LocaleManager>.Current.Locale.GetString("base/size_setting_very_small");
        public static DisplayString SkipCurrentOrder => LazyManager<LocaleManager>.Current.Locale.GetString("base/skip_current_order");
        public static DisplayString SortRowsTooltip => LazyManager<LocaleManager>.Current.Locale.GetString("base/sort_rows_tooltip");
        /// <summary>
        /// SortBy and its three options, size, name and price, each read a separate key. SortBy
        /// carries no suffix, so "base/sort_by" and "base/sort_by_name" are distinct entries that
        /// must both be present for both accessors to return text.
        /// </summary>
        public static DisplayString SortBy => LazyManager<LocaleManager>.Current.Locale.GetString("base/sort_by");
        public static DisplayString SortBySize => LazyManager<LocaleManager>.Current.Locale.GetString("base/sort_by_size");
        public static DisplayString SortByName => LazyManager<LocaleManager>.Current.Locale.GetString("base/sort_by_name");
        public static DisplayString SortByPrice => LazyManager<LocaleManager>.Current.Locale.GetString("base/sort_by_price");
        public static DisplayString SpecifySaveName => LazyManager<LocaleManager>.Current.Locale.GetString("base/specify_save_name");
        public static DisplayString Speed => LazyManager<LocaleManager>.Current.Locale.GetString("base/speed");
        public static DisplayString SpeedIsLimited => LazyManager<LocaleManager>.Current.Locale.GetString("base/speed_is_limited");
        /// <summary>
        /// PowerIsLimited is placed next to SpeedIsLimited, away from its alphabetical spot. It
        /// reads "base/power_is_limited" independently of its neighbour.
        /// </summary>
        public static DisplayString PowerIsLimited => LazyManager<LocaleManager>.Current.Locale.GetString("base/power_is_limited");
        public static DisplayString StartGame => LazyManager<LocaleManager>.Current.Locale.GetString("base/start_game");
        public static DisplayString StartNewResearch => LazyManager<LocaleManager>.Current.Locale.GetString("base/start_new_research");
        public static DisplayString StartNewResearchWarning => LazyManager<LocaleManager>.Current.Locale.GetString("base/start_new_research_warning");
        public static DisplayString StationOperationFineWarning => LazyManager<LocaleManager>.Current.Locale.GetString("base/station_operation_fine_warning");
        public static DisplayString Stations => LazyManager<LocaleManager>.Current.Locale.GetString("base/stations");
        public static DisplayString Stats => LazyManager<LocaleManager>.Current.Locale.GetString("base/stats");
        public static DisplayString Steam => LazyManager<LocaleManager>.Current.Locale.GetString("base/steam");
        public static DisplayString Storages => LazyManager<LocaleManager>.Current.Locale.GetString("base/storages");
        public static DisplayString SwitchedOff => LazyManager<LocaleManager>.Current.Locale.GetString("base/switched_off");
        /// <summary>
        /// TargetFps writes the abbreviation in mixed case, while ToggleUIHotkey below writes it in
        /// capitals. Both fold to one lowercase word in the key, giving "target_fps" and
        /// "toggle_ui_hotkey".
        /// </summary>
        public static DisplayString TargetFps => LazyManager<LocaleManager>.Current.Locale.GetString("base/target_fps");
        public static DisplayString TaskRefit => LazyManager<LocaleManager>.Current.Locale.GetString("base/task_refit");
        public static DisplayString TaskRefitDescription => LazyManager<LocaleManager>.Current.Locale.GetString("base/task_refit_description");
        public static DisplayString TaskRefitStatus => LazyManager<LocaleManager>.Current.Locale.GetString("base/task_refit_status");
        public static DisplayString TemporaryUnavailable => LazyManager<LocaleManager>.Current.Locale.GetString("base/temporary_unavailable");
        /// <summary>
        /// "Tiltshift" is treated as one word in all four tilt-shift entries, giving keys such as
        /// "base/tiltshift_preset_strong" rather than "tilt_shift".
        /// </summary>
        public static DisplayString TiltshiftEffect => LazyManager<LocaleManager>.Current.Locale.GetString("base/tiltshift_effect");
        public static DisplayString TiltshiftPresetDefault => LazyManager<LocaleManager>.Current.Locale.GetString("base/tiltshift_preset_default");
        public static DisplayString TiltshiftPresetNone => LazyManager<LocaleManager>.Current.Locale.GetString("base/tiltshift_preset_none");
        public static DisplayString TiltshiftPresetStrong => LazyManager<LocaleManager>.Current.Locale.GetString("base/tiltshift_preset_strong");
        public static DisplayString ToggleEngine => LazyManager<LocaleManager>.Current.Locale.GetString("base/toggle_engine");
        public static DisplayString ToggleUIHotkey => LazyManager<LocaleManager>.Current.Locale.GetString("base/toggle_ui_hotkey");
        public static DisplayString ToggleView => LazyManager<LocaleManager>.Current.Locale.GetString("base/toggle_view");
        public static DisplayString Ton => LazyManager<LocaleManager>.Current.Locale.GetString("base/ton");
        /// <summary>
        /// Toolbar labels nest category and subcategory in both the name and the key.
        /// ToolbarIndustryFlipConveyors reads "base/toolbar_industry_flip_conveyors", and
        /// ToolbarElectricityPowerPlants reads "base/toolbar_electricity_power_plants".
        /// </summary>
        public static DisplayString ToolbarBulldoze => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_bulldoze");
        public static DisplayString ToolbarConveyors => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_conveyors");
        public static DisplayString ToolbarConveyorsDevices => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_conveyors_devices");
        public static DisplayString ToolbarElectricity => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_electricity");
        public static DisplayString ToolbarElectricityPoles => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_electricity_poles");
        public static DisplayString ToolbarElectricityPowerPlants => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_electricity_power_plants");
        public static DisplayString ToolbarIndustry => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry");
        public static DisplayString ToolbarIndustryConveyors => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry_conveyors");
        public static DisplayString ToolbarIndustryFactories => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry_factories");
        public static DisplayString ToolbarIndustryFlipConveyors => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry_flip_conveyors");
        public static DisplayString ToolbarIndustryLabs => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry_labs");
        public static DisplayString ToolbarIndustryMining => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry_mining");
        public static DisplayString ToolbarIndustryWarehouses => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_industry_warehouses");
        /// <summary>
        /// The compiler checks property names at every call site but cannot check key strings.
        /// Renaming a key therefore has to be done both in the locale data and in the matching
        /// string here, since a mismatch still builds and only shows up when the text is looked up.
        /// </summary>
        public static DisplayString ToolbarRails => LazyManager<LocaleManager>.Current.Locale.GetString("base/toolbar_rails");
    }
}
