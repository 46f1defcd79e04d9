/*
 * Exposes localized interface text as static properties on S, one property per translation key.
 * The keys cover cargo labels, settings, difficulty options, holiday lighting tools, camera
 * bookmarks, vehicle wear and servicing, and analytics. Every property is expression-bodied, so
 * each read goes through LazyManager to the current LocaleManager, takes its Locale, and calls
 * GetString with a fixed key that begins with "base/". Nothing is stored between reads, so a
 * property resolves against whatever Current.Locale returns at the moment it is read. The
 * properties do not depend on one another, so their order in the class has no effect.
 */
using System.CodeDom.Compiler;

namespace QuateRel;

/// <summary>
/// Strings
/// </summary>
public static partial class S
{

	/// <summary>
	/// Each key is "base/" followed by the property name in snake case, so Recipe maps to
	/// "base/recipe" and EnableCloudSync maps to "base/enable_cloud_sync". The key is a plain
	/// string literal. Renaming the property leaves the key unchanged. Editing the literal changes
	/// which entry is looked up, and the compiler cannot check that the new key exists in any
	/// locale.
	/// </summary>
	public static DisplayString Recipe => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/recipe");
	/// <summary>
	/// Reading this property again after Current.Locale changes returns text from the new locale.
	/// If the returned DisplayString is copied into a field, that copy stays tied to the locale
	/// that was active when it was read. Every read repeats the manager and locale lookups, so
	/// reading inside a loop repeats that work on each pass.
	/// </summary>
	public static DisplayString EnableCloudSync => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/enable_cloud_sync");
	/// <summary>
	/// CargoFrom, CargoTo and CargoToFrom are three separate keys. The combined
	/// "base/cargo_to_from" text is its own entry and is not assembled from the other two, so each
	/// of the three needs its own translation.
	/// </summary>
	public static DisplayString CargoFrom => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cargo_from");
	public static DisplayString CargoTo => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cargo_to");
	/// <summary>
	/// The combined direction label has its own key, "cargo_to_from", rather than being built from
	/// the two single-direction strings around it.
	/// </summary>
	public static DisplayString CargoToFrom => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cargo_to_from");
	public static DisplayString CargoOther => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cargo_other");
	public static DisplayString CargoDestinationWarning => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cargo_destination_warning");
	/// <summary>
	/// AddToFavorites and RemoveFromFavorites form a pair. Nothing in this class chooses between
	/// them, so whoever reads them decides which one fits the current favorite state.
	/// </summary>
	public static DisplayString AddToFavorites => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/add_to_favorites");
	public static DisplayString RemoveFromFavorites => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/remove_from_favorites");
	public static DisplayString StationRemoved => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/station_removed");
	/// <summary>
	/// A setting label and its description share a key stem, and the description key adds
	/// "_description". Here "base/setting_force_software_cursor" is paired with
	/// "base/setting_force_software_cursor_description".
	/// </summary>
	public static DisplayString SettingForceSoftwareCursor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/setting_force_software_cursor");
	public static DisplayString SettingForceSoftwareCursorDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/setting_force_software_cursor_description");
	/// <summary>
	/// Each capital letter starts a new snake-case word, so "And" in the property name becomes
	/// "_and_" in "base/budget_item_passengers_and_mail".
	/// </summary>
	public static DisplayString BudgetItemPassengersAndMail => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_passengers_and_mail");
	public static DisplayString SettingReduceWhiteMode => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/setting_reduce_white_mode");
	/// <summary>
	/// SettingsAccessibility and SettingsOther use the plural "settings_" prefix, while individual
	/// options such as SettingReduceWhiteMode use the singular "setting_". Copying a prefix from a
	/// neighboring line therefore needs care.
	/// </summary>
	public static DisplayString SettingsAccessibility => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_accessibility");
	public static DisplayString SettingsOther => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_other");
	/// <summary>
	/// The Pascal-case words map one by one, so CopyVehicleMultipleModeHint resolves to
	/// "base/copy_vehicle_multiple_mode_hint".
	/// </summary>
	public static DisplayString CopyVehicleMultipleModeHint => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/copy_vehicle_multiple_mode_hint");
	public static DisplayString VehicleLiveryDefaultDisplayName => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_livery_default_display_name");
	public static DisplayString VehicleLiveryPickerTooltip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_livery_picker_tooltip");
	public static DisplayString SettingsKeyMappingsCustomLayout => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_key_mappings_custom_layout");
	/// <summary>
	/// This heading key begins with "difficulty_settings_" (plural), while the option keys below
	/// begin with "difficulty_setting_" (singular).
	/// </summary>
	public static DisplayString DifficultySettingsModes => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_settings_modes");
	/// <summary>
	/// Each difficulty option from here through DemandsNeverClose comes as a label plus a matching
	/// "_description" key. Adding a new option in the same style takes two properties and two
	/// locale entries.
	/// </summary>
	public static DisplayString DifficultySettingDepositsNeverDeplete => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_deposits_never_deplete");
	public static DisplayString DifficultySettingDepositsNeverDepleteDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_deposits_never_deplete_description");
	public static DisplayString DifficultySettingInfiniteMoney => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_infinite_money");
	public static DisplayString DifficultySettingInfiniteMoneyDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_infinite_money_description");
	public static DisplayString DifficultySettingAllResearchCompleted => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_all_research_completed");
	public static DisplayString DifficultySettingAllResearchCompletedDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_all_research_completed_description");
	public static DisplayString DifficultySettingDisableTrainsTurnAround => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_disable_trains_turn_around");
	public static DisplayString DifficultySettingDisableTrainsTurnAroundDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_disable_trains_turn_around_description");
	/// <summary>
	/// The description key only appends "_description" to the label key, giving
	/// "base/difficulty_setting_should_research_light_signals_description".
	/// </summary>
	public static DisplayString DifficultySettingShouldResearchLightSignals => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_should_research_light_signals");
	public static DisplayString DifficultySettingShouldResearchLightSignalsDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_should_research_light_signals_description");
	/// <summary>
	/// "base/cheats" has no group prefix. It sits among the difficulty options only by its position
	/// in the class, and that position has no effect on lookup.
	/// </summary>
	public static DisplayString Cheats => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cheats");
	public static DisplayString DifficultySettingDemandsNeverClose => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_demands_never_close");
	public static DisplayString DifficultySettingDemandsNeverCloseDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_demands_never_close_description");
	/// <summary>
	/// The holiday lighting strings run from here through XmasToolAttachToBuildings, and every key
	/// begins with "xmas_".
	/// </summary>
	public static DisplayString XmasHolidayCheer => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_holiday_cheer");
	public static DisplayString Undo => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/undo");
	public static DisplayString XmasToolStringLights => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_string_lights");
	public static DisplayString XmasToolNeon => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_neon");
	/// <summary>
	/// The property name repeats the group word, so the key does too: "base/xmas_tool_xmas".
	/// </summary>
	public static DisplayString XmasToolXmas => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_xmas");
	public static DisplayString XmasToolChasing => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_chasing");
	public static DisplayString XmasToolStatic => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_static");
	public static DisplayString XmasToolCozy => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_cozy");
	/// <summary>
	/// Rgb is written as one capitalized word in the property name, so it maps to the single
	/// lowercase word "rgb" with no underscores between the letters.
	/// </summary>
	public static DisplayString XmasToolRgb => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_rgb");
	public static DisplayString XmasToolColorful => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_colorful");
	/// <summary>
	/// The trailing digit is separated by an underscore, so XmasIntroWindowTitle1 maps to
	/// "base/xmas_intro_window_title_1". The number is part of the fixed key, not an index
	/// parameter. A third title would need a new property and a new locale entry.
	/// </summary>
	public static DisplayString XmasIntroWindowTitle1 => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_intro_window_title_1");
	public static DisplayString XmasIntroWindowTitle2 => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_intro_window_title_2");
	/// <summary>
	/// The three intro texts are independent keys ending in _1, _2 and _3. Nothing here iterates
	/// over them or checks that their count matches the two titles.
	/// </summary>
	public static DisplayString XmasIntroWindowText1 => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_intro_window_text_1");
	public static DisplayString XmasIntroWindowText2 => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_intro_window_text_2");
	public static DisplayString XmasIntroWindowText3 => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_intro_window_text_3");
	/// <summary>
	/// XmasToolColors (plural, "xmas_tool_colors") and XmasToolColorN (singular with "_n") are
	/// different keys, even though the names look alike.
	/// </summary>
	public static DisplayString XmasToolColors => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_colors");
	public static DisplayString XmasToolTubeColor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_tube_color");
	public static DisplayString XmasToolLightType => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_light_type");
	public static DisplayString XmasToolStraightWire => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_straight_wire");
	public static DisplayString XmasToolBlinking => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_blinking");
	public static DisplayString XmasHappyHolidays => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_happy_holidays");
	/// <summary>
	/// The trailing "N" maps to "_n", giving "base/xmas_tool_color_n". The property takes no
	/// argument, so any number shown with this text has to be supplied by the code that reads it.
	/// </summary>
	public static DisplayString XmasToolColorN => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_color_n");
	/// <summary>
	/// Like XmasToolColorN, this key ends in "_n" and the property takes no argument.
	/// </summary>
	public static DisplayString XmasToolPhaseN => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_phase_n");
	public static DisplayString XmasToolBroken => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_broken");
	public static DisplayString XmasToolSpectre => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_spectre");
	public static DisplayString XmasToolAttachToBuildings => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/xmas_tool_attach_to_buildings");
	/// <summary>
	/// The camera bookmark strings run from here through CameraNoBookmark. They pair a settings
	/// heading with set and go-to hotkey labels and two status messages.
	/// </summary>
	public static DisplayString SettingsCameraBookmarksHotkeys => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_camera_bookmarks_hotkeys");
	public static DisplayString CameraSetBookmarkHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/camera_set_bookmark_hotkey");
	public static DisplayString CameraGoToBookmarkHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/camera_go_to_bookmark_hotkey");
	/// <summary>
	/// CameraBookmarkAdded and CameraNoBookmark are separate status texts. Nothing in this class
	/// chooses between them.
	/// </summary>
	public static DisplayString CameraBookmarkAdded => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/camera_bookmark_added");
	public static DisplayString CameraNoBookmark => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/camera_no_bookmark");
	/// <summary>
	/// Protip20 maps to "base/protip_20" by the same digit rule as the intro window keys.
	/// </summary>
	public static DisplayString Protip20 => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/protip_20");
	public static DisplayString SettingsWindowsHotkeys => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_windows_hotkeys");
	/// <summary>
	/// PackMissing and Experimental are standalone keys with no paired description property in this
	/// class.
	/// </summary>
	public static DisplayString PackMissing => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pack_missing");
	public static DisplayString Experimental => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/experimental");
	public static DisplayString BuilderWindowHintServicePrice => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/builder_window_hint_service_price");
	/// <summary>
	/// DayAgo ("base/day_ago") and DaysAgo ("base/days_ago") are singular and plural variants.
	/// Nothing here selects one based on a count.
	/// </summary>
	public static DisplayString DayAgo => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/day_ago");
	public static DisplayString DaysAgo => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/days_ago");
	/// <summary>
	/// DaysShort, MonthsShort and YearsShort are spread across the class instead of grouped, but
	/// they follow the same key rule: "base/days_short", "base/months_short" and
	/// "base/years_short".
	/// </summary>
	public static DisplayString DaysShort => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/days_short");
	/// <summary>
	/// Depot and garage each have a header and a text key. The four entries are independent, so
	/// changing the depot pair leaves the garage pair untouched.
	/// </summary>
	public static DisplayString DeadDepotPlaceholderHeader => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/dead_depot_placeholder_header");
	public static DisplayString DeadDepotPlaceholderText => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/dead_depot_placeholder_text");
	public static DisplayString DeadGaragePlaceholderHeader => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/dead_garage_placeholder_header");
	public static DisplayString DeadGaragePlaceholderText => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/dead_garage_placeholder_text");
	/// <summary>
	/// The notification message appears before its title here. That order has no effect, since each
	/// property looks up its own key on its own.
	/// </summary>
	public static DisplayString ExcessiveWearNotificationMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/excessive_wear_notification_message");
	public static DisplayString ExcessiveWearNotificationTitle => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/excessive_wear_notification_title");
	/// <summary>
	/// ExcessiveWearWarnings is a separate key from the notification message and title above it.
	/// </summary>
	public static DisplayString ExcessiveWearWarnings => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/excessive_wear_warnings");
	public static DisplayString MonthsShort => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/months_short");
	/// <summary>
	/// The vehicle wear strings run from here through YearsShort, mixing labels, condition grades,
	/// effects and service interval options.
	/// </summary>
	public static DisplayString PowerIsLimitedDueToWear => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/power_is_limited_due_to_wear");
	/// <summary>
	/// Reliability ("base/reliability") and VehicleWearReliability
	/// ("base/vehicle_wear_reliability") are two different keys, so translating one does not cover
	/// the other.
	/// </summary>
	public static DisplayString Reliability => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/reliability");
	public static DisplayString ReplacementHintReason => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/replacement_hint_reason");
	public static DisplayString ServiceHintReason => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/service_hint_reason");
	/// <summary>
	/// Superseded maps to "base/superseded" and carries no wear prefix, although it sits among the
	/// wear strings.
	/// </summary>
	public static DisplayString Superseded => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/superseded");
	public static DisplayString VehicleCondition => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_condition");
	public static DisplayString VehicleWear => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear");
	/// <summary>
	/// VehicleWearAge resolves to "base/vehicle_wear_age" and shares the "vehicle_wear_" prefix
	/// with the rest of this group.
	/// </summary>
	public static DisplayString VehicleWearAge => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_age");
	/// <summary>
	/// The five condition keys run alphabetically here, not in severity order: bad, good, normal,
	/// very bad, very good. The class holds no mapping from a condition value to these properties.
	/// </summary>
	public static DisplayString VehicleWearConditionBad => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_condition_bad");
	public static DisplayString VehicleWearConditionGood => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_condition_good");
	public static DisplayString VehicleWearConditionNormal => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_condition_normal");
	public static DisplayString VehicleWearConditionVeryBad => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_condition_very_bad");
	public static DisplayString VehicleWearConditionVeryGood => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_condition_very_good");
	/// <summary>
	/// The three effect keys share the prefix "vehicle_wear_effect_". VehicleWearEffectReducedPower
	/// and the earlier PowerIsLimitedDueToWear are separate entries.
	/// </summary>
	public static DisplayString VehicleWearEffectDecreasedWearRate => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_effect_decreased_wear_rate");
	public static DisplayString VehicleWearEffectIncreasedWearRate => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_effect_increased_wear_rate");
	public static DisplayString VehicleWearEffectReducedPower => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_effect_reduced_power");
	public static DisplayString VehicleWearPopupSummary => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_popup_summary");
	public static DisplayString VehicleWearReliability => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_reliability");
	/// <summary>
	/// The service interval label has two description keys. The general one adds "_description",
	/// and the never option adds "_description_never", giving
	/// "base/vehicle_wear_service_interval_description_never".
	/// </summary>
	public static DisplayString VehicleWearServiceInterval => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval");
	public static DisplayString VehicleWearServiceIntervalDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval_description");
	public static DisplayString VehicleWearServiceIntervalDescriptionNever => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval_description_never");
	/// <summary>
	/// The interval options appear here alphabetically (frequent, never, normal, placeholder,
	/// rare), not in frequency order.
	/// </summary>
	public static DisplayString VehicleWearServiceIntervalFrequent => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval_frequent");
	public static DisplayString VehicleWearServiceIntervalNever => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval_never");
	public static DisplayString VehicleWearServiceIntervalNormal => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval_normal");
	public static DisplayString VehicleWearServiceIntervalPlaceholder => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval_placeholder");
	public static DisplayString VehicleWearServiceIntervalRare => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_service_interval_rare");
	/// <summary>
	/// VehicleWearServicesPerformed and VehicleWearSetServiceInterval both use the "vehicle_wear_"
	/// prefix; the second is a separate key from the interval option labels above.
	/// </summary>
	public static DisplayString VehicleWearServicesPerformed => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_services_performed");
	public static DisplayString VehicleWearSetServiceInterval => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_wear_set_service_interval");
	/// <summary>
	/// The tooltip key adds "_tooltip" to the label key, so
	/// "base/vehicle_window_schedule_force_service" is paired with
	/// "base/vehicle_window_schedule_force_service_tooltip".
	/// </summary>
	public static DisplayString VehicleWindowScheduleForceService => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_force_service");
	public static DisplayString VehicleWindowScheduleForceServiceTooltip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_force_service_tooltip");
	public static DisplayString YearsShort => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/years_short");
	/// <summary>
	/// The analytics strings run from here through the data deletion button. They pair an opt-out
	/// label with its description, and a deletion request label with a separate button label ending
	/// in "_button".
	/// </summary>
	public static DisplayString SettingsAnalyticsOptOut => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_analytics_opt_out");
	public static DisplayString SettingsAnalyticsOptOutDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_analytics_opt_out_description");
	public static DisplayString SettingsAnalyticsPrivacyPolicy => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_analytics_privacy_policy");
	/// <summary>
	/// The deletion request label and the deletion button label are separate keys, so each can be
	/// translated independently.
	/// </summary>
	public static DisplayString SettingsAnalyticsRequestDataDeletion => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_analytics_request_data_deletion");
	public static DisplayString SettingsAnalyticsRequestDataDeletionButton => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/settings_analytics_request_data_deletion_button");
	/// <summary>
	/// Unlike the difficulty options above, this option has no "_description" partner in this
	/// class.
	/// </summary>
	public static DisplayString DifficultySettingVehicleWear => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_vehicle_wear");
	/// <summary>
	/// The five reliability grade keys also run alphabetically: high, low, normal, very high, very
	/// low. Nothing here maps a grade value to one of them.
	/// </summary>
	public static DisplayString ReliabilityGradeHigh => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/reliability_grade_high");
	public static DisplayString ReliabilityGradeLow => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/reliability_grade_low");
	public static DisplayString ReliabilityGradeNormal => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/reliability_grade_normal");
	public static DisplayString ReliabilityGradeVeryHigh => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/reliability_grade_very_high");
	public static DisplayString ReliabilityGradeVeryLow => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/reliability_grade_very_low");
	/// <summary>
	/// The key keeps the singular "setting" word: "base/replacement_setting_wear_threshold".
	/// </summary>
	public static DisplayString ReplacementSettingWearThreshold => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/replacement_setting_wear_threshold");
	/// <summary>
	/// PauseAction and ResumeAction are a pair. Nothing in this class chooses which one to show.
	/// </summary>
	public static DisplayString PauseAction => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pause_action");
	public static DisplayString ResumeAction => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/resume_action");
	/// <summary>
	/// Each of the three depot behaviors has a label and a "_description" key under the prefix
	/// "vehicle_window_schedule_depot_behavior_". For example, IfRequired maps to
	/// "..._if_required".
	/// </summary>
	public static DisplayString VehicleWindowScheduleDepotBehaviorIfRequired => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_depot_behavior_if_required");
	public static DisplayString VehicleWindowScheduleDepotBehaviorIfRequiredDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_depot_behavior_if_required_description");
	/// <summary>
	/// AlwaysVisit maps to "base/vehicle_window_schedule_depot_behavior_always_visit", with its
	/// description key directly below.
	/// </summary>
	public static DisplayString VehicleWindowScheduleDepotBehaviorAlwaysVisit => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_depot_behavior_always_visit");
	public static DisplayString VehicleWindowScheduleDepotBehaviorAlwaysVisitDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_depot_behavior_always_visit_description");
	/// <summary>
	/// AlwaysService maps to "base/vehicle_window_schedule_depot_behavior_always_service", and its
	/// description key ends the list.
	/// </summary>
	public static DisplayString VehicleWindowScheduleDepotBehaviorAlwaysService => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_depot_behavior_always_service");
	public static DisplayString VehicleWindowScheduleDepotBehaviorAlwaysServiceDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/vehicle_window_schedule_depot_behavior_always_service_description");
}
