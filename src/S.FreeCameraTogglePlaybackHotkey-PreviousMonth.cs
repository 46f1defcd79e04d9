/*
 * Maps a fixed set of interface texts to static properties of S, each returning a DisplayString
 * for one "base/..." key. Every read runs the same chain: LazyManager<LocaleManager>.Current, then
 * its Locale, then GetString with the key literal. The class holds no fields, so the only shared
 * state is whichever locale manager LazyManager hands back. The properties are independent of each
 * other and can be read in any order or not at all.
 */
namespace QuateRel {
    public static partial class S {
        /// <summary>
        /// Every property in this class repeats one pattern. The getter asks LazyManager for the
        /// current LocaleManager, takes its Locale, and looks the key up on each read. Nothing is
        /// cached, so a reader always gets text from whatever locale is current at that moment. A
        /// caller that keeps the returned DisplayString keeps text from the locale it was read
        /// under.
        /// </summary>
        public static DisplayString FreeCameraTogglePlaybackHotkey { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_toggle_playback_hotkey"); } }
        /// <summary>
        /// The key string, not the property name, ties this entry to the translation data. Renaming
        /// the C# property only changes callers. Changing the literal changes which entry is looked
        /// up.
        /// </summary>
        public static DisplayString From { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/from"); } }
        /// <summary>
        /// Keys follow one scheme: the "base/" prefix, then the property name in lower snake_case,
        /// with word breaks where the PascalCase name has capitals. For example, FundNewBuildings
        /// maps to "base/fund_new_buildings". A new entry should keep that mapping so the name and
        /// key can be found from each other.
        /// </summary>
        public static DisplayString Ft { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/ft"); } }
        /// <summary>
        /// Fullscreen has no inner capital, so it maps to a single word with no underscore,
        /// "base/fullscreen". Writing it as "full_screen" would point at a different entry.
        /// </summary>
        public static DisplayString Fullscreen { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/fullscreen"); } }
        /// <summary>
        /// FundNewBuildings and NewBuildings further down read two separate keys,
        /// "base/fund_new_buildings" and "base/new_buildings". A shared ending does not make one
        /// lookup reuse the other's text, so each needs its own entry in the data.
        /// </summary>
        public static DisplayString FundNewBuildings { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/fund_new_buildings"); } }
        /// <summary>
        /// Game, GameSaving and GameSettings share the "game" start only by spelling. Each getter
        /// passes its whole literal, so changing the "base/game" literal leaves the longer keys
        /// untouched.
        /// </summary>
        public static DisplayString Game { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game"); } }
        /// <summary>
        /// GameSaving keeps the -ing form in the key, "base/game_saving", exactly as the name is
        /// spelled. The scheme changes case and adds underscores but does not change word forms.
        /// </summary>
        public static DisplayString GameSaving { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_saving"); } }
        /// <summary>
        /// The bare "base/game_settings" key is an entry of its own beside the keys that extend it.
        /// It is not a header that the tab or option keys below are read through.
        /// </summary>
        public static DisplayString GameSettings { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings"); } }
        /// <summary>
        /// The GameSettings entries share the "base/game_settings_" prefix. The tab labels end in
        /// "_tab", and the mods search and toggle-all keys extend the mods prefix.
        /// </summary>
        public static DisplayString GameSettingsDifficultyTab { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_difficulty_tab"); } }
        /// <summary>
        /// Every key is a string literal, so the compiler cannot check it against the translation
        /// data. A typo such as "base/game_settings_genral_tab" still builds, and the mismatch can
        /// only show when the getter runs.
        /// </summary>
        public static DisplayString GameSettingsGeneralTab { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_general_tab"); } }
        /// <summary>
        /// Lakes, Mountains and Plants are plain labels under the same prefix. GameSettingsLakes
        /// reads "base/game_settings_lakes", and nothing in the getter ties it to a tab or to any
        /// setting value.
        /// </summary>
        public static DisplayString GameSettingsLakes { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_lakes"); } }
        public static DisplayString GameSettingsModsTab { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_mods_tab"); } }
        public static DisplayString GameSettingsModsSearch { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_mods_search"); } }
        /// <summary>
        /// GameSettingsModsToggleAll maps to "base/game_settings_mods_toggle_all". Toggle and All
        /// each get their own segment, so a key written with "toggleall" would miss.
        /// </summary>
        public static DisplayString GameSettingsModsToggleAll { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_mods_toggle_all"); } }
        public static DisplayString GameSettingsMountains { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_mountains"); } }
        public static DisplayString GameSettingsPlants { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_plants"); } }
        /// <summary>
        /// GameSettingsRegionSize becomes "base/game_settings_region_size". Each capital starts a
        /// new word, so RegionSize adds two words, not one.
        /// </summary>
        public static DisplayString GameSettingsRegionSize { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_region_size"); } }
        public static DisplayString GameSettingsResearchDifficulty { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_research_difficulty"); } }
        public static DisplayString GameSettingsWorldTab { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_settings_world_tab"); } }
        /// <summary>
        /// "UI" in the name becomes "ui" in the key, as one word:
        /// "base/game_ui_error_tooltip_header". Runs of capitals are not split letter by letter.
        /// </summary>
        public static DisplayString GameUIErrorTooltipHeader { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/game_ui_error_tooltip_header"); } }
        /// <summary>
        /// Gasoline is a single word with nothing before it but "base/". Like every entry here it
        /// is a get-only property, so S offers no way to replace the text for one key.
        /// </summary>
        public static DisplayString Gasoline { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/gasoline"); } }
        /// <summary>
        /// The GoalWindow entries share the "base/goal_window_" prefix, one key per goal field
        /// shown.
        /// </summary>
        public static DisplayString GoalWindowActionButton { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/goal_window_action_button"); } }
        /// <summary>
        /// GoalWindowMoney and the other goal field keys are labels only. None of these getters
        /// takes a goal or its values, so any number shown beside them has to come from the caller.
        /// </summary>
        public static DisplayString GoalWindowMoney { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/goal_window_money"); } }
        /// <summary>
        /// GoalWindowRealtime keeps "realtime" as one word because the name has no capital at
        /// "time". "base/goal_window_real_time" would be a different key.
        /// </summary>
        public static DisplayString GoalWindowRealtime { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/goal_window_realtime"); } }
        public static DisplayString GoalWindowRegions { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/goal_window_regions"); } }
        public static DisplayString GoalWindowTrains { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/goal_window_trains"); } }
        public static DisplayString GoalWindowTrucks { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/goal_window_trucks"); } }
        public static DisplayString GoalWindowYears { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/goal_window_years"); } }
        /// <summary>
        /// GotIt maps to "base/got_it". Short words still get their own segment, so a phrase of two
        /// short words splits exactly like a longer one.
        /// </summary>
        public static DisplayString GotIt { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/got_it"); } }
        /// <summary>
        /// The five Grade entries are five independent keys. Any ordering among them, from very low
        /// to very high, is not expressed here.
        /// </summary>
        public static DisplayString GradeHigh { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/grade_high"); } }
        public static DisplayString GradeLow { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/grade_low"); } }
        public static DisplayString GradeNormal { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/grade_normal"); } }
        public static DisplayString GradeVeryHigh { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/grade_very_high"); } }
        public static DisplayString GradeVeryLow { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/grade_very_low"); } }
        /// <summary>
        /// Nothing here relates GreedyMode to PreciseMode or to any other mode key. Each read
        /// returns only the entry for its own literal, "base/greedy_mode".
        /// </summary>
        public static DisplayString GreedyMode { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/greedy_mode"); } }
        public static DisplayString HeadingTo { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/heading_to"); } }
        /// <summary>
        /// HighDemand, LowDemand, MediumDemand, MaximumDemand and MinimumDemand are five keys
        /// ending in "_demand". They are spread through the list by name, and no getter maps a
        /// demand level to one of them.
        /// </summary>
        public static DisplayString HighDemand { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/high_demand"); } }
        public static DisplayString History { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/history"); } }
        public static DisplayString HoldToPickMany { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/hold_to_pick_many"); } }
        public static DisplayString Hotkey { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/hotkey"); } }
        /// <summary>
        /// HoursShort and MinutesShort end in "_short" and are separate from NMinutes. These
        /// getters take no arguments, so a caller building a duration picks the key itself.
        /// </summary>
        public static DisplayString HoursShort { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/hours_short"); } }
        public static DisplayString Hp { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/hp"); } }
        public static DisplayString ImLost { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/im_lost"); } }
        public static DisplayString Imperial { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/imperial"); } }
        /// <summary>
        /// InDepot, MovingToDepot and PendingReleaseFromDepot each have their own key. No getter
        /// takes a vehicle or a state, so choosing which of these to show happens in the caller.
        /// </summary>
        public static DisplayString InDepot { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/in_depot"); } }
        public static DisplayString IndividualRoute { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/individual_route"); } }
        public static DisplayString Insert { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/insert"); } }
        public static DisplayString ItemsTransferred { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/items_transferred"); } }
        /// <summary>
        /// JustNow, MinuteAgo and MinutesAgo are three separate keys. How recent a time must be to
        /// use "base/just_now" instead of a minutes key is not decided here.
        /// </summary>
        public static DisplayString JustNow { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/just_now"); } }
        /// <summary>
        /// The Key entries give display names for inputs, under the "base/key_" prefix. They supply
        /// text only and do not bind any input.
        /// </summary>
        public static DisplayString KeyLmb { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/key_lmb"); } }
        /// <summary>
        /// KeyReturn reads "base/key_return". The part after "key_" follows the usual split, so
        /// KeyScrollWheel becomes "base/key_scroll_wheel", not "key_scrollwheel".
        /// </summary>
        public static DisplayString KeyReturn { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/key_return"); } }
        public static DisplayString KeyRmb { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/key_rmb"); } }
        public static DisplayString KeyScrollWheel { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/key_scroll_wheel"); } }
        public static DisplayString KeySpace { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/key_space"); } }
        public static DisplayString Km { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/km"); } }
        public static DisplayString Kmh { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/kmh"); } }
        public static DisplayString Kw { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/kw"); } }
        /// <summary>
        /// The Lab state entries each end in "_state", and each key maps to its own entry.
        /// </summary>
        public static DisplayString LabIdleState { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lab_idle_state"); } }
        /// <summary>
        /// The words between "lab_" and "_state" come straight from the name.
        /// LabResearchInProgressState gives "base/lab_research_in_progress_state", with In as its
        /// own word.
        /// </summary>
        public static DisplayString LabResearchCompletedState { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lab_research_completed_state"); } }
        public static DisplayString LabResearchInProgressState { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lab_research_in_progress_state"); } }
        public static DisplayString LabResearchPausedState { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lab_research_paused_state"); } }
        /// <summary>
        /// LabStartNewResearch shares the "lab_" start but has no "_state" ending, so it is a plain
        /// label key and not one of the state entries.
        /// </summary>
        public static DisplayString LabStartNewResearch { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lab_start_new_research"); } }
        public static DisplayString LabWaitingForResourcesState { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lab_waiting_for_resources_state"); } }
        /// <summary>
        /// LabsActive starts with "labs_", not "lab_", because the name is plural. A search for
        /// keys starting with "base/lab_" misses it.
        /// </summary>
        public static DisplayString LabsActive { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/labs_active"); } }
        public static DisplayString LandscapeShadows { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/landscape_shadows"); } }
        public static DisplayString Language { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/language"); } }
        /// <summary>
        /// Digits stay in place in both the name and the key, so Last30Days maps to
        /// "base/last_30_days", with an underscore on each side of the number.
        /// </summary>
        public static DisplayString Last30Days { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/last_30_days"); } }
        public static DisplayString LeadingResearcher { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/leading_researcher"); } }
        public static DisplayString Length { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/length"); } }
        public static DisplayString Lifetime { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lifetime"); } }
        /// <summary>
        /// Load, LoadConfirmation, LoadDescription, LoadGame and Loading are five separate keys.
        /// "base/load" is never joined to a suffix at run time; each longer key is a whole literal
        /// of its own.
        /// </summary>
        public static DisplayString Load { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/load"); } }
        public static DisplayString LoadConfirmation { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/load_confirmation"); } }
        public static DisplayString LoadDescription { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/load_description"); } }
        public static DisplayString LoadGame { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/load_game"); } }
        public static DisplayString Loading { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/loading"); } }
        public static DisplayString LookingForTrouble { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/looking_for_trouble"); } }
        public static DisplayString LowDemand { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/low_demand"); } }
        /// <summary>
        /// LowerMusicOnPause maps to "base/lower_music_on_pause". The short word On gets its own
        /// segment like any other capitalised word.
        /// </summary>
        public static DisplayString LowerMusicOnPause { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/lower_music_on_pause"); } }
        /// <summary>
        /// Short unit names such as M, Mi, Km, Ft, Kmh, Mph, Kw, Hp and Mb are kept as they stand.
        /// Each one maps to the key of the same letters in lower case, for example M to "base/m".
        /// Two properties that differ only in letter case would still need different keys.
        /// </summary>
        public static DisplayString M { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/m"); } }
        public static DisplayString MainMenu { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu"); } }
        /// <summary>
        /// The two MainMenuNewVersionAvailable keys differ only in the ending "_header" or "_text".
        /// Each is looked up on its own, so both need entries for the notification to show in full.
        /// </summary>
        public static DisplayString MainMenuNewVersionAvailableNotificationHeader { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_new_version_available_notification_header"); } }
        public static DisplayString MainMenuNewVersionAvailableNotificationText { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_new_version_available_notification_text"); } }
        /// <summary>
        /// The MainMenuSocials keys supply wording only. No address or action is attached to them
        /// in this class.
        /// </summary>
        public static DisplayString MainMenuSocialsJoinOurCommunity { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_socials_join_our_community"); } }
        public static DisplayString MainMenuSocialsSupportDevelopment { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/main_menu_socials_support_development"); } }
        /// <summary>
        /// MasterVolume and MusicVolume are labels. These getters do not read or store any volume
        /// value.
        /// </summary>
        public static DisplayString MasterVolume { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/master_volume"); } }
        /// <summary>
        /// MaxLoan, MaxPower, MaxRunningCost, MaxSpeed and MaxWeight keep "max" as its own word,
        /// while MaximumDemand keeps "maximum" spelled out. The key follows the name exactly and
        /// never shortens or lengthens a word.
        /// </summary>
        public static DisplayString MaxLoan { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/max_loan"); } }
        public static DisplayString MaxPower { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/max_power"); } }
        public static DisplayString MaxRunningCost { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/max_running_cost"); } }
        public static DisplayString MaxSpeed { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/max_speed"); } }
        /// <summary>
        /// Long keys are spelled out in full, with apostrophes dropped, so the key is the full
        /// sentence in snake_case. It must match the data entry exactly.
        /// </summary>
        public static DisplayString MaxSpeedCantBeReachedDueToLackOfPower { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/max_speed_cant_be_reached_due_to_lack_of_power"); } }
        public static DisplayString MaxWeight { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/max_weight"); } }
        public static DisplayString MaximumDemand { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/maximum_demand"); } }
        public static DisplayString Mayor { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/mayor"); } }
        public static DisplayString Mb { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/mb"); } }
        public static DisplayString MediumDemand { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/medium_demand"); } }
        public static DisplayString Megapolis { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/megapolis"); } }
        /// <summary>
        /// Metric and Imperial sit beside the unit entries. Each pair of lengths, Km and Mi, M and
        /// Ft, and each pair of speeds, Kmh and Mph, is a separate key. Nothing in this class picks
        /// one of a pair; the caller must choose.
        /// </summary>
        public static DisplayString Metric { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/metric"); } }
        public static DisplayString Mi { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/mi"); } }
        public static DisplayString MinimumDemand { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/minimum_demand"); } }
        /// <summary>
        /// MinuteAgo and MinutesAgo are separate keys, so singular and plural wording come from
        /// separate entries. This class does not count anything and does not choose between them.
        /// </summary>
        public static DisplayString MinuteAgo { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/minute_ago"); } }
        public static DisplayString MinutesAgo { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/minutes_ago"); } }
        public static DisplayString MinutesShort { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/minutes_short"); } }
        public static DisplayString MoneyEarned { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/money_earned"); } }
        public static DisplayString MoneySpent { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/money_spent"); } }
        public static DisplayString MovingToDepot { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/moving_to_depot"); } }
        public static DisplayString Mph { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/mph"); } }
        public static DisplayString Music { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/music"); } }
        public static DisplayString MusicVolume { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/music_volume"); } }
        /// <summary>
        /// The "N" prefix carries into the key as "n_", for example NMinutes maps to
        /// "base/n_minutes". Any placeholder inside the looked-up text is filled in elsewhere, not
        /// by this getter.
        /// </summary>
        public static DisplayString NMinutes { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_minutes"); } }
        /// <summary>
        /// NOfTracksSelected maps to "base/n_of_tracks_selected". N and Of split into two words,
        /// giving "n_of", and NOfUnitsSelected has the same shape.
        /// </summary>
        public static DisplayString NOfTracksSelected { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_of_tracks_selected"); } }
        public static DisplayString NOfUnitsSelected { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_of_units_selected"); } }
        public static DisplayString NProfit { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_profit"); } }
        /// <summary>
        /// NTrainsTotal and NTrucksTotal are separate keys for each vehicle kind, so a train count
        /// and a truck count are worded from different entries.
        /// </summary>
        public static DisplayString NTrainsTotal { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_trains_total"); } }
        public static DisplayString NTrucksTotal { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_trucks_total"); } }
        public static DisplayString NVehiclesSelected { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/n_vehicles_selected"); } }
        public static DisplayString Never { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/never"); } }
        public static DisplayString NewBuildings { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/new_buildings"); } }
        public static DisplayString NewGame { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/new_game"); } }
        public static DisplayString NewMessages { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/new_messages"); } }
        /// <summary>
        /// No, Off, On and Ok are short single-word keys. "base/no" and "base/no_power" differ only
        /// by an ending, but they are separate entries, and NoPower never reads "base/no".
        /// </summary>
        public static DisplayString No { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/no"); } }
        public static DisplayString NoPower { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/no_power"); } }
        public static DisplayString NoPoweredUnits { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/no_powered_units"); } }
        public static DisplayString NoSavesPlaceholder { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/no_saves_placeholder"); } }
        public static DisplayString NotEnoughMoney { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/not_enough_money"); } }
        public static DisplayString NothingFound { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/nothing_found"); } }
        public static DisplayString NothingToBuy { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/nothing_to_buy"); } }
        /// <summary>
        /// NothingToMineHere keeps every short word, giving "base/nothing_to_mine_here", with To
        /// and Here as their own segments.
        /// </summary>
        public static DisplayString NothingToMineHere { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/nothing_to_mine_here"); } }
        /// <summary>
        /// Each notification uses two keys, a ...Title and a ...Message. The title and message of
        /// one notification are looked up separately, so both keys need entries for both parts to
        /// show.
        /// </summary>
        public static DisplayString NotificationCityStatusChangedMessage { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_city_status_changed_message"); } }
        /// <summary>
        /// Each Title key mirrors its Message key, with "_title" in place of "_message", for
        /// example "base/notification_city_status_changed_title". Renaming a notification means
        /// changing both literals together.
        /// </summary>
        public static DisplayString NotificationCityStatusChangedTitle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_city_status_changed_title"); } }
        public static DisplayString NotificationDemandSavedMessage { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_demand_saved_message"); } }
        public static DisplayString NotificationDemandSavedTitle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_demand_saved_title"); } }
        public static DisplayString NotificationDepositDepletingMessage { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_deposit_depleting_message"); } }
        public static DisplayString NotificationDepositDepletingTitle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_deposit_depleting_title"); } }
        public static DisplayString NotificationResearchCompletedMessage { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_research_completed_message"); } }
        public static DisplayString NotificationResearchCompletedTitle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_research_completed_title"); } }
        public static DisplayString NotificationVehicleLostMessage { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_lost_message"); } }
        public static DisplayString NotificationVehicleLostTitle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_lost_title"); } }
        public static DisplayString NotificationVehicleUnpoweredMessage { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_unpowered_message"); } }
        public static DisplayString NotificationVehicleUnpoweredTitle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_unpowered_title"); } }
        public static DisplayString NotificationVehicleWreckedMessage { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_wrecked_message"); } }
        /// <summary>
        /// This closes seven Message and Title pairs: CityStatusChanged, DemandSaved,
        /// DepositDepleting, ResearchCompleted, VehicleLost, VehicleUnpowered and VehicleWrecked,
        /// fourteen keys in all.
        /// </summary>
        public static DisplayString NotificationVehicleWreckedTitle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/notification_vehicle_wrecked_title"); } }
        public static DisplayString OccupiedByVehicle { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/occupied_by_vehicle"); } }
        public static DisplayString Off { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/off"); } }
        /// <summary>
        /// Ok maps to "base/ok". Only the O is a capital, so the name stays one word and never
        /// becomes "o_k".
        /// </summary>
        public static DisplayString Ok { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/ok"); } }
        public static DisplayString On { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/on"); } }
        /// <summary>
        /// Overview reads "base/overview" as one word. View has no capital in the name, so no
        /// underscore is added.
        /// </summary>
        public static DisplayString Overview { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/overview"); } }
        public static DisplayString OverwriteSaveConfirmation { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/overwrite_save_confirmation"); } }
        public static DisplayString Owner { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/owner"); } }
        public static DisplayString Paused { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/paused"); } }
        /// <summary>
        /// Placement inside this class has no effect on lookup. SupporterTooltip reads
        /// "base/supporter_tooltip" wherever it sits in the list.
        /// </summary>
        public static DisplayString SupporterTooltip { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/supporter_tooltip"); } }
        public static DisplayString PendingReleaseFromDepot { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pending_release_from_depot"); } }
        /// <summary>
        /// PickADepotTooltip has a one-letter word. The capital A becomes its own segment, giving
        /// "base/pick_a_depot_tooltip", while PickAsDestination splits as "pick_as_destination".
        /// </summary>
        public static DisplayString PickADepotTooltip { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pick_a_depot_tooltip"); } }
        public static DisplayString PickAsDestination { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pick_as_destination"); } }
        public static DisplayString PickDestination { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pick_destination"); } }
        public static DisplayString PickRoute { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pick_route"); } }
        public static DisplayString PickVehicleToCopy { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pick_vehicle_to_copy"); } }
        public static DisplayString PlayAudioInBackground { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/play_audio_in_background"); } }
        public static DisplayString Playtime { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/playtime"); } }
        public static DisplayString PleaseWait { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/please_wait"); } }
        public static DisplayString Population { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/population"); } }
        public static DisplayString PopulationIncrease { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/population_increase"); } }
        public static DisplayString Power { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/power"); } }
        /// <summary>
        /// Power, PowerUnits and Powered are three keys. "base/powered" is one word because the
        /// name has no capital after Power.
        /// </summary>
        public static DisplayString PowerUnits { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/power_units"); } }
        public static DisplayString Powered { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/powered"); } }
        /// <summary>
        /// PreSignal maps to "base/pre_signal", with Pre as its own word because of the capital S.
        /// PreSignalInfo extends it as "base/pre_signal_info", a separate entry rather than a
        /// suffix added at run time.
        /// </summary>
        public static DisplayString PreSignal { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pre_signal"); } }
        public static DisplayString PreSignalInfo { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/pre_signal_info"); } }
        public static DisplayString PreciseMode { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/precise_mode"); } }
        /// <summary>
        /// The Preloader entries are read through the same LocaleManager path. Showing them
        /// therefore needs LazyManager to provide a current LocaleManager with a Locale at that
        /// point.
        /// </summary>
        public static DisplayString PreloaderCantLoadSavedGame { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/preloader_cant_load_saved_game"); } }
        /// <summary>
        /// If Current or its Locale were null here, the chained member access would throw a
        /// NullReferenceException before GetString is reached.
        /// </summary>
        public static DisplayString PreloaderLoadingSavedGame { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/preloader_loading_saved_game"); } }
        /// <summary>
        /// PreventBusinessFromClosing reads "base/prevent_business_from_closing". The getter only
        /// gives the label and does not touch any business state.
        /// </summary>
        public static DisplayString PreventBusinessFromClosing { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/prevent_business_from_closing"); } }
        /// <summary>
        /// PreviousMonth maps to "base/previous_month". Nothing in this class builds keys from
        /// names at run time, so a new entry needs its own property with the literal written out.
        /// </summary>
        public static DisplayString PreviousMonth { get { return LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/previous_month"); } }
    }
}
