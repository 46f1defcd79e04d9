/*
 * Exposes fixed UI texts as static read-only properties, and each one looks up a literal key in
 * whatever locale LocaleManager.Current holds at the moment it is read. Nothing is cached. Every
 * get calls LocaleManager.Current.Locale.GetString again, so a locale switch shows up on the next
 * read without any refresh step here. The properties share no state of their own. Their only
 * common dependency is the locale manager, which must already have a current locale when any of
 * them is first read. Keys use a "base/" prefix followed by the snake_case form of the property
 * name, so a new text needs a property and a matching key that GetString can resolve.
 */
using QuateRel.Localization;

namespace QuateRel
{
    public static partial class S
    {        
        /// <summary>
        /// First of a long run of hotkey labels. The key is a literal typed separately from the
        /// property name. Renaming ToolbarHotkey leaves the lookup unchanged, and a typo in the
        /// literal still compiles; it only surfaces at run time, when GetString is asked for that
        /// key.
        /// </summary>
        public static DisplayString ToolbarHotkey => LocaleManager.Current.Locale.GetString("base/toolbar_hotkey");

        public static DisplayString BulldozeHotkey => LocaleManager.Current.Locale.GetString("base/bulldoze_hotkey");

        public static DisplayString PauseHotkey => LocaleManager.Current.Locale.GetString("base/pause_hotkey");

        /// <summary>
        /// GameSpeedHotkey has its own key, separate from the Increase and Decrease entries that
        /// follow. The three texts are resolved independently, so changing one leaves the other two
        /// as they are.
        /// </summary>
        public static DisplayString GameSpeedHotkey => LocaleManager.Current.Locale.GetString("base/game_speed_hotkey");

        public static DisplayString IncreaseGameSpeedHotkey => LocaleManager.Current.Locale.GetString("base/increase_game_speed_hotkey");

        public static DisplayString DecreaseGameSpeedHotkey => LocaleManager.Current.Locale.GetString("base/decrease_game_speed_hotkey");

        /// <summary>
        /// The key is derived from the name as follows: split MoveForwardHotkey at each capital
        /// into move, forward and hotkey, join them with underscores, and prefix base/. That gives
        /// base/move_forward_hotkey. The other movement labels follow the same rule.
        /// </summary>
        public static DisplayString MoveForwardHotkey => LocaleManager.Current.Locale.GetString("base/move_forward_hotkey");

        public static DisplayString MoveLeftHotkey => LocaleManager.Current.Locale.GetString("base/move_left_hotkey");

        /// <summary>
        /// The movement labels run Forward, Left, Backward, Right, then Up and Down. Their order in
        /// this list has no effect on lookups, because each property names its key outright.
        /// </summary>
        public static DisplayString MoveBackwardHotkey => LocaleManager.Current.Locale.GetString("base/move_backward_hotkey");

        public static DisplayString MoveRightHotkey => LocaleManager.Current.Locale.GetString("base/move_right_hotkey");

        public static DisplayString MoveUpHotkey => LocaleManager.Current.Locale.GetString("base/move_up_hotkey");

        public static DisplayString MoveDownHotkey => LocaleManager.Current.Locale.GetString("base/move_down_hotkey");

        /// <summary>
        /// The rotate labels are listed Up, Left, Down, Right, unlike the Move labels above. As
        /// with those, list order is irrelevant to which text is returned.
        /// </summary>
        public static DisplayString RotateUpHotkey => LocaleManager.Current.Locale.GetString("base/rotate_up_hotkey");

        public static DisplayString RotateLeftHotkey => LocaleManager.Current.Locale.GetString("base/rotate_left_hotkey");

        public static DisplayString RotateDownHotkey => LocaleManager.Current.Locale.GetString("base/rotate_down_hotkey");

        public static DisplayString RotateRightHotkey => LocaleManager.Current.Locale.GetString("base/rotate_right_hotkey");

        public static DisplayString ZoomInHotkey => LocaleManager.Current.Locale.GetString("base/zoom_in_hotkey");

        public static DisplayString ZoomOutHotkey => LocaleManager.Current.Locale.GetString("base/zoom_out_hotkey");

        /// <summary>
        /// This key ends in the plural _hotkeys, unlike the singular _hotkey labels around it. The
        /// two spellings are different keys, so the trailing s has to match exactly for the lookup
        /// to find this entry.
        /// </summary>
        public static DisplayString SettingsCameraAutomationHotkeys => LocaleManager.Current.Locale.GetString("base/settings_camera_automation_hotkeys");

        /// <summary>
        /// The reset, next-view and previous-view labels each resolve on their own key. None of
        /// them shares text with the movement or rotate labels, even where the wording might
        /// overlap.
        /// </summary>
        public static DisplayString ResetCameraAutomationHotkey => LocaleManager.Current.Locale.GetString("base/reset_camera_automation_hotkey");

        public static DisplayString NextViewHotkey => LocaleManager.Current.Locale.GetString("base/next_view_hotkey");

        public static DisplayString PreviousViewHotkey => LocaleManager.Current.Locale.GetString("base/previous_view_hotkey");

        /// <summary>
        /// FreeCameraRollHotkey is followed by RollLeft, RollRight and ResetRoll. Only the first
        /// carries the free_camera prefix in its key. The three that follow are bare roll_ keys.
        /// </summary>
        public static DisplayString FreeCameraRollHotkey => LocaleManager.Current.Locale.GetString("base/free_camera_roll_hotkey");

        public static DisplayString RollLeftHotkey => LocaleManager.Current.Locale.GetString("base/roll_left_hotkey");

        public static DisplayString RollRightHotkey => LocaleManager.Current.Locale.GetString("base/roll_right_hotkey");

        public static DisplayString ResetRollHotkey => LocaleManager.Current.Locale.GetString("base/reset_roll_hotkey");

        /// <summary>
        /// The fast and slow free-camera labels differ only in their last word before _hotkey. This
        /// shows how closely related keys can be, and why a one-word slip in the literal returns
        /// the other text.
        /// </summary>
        public static DisplayString FreeCameraMoveFastHotkey => LocaleManager.Current.Locale.GetString("base/free_camera_move_fast_hotkey");

        public static DisplayString FreeCameraMoveSlowHotkey => LocaleManager.Current.Locale.GetString("base/free_camera_move_slow_hotkey");

        /// <summary>
        /// The three playback labels are listed slow, reset, fast. Each key spells out its full
        /// phrase, for example base/reset_playback_speed_hotkey, rather than sharing a stem.
        /// </summary>
        public static DisplayString SlowDownPlaybackHotkey => LocaleManager.Current.Locale.GetString("base/slow_down_playback_hotkey");

        public static DisplayString ResetPlaybackSpeedHotkey => LocaleManager.Current.Locale.GetString("base/reset_playback_speed_hotkey");

        public static DisplayString SpeedUpPlaybackHotkey => LocaleManager.Current.Locale.GetString("base/speed_up_playback_hotkey");

        /// <summary>
        /// The bridge and tunnel labels are single Next entries, with no Previous counterpart in
        /// this list.
        /// </summary>
        public static DisplayString NextBridgeHotkey => LocaleManager.Current.Locale.GetString("base/next_bridge_hotkey");

        public static DisplayString NextTunnelHotkey => LocaleManager.Current.Locale.GetString("base/next_tunnel_hotkey");

        /// <summary>
        /// This starts the Increase/Decrease pairs for cursor height, station length, station width
        /// and explosion radius. In each pair the keys differ only in their first word:
        /// base/increase_station_width_hotkey against base/decrease_station_width_hotkey. Increase
        /// comes first in each pair.
        /// </summary>
        public static DisplayString IncreaseCursorHeightHotkey => LocaleManager.Current.Locale.GetString("base/increase_cursor_height_hotkey");

        public static DisplayString DecreaseCursorHeightHotkey => LocaleManager.Current.Locale.GetString("base/decrease_cursor_height_hotkey");

        /// <summary>
        /// ElectrificationHotkey sits alone between the cursor-height pair and the station pairs.
        /// It has no increase or decrease partner.
        /// </summary>
        public static DisplayString ElectrificationHotkey => LocaleManager.Current.Locale.GetString("base/electrification_hotkey");

        public static DisplayString IncreaseStationLengthHotkey => LocaleManager.Current.Locale.GetString("base/increase_station_length_hotkey");

        public static DisplayString DecreaseStationLengthHotkey => LocaleManager.Current.Locale.GetString("base/decrease_station_length_hotkey");

        public static DisplayString IncreaseStationWidthHotkey => LocaleManager.Current.Locale.GetString("base/increase_station_width_hotkey");

        public static DisplayString DecreaseStationWidthHotkey => LocaleManager.Current.Locale.GetString("base/decrease_station_width_hotkey");

        public static DisplayString IncreaseExplosionRadiusHotkey => LocaleManager.Current.Locale.GetString("base/increase_explosion_radius_hotkey");

        public static DisplayString DecreaseExplosionRadiusHotkey => LocaleManager.Current.Locale.GetString("base/decrease_explosion_radius_hotkey");

        /// <summary>
        /// base/multiple_mode is a distinct key from the rail-signal builder's own multiple-mode
        /// text below. Using one property where the other was meant can show different wording in a
        /// locale that translates them differently.
        /// </summary>
        public static DisplayString MultipleMode => LocaleManager.Current.Locale.GetString("base/multiple_mode");

        /// <summary>
        /// The two schedule traverse-order labels are Default and BackAndForth. Each reads its own
        /// key, so any code choosing between them must pick the property itself. Nothing here maps
        /// a setting value to text.
        /// </summary>
        public static DisplayString VehicleScheduleTraverseOrderDefault => LocaleManager.Current.Locale.GetString("base/vehicle_schedule_traverse_order_default");

        public static DisplayString VehicleScheduleTraverseOrderBackAndForth => LocaleManager.Current.Locale.GetString("base/vehicle_schedule_traverse_order_back_and_forth");

        /// <summary>
        /// The rail-signal builder group has seven entries: mode, spacing, a settings heading,
        /// three hotkeys and signal distance. Unlike the pairs above, its spacing hotkeys list
        /// Decrease before Increase. Order does not matter to the lookups.
        /// </summary>
        public static DisplayString RailSignalBuilderToolMultipleMode => LocaleManager.Current.Locale.GetString("base/rail_signal_builder_tool_multiple_mode");

        public static DisplayString RailSignalBuilderToolSpacing => LocaleManager.Current.Locale.GetString("base/rail_signal_builder_tool_spacing");

        /// <summary>
        /// This heading key ends in _hotkeys like SettingsCameraAutomationHotkeys, while the three
        /// tool hotkey labels after it end in the singular _hotkey.
        /// </summary>
        public static DisplayString SettingsRailSignalBuilderToolHotkeys => LocaleManager.Current.Locale.GetString("base/settings_rail_signal_builder_tool_hotkeys");

        public static DisplayString RailSignalBuilderToolMultipleModeHotkey => LocaleManager.Current.Locale.GetString("base/rail_signal_builder_tool_multiple_mode_hotkey");

        public static DisplayString RailSignalBuilderToolDecreaseSpacingHotkey => LocaleManager.Current.Locale.GetString("base/rail_signal_builder_tool_decrease_spacing_hotkey");

        public static DisplayString RailSignalBuilderToolIncreaseSpacingHotkey => LocaleManager.Current.Locale.GetString("base/rail_signal_builder_tool_increase_spacing_hotkey");

        public static DisplayString RailSignalBuilderToolSignalDistance => LocaleManager.Current.Locale.GetString("base/rail_signal_builder_tool_signal_distance");

        /// <summary>
        /// The five grade labels are named Awful, Bad, Average, Good and Excellent. Nothing in this
        /// list converts a numeric or enumerated grade into one of them. Callers choose the
        /// property themselves.
        /// </summary>
        public static DisplayString CityGradeAwful => LocaleManager.Current.Locale.GetString("base/city_grade_awful");

        public static DisplayString CityGradeBad => LocaleManager.Current.Locale.GetString("base/city_grade_bad");

        public static DisplayString CityGradeAverage => LocaleManager.Current.Locale.GetString("base/city_grade_average");

        public static DisplayString CityGradeGood => LocaleManager.Current.Locale.GetString("base/city_grade_good");

        public static DisplayString CityGradeExcellent => LocaleManager.Current.Locale.GetString("base/city_grade_excellent");

        /// <summary>
        /// The three city-type labels are Industrial, Tourist and Mixed, each read from its own
        /// key.
        /// </summary>
        public static DisplayString CityTypeIndustrial => LocaleManager.Current.Locale.GetString("base/city_type_industrial");

        public static DisplayString CityTypeTourist => LocaleManager.Current.Locale.GetString("base/city_type_tourist");

        public static DisplayString CityTypeMixed => LocaleManager.Current.Locale.GetString("base/city_type_mixed");

        /// <summary>
        /// The signal-difficulty option labels here are separate from DifficultySettingSignals
        /// further down, which has its own key. The option texts and the setting name can therefore
        /// be translated independently.
        /// </summary>
        public static DisplayString SignalDifficultyAll => LocaleManager.Current.Locale.GetString("base/signal_difficulty_all");

        public static DisplayString SignalDifficultySemaphoresOnly => LocaleManager.Current.Locale.GetString("base/signal_difficulty_semaphores_only");

        public static DisplayString Mods => LocaleManager.Current.Locale.GetString("base/mods");

        public static DisplayString EarlyAccess => LocaleManager.Current.Locale.GetString("base/early_access");

        public static DisplayString OpenTechTree => LocaleManager.Current.Locale.GetString("base/open_tech_tree");

        /// <summary>
        /// The bankruptcy option labels are Normal and Disabled. The matching setting name is
        /// DifficultySettingBankruptcyPeriod, which reads a separate key.
        /// </summary>
        public static DisplayString BankruptcyDifficultyNormal => LocaleManager.Current.Locale.GetString("base/bankruptcy_difficulty_normal");

        public static DisplayString BankruptcyDifficultyDisabled => LocaleManager.Current.Locale.GetString("base/bankruptcy_difficulty_disabled");

        /// <summary>
        /// This tooltip text is resolved like every other entry. Any values shown beside it are
        /// supplied elsewhere, since this property only returns the text for its key.
        /// </summary>
        public static DisplayString RemainingCompanyValueTooltip => LocaleManager.Current.Locale.GetString("base/remaining_company_value_tooltip");

        public static DisplayString TutorialsWindowDescription => LocaleManager.Current.Locale.GetString("base/tutorials_window_description");

        /// <summary>
        /// The one-way and two-way signal labels differ in their first word only.
        /// </summary>
        public static DisplayString OneWaySignal => LocaleManager.Current.Locale.GetString("base/one_way_signal");

        public static DisplayString TwoWaySignal => LocaleManager.Current.Locale.GetString("base/two_way_signal");

        /// <summary>
        /// The rail depot, road depot and lab default names (the lab name further down) are plain
        /// texts returned per read. Nothing here numbers or otherwise makes a name unique.
        /// </summary>
        public static DisplayString RailDepotDefaultName => LocaleManager.Current.Locale.GetString("base/rail_depot_default_name");

        public static DisplayString RoadDepotDefaultName => LocaleManager.Current.Locale.GetString("base/road_depot_default_name");

        public static DisplayString UnknownStation => LocaleManager.Current.Locale.GetString("base/unknown_station");

        /// <summary>
        /// The three difficulty-setting names cover passenger spawn rate, bankruptcy period and
        /// signals. They all share the difficulty_setting_ stem in their keys.
        /// </summary>
        public static DisplayString DifficultySettingPassengerSpawnRate => LocaleManager.Current.Locale.GetString("base/difficulty_setting_passenger_spawn_rate");

        public static DisplayString DifficultySettingBankruptcyPeriod => LocaleManager.Current.Locale.GetString("base/difficulty_setting_bankruptcy_period");

        public static DisplayString DifficultySettingSignals => LocaleManager.Current.Locale.GetString("base/difficulty_setting_signals");

        /// <summary>
        /// This starts four mine state labels: in progress, paused, waiting for storage and deposit
        /// depleted. Two further deposit texts, DepletedBy and ItemsLeft, follow them.
        /// </summary>
        public static DisplayString MineMiningInProgressState => LocaleManager.Current.Locale.GetString("base/mine_mining_in_progress_state");

        public static DisplayString MineMiningPausedState => LocaleManager.Current.Locale.GetString("base/mine_mining_paused_state");

        public static DisplayString MineWaitingForStorageState => LocaleManager.Current.Locale.GetString("base/mine_waiting_for_storage_state");

        public static DisplayString MineDepositDepletedState => LocaleManager.Current.Locale.GetString("base/mine_deposit_depleted_state");

        public static DisplayString MineDepositDepletedBy => LocaleManager.Current.Locale.GetString("base/mine_deposit_depleted_by");

        public static DisplayString MineDepositItemsLeft => LocaleManager.Current.Locale.GetString("base/mine_deposit_items_left");

        public static DisplayString LabDefaultName => LocaleManager.Current.Locale.GetString("base/lab_default_name");

        /// <summary>
        /// The key is singular setting_, not settings_ like the hotkey headings. The prefix must be
        /// spelled exactly as written for the lookup to match.
        /// </summary>
        public static DisplayString SettingRightClickToCancel => LocaleManager.Current.Locale.GetString("base/setting_right_click_to_cancel");

        /// <summary>
        /// The Supervisor, ResourcesMined, Logistics, Manager and ItemsStored labels are
        /// independent single-key texts.
        /// </summary>
        public static DisplayString Supervisor => LocaleManager.Current.Locale.GetString("base/supervisor");

        public static DisplayString ResourcesMined => LocaleManager.Current.Locale.GetString("base/resources_mined");

        public static DisplayString Logistics => LocaleManager.Current.Locale.GetString("base/logistics");

        public static DisplayString Manager => LocaleManager.Current.Locale.GetString("base/manager");

        public static DisplayString ItemsStored => LocaleManager.Current.Locale.GetString("base/items_stored");

        /// <summary>
        /// DemandWarningsLevel is the setting name. The three entries after it are its options All,
        /// SuppliedOnly and None, each with the setting name's key as a prefix.
        /// </summary>
        public static DisplayString DemandWarningsLevel => LocaleManager.Current.Locale.GetString("base/demand_warnings_level");

        public static DisplayString DemandWarningsLevelAll => LocaleManager.Current.Locale.GetString("base/demand_warnings_level_all");

        public static DisplayString DemandWarningsLevelSuppliedOnly => LocaleManager.Current.Locale.GetString("base/demand_warnings_level_supplied_only");

        public static DisplayString DemandWarningsLevelNone => LocaleManager.Current.Locale.GetString("base/demand_warnings_level_none");

        /// <summary>
        /// ComingSoon is a single standalone text with no related entries.
        /// </summary>
        public static DisplayString ComingSoon => LocaleManager.Current.Locale.GetString("base/coming_soon");

        /// <summary>
        /// The tutorial texts start here. Each group has a bare ...Step key, numbered ...StepN keys
        /// and, for most groups, a ...StepTitle key. Numbered keys put an underscore before the
        /// digit, so TutorialsGettingStartedBuildGarageStep2 reads
        /// base/tutorials_getting_started_build_garage_step_2.
        /// </summary>
        public static DisplayString TutorialsGettingStartedBuildGarageStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_garage_step");

        public static DisplayString TutorialsGettingStartedBuildGarageStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_garage_step_1");

        public static DisplayString TutorialsGettingStartedBuildGarageStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_garage_step_2");

        public static DisplayString TutorialsGettingStartedBuildGarageStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_garage_step_3");

        public static DisplayString TutorialsGettingStartedBuildGarageStep4 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_garage_step_4");

        /// <summary>
        /// The title key ends in _step_title, not _title. The garage group therefore resolves to
        /// base/tutorials_getting_started_build_garage_step_title.
        /// </summary>
        public static DisplayString TutorialsGettingStartedBuildGarageStepTitle => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_garage_step_title");

        /// <summary>
        /// The mine group has four numbered entries, the same count as the garage group.
        /// </summary>
        public static DisplayString TutorialsGettingStartedBuildMineStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_mine_step");

        public static DisplayString TutorialsGettingStartedBuildMineStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_mine_step_1");

        public static DisplayString TutorialsGettingStartedBuildMineStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_mine_step_2");

        public static DisplayString TutorialsGettingStartedBuildMineStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_mine_step_3");

        public static DisplayString TutorialsGettingStartedBuildMineStep4 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_mine_step_4");

        public static DisplayString TutorialsGettingStartedBuildMineStepTitle => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_mine_step_title");

        /// <summary>
        /// The station-near-customer group has five numbered entries, one more than the garage and
        /// mine groups. Code iterating over a group's steps cannot assume a fixed count across
        /// groups.
        /// </summary>
        public static DisplayString TutorialsGettingStartedBuildStationNearCustomerStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_customer_step");

        public static DisplayString TutorialsGettingStartedBuildStationNearCustomerStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_customer_step_1");

        public static DisplayString TutorialsGettingStartedBuildStationNearCustomerStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_customer_step_2");

        public static DisplayString TutorialsGettingStartedBuildStationNearCustomerStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_customer_step_3");

        public static DisplayString TutorialsGettingStartedBuildStationNearCustomerStep4 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_customer_step_4");

        public static DisplayString TutorialsGettingStartedBuildStationNearCustomerStep5 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_customer_step_5");

        public static DisplayString TutorialsGettingStartedBuildStationNearCustomerStepTitle => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_customer_step_title");

        /// <summary>
        /// Near-mine comes after near-customer because the groups are sorted by key name. The order
        /// says nothing about the sequence in which the steps are shown.
        /// </summary>
        public static DisplayString TutorialsGettingStartedBuildStationNearMineStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_mine_step");

        public static DisplayString TutorialsGettingStartedBuildStationNearMineStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_mine_step_1");

        public static DisplayString TutorialsGettingStartedBuildStationNearMineStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_mine_step_2");

        public static DisplayString TutorialsGettingStartedBuildStationNearMineStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_mine_step_3");

        public static DisplayString TutorialsGettingStartedBuildStationNearMineStep4 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_mine_step_4");

        public static DisplayString TutorialsGettingStartedBuildStationNearMineStepTitle => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_build_station_near_mine_step_title");

        /// <summary>
        /// The buy-truck group has four numbered entries and a title, laid out like the garage
        /// group.
        /// </summary>
        public static DisplayString TutorialsGettingStartedBuyTruckStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_buy_truck_step");

        public static DisplayString TutorialsGettingStartedBuyTruckStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_buy_truck_step_1");

        public static DisplayString TutorialsGettingStartedBuyTruckStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_buy_truck_step_2");

        public static DisplayString TutorialsGettingStartedBuyTruckStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_buy_truck_step_3");

        public static DisplayString TutorialsGettingStartedBuyTruckStep4 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_buy_truck_step_4");

        public static DisplayString TutorialsGettingStartedBuyTruckStepTitle => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_buy_truck_step_title");

        /// <summary>
        /// The camera-controls tutorial texts are separate keys from the camera hotkey labels at
        /// the top. The two sets are resolved independently.
        /// </summary>
        public static DisplayString TutorialsGettingStartedCameraControlsStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_camera_controls_step");

        public static DisplayString TutorialsGettingStartedCameraControlsStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_camera_controls_step_1");

        public static DisplayString TutorialsGettingStartedCameraControlsStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_camera_controls_step_2");

        public static DisplayString TutorialsGettingStartedCameraControlsStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_camera_controls_step_3");

        public static DisplayString TutorialsGettingStartedCameraControlsStep4 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_camera_controls_step_4");

        public static DisplayString TutorialsGettingStartedCameraControlsStepTitle => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_camera_controls_step_title");

        /// <summary>
        /// The road-connection group is the second one with five numbered entries, matching
        /// station-near-customer.
        /// </summary>
        public static DisplayString TutorialsGettingStartedConnectStationsWithRoadStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_connect_stations_with_road_step");

        public static DisplayString TutorialsGettingStartedConnectStationsWithRoadStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_connect_stations_with_road_step_1");

        public static DisplayString TutorialsGettingStartedConnectStationsWithRoadStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_connect_stations_with_road_step_2");

        public static DisplayString TutorialsGettingStartedConnectStationsWithRoadStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_connect_stations_with_road_step_3");

        public static DisplayString TutorialsGettingStartedConnectStationsWithRoadStep4 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_connect_stations_with_road_step_4");

        public static DisplayString TutorialsGettingStartedConnectStationsWithRoadStep5 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_connect_stations_with_road_step_5");

        public static DisplayString TutorialsGettingStartedConnectStationsWithRoadStepTitle => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_connect_stations_with_road_step_title");

        /// <summary>
        /// The final group has a bare key and three numbered entries. Its position at the end
        /// follows alphabetical key order.
        /// </summary>
        public static DisplayString TutorialsGettingStartedFinalStep => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_final_step");

        public static DisplayString TutorialsGettingStartedFinalStep1 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_final_step_1");

        public static DisplayString TutorialsGettingStartedFinalStep2 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_final_step_2");

        /// <summary>
        /// This is the last entry. Adding a fourth final step means adding a property whose key
        /// ends in _step_4, following the underscore-before-digit rule used throughout the tutorial
        /// keys.
        /// </summary>
        public static DisplayString TutorialsGettingStartedFinalStep3 => LocaleManager.Current.Locale.GetString("base/tutorials_getting_started_final_step_3");
    }
}
