/*
 * Gives the rest of the program typed, named access to translated interface text. Each static
 * property turns one fixed "base/..." key into a DisplayString by asking the locale held by
 * LazyManager<QuateRel.Localization.LocaleManager>.Current. No property stores a result, so every
 * read goes through LazyManager, Current, Locale and GetString again, and the text comes from
 * whichever locale is current at that moment. Each getter spells its key out as a literal, and the
 * property name and the key are kept in step by hand, so renaming one does not rename the other.
 */
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Cities;
using Steamworks;
using QuateRel.Serialization;
using UnityEngine.UI;

namespace QuateRel
{
    public static partial class S
    {
        /// <summary>
        /// The getter is expression-bodied, so each read of S.Acceleration runs the lookup again
        /// rather than once when the class is first used. Callers that keep the returned
        /// DisplayString keep whatever that read gave them, while callers that read the property
        /// again get text for the locale current at that time. Each key is the property name in
        /// lower snake case under "base/": Acceleration becomes "base/acceleration".
        /// </summary>
        public static DisplayString Acceleration => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/acceleration");
        /// <summary>
        /// Multi-word names map word by word. ActionIsNotAllowedForConfiguration splits at each
        /// capital into action, is, not, allowed, for and configuration, and these are joined with
        /// underscores to give "base/action_is_not_allowed_for_configuration". The compiler does
        /// not check this literal against anything, so it must match the key the locale knows
        /// exactly.
        /// </summary>
        public static DisplayString ActionIsNotAllowedForConfiguration => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/action_is_not_allowed_for_configuration");
        public static DisplayString Advanced => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/advanced");
        public static DisplayString AllUnits => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/all_units");
        public static DisplayString AllowTurnAround => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/allow_turn_around");
        /// <summary>
        /// AltVisibilityTooltip and CommonVisibilityTooltip, further down, are independent keys.
        /// The shared "Visibility" in their names links nothing in code, and each is looked up on
        /// its own.
        /// </summary>
        public static DisplayString AltVisibilityTooltip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/alt_visibility_tooltip");
        /// <summary>
        /// The five AmountSetting properties share the "amount_setting_" key prefix and differ only
        /// in the level suffix: off, low, normal, high and very_high. A two-word level such as
        /// VeryHigh becomes "very_high", not "veryhigh".
        /// </summary>
        public static DisplayString AmountSettingHigh => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/amount_setting_high");
        public static DisplayString AmountSettingLow => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/amount_setting_low");
        public static DisplayString AmountSettingNormal => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/amount_setting_normal");
        public static DisplayString AmountSettingOff => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/amount_setting_off");
        public static DisplayString AmountSettingVeryHigh => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/amount_setting_very_high");
        /// <summary>
        /// Antialiasing and AntialiasingSettingDescription are two unrelated lookups. The
        /// description key, "base/antialiasing_setting_description", is not built from the shorter
        /// key at run time; both are fixed literals.
        /// </summary>
        public static DisplayString Antialiasing => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/antialiasing");
        public static DisplayString AntialiasingSettingDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/antialiasing_setting_description");
        public static DisplayString AnyTrack => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/any_track");
        public static DisplayString Apply => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/apply");
        /// <summary>
        /// ApplyFor is its own key, "base/apply_for", and not Apply with anything appended. Any
        /// amount or target shown next to it is not added here, because these getters take no
        /// arguments.
        /// </summary>
        public static DisplayString ApplyFor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/apply_for");
        public static DisplayString AreYouSure => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/are_you_sure");
        public static DisplayString Area => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/area");
        /// <summary>
        /// The AssetEditor entries share the "asset_editor" key prefix. In this list
        /// AssetEditorSelectMod comes before the two AssetEditorGroup entries, so the order is not
        /// strictly alphabetical. Find entries by name rather than by their place in the list.
        /// </summary>
        public static DisplayString AssetEditor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_editor");
        public static DisplayString AssetEditorSelectMod => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_editor_select_mod");
        public static DisplayString AssetEditorGroupAllMods => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_editor_group_all_mods");
        public static DisplayString AssetEditorGroupRecentMods => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/asset_editor_group_recent_mods");
        public static DisplayString AssignRoute => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/assign_route");
        public static DisplayString Audio => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/audio");
        public static DisplayString Autosave => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/autosave");
        public static DisplayString AutosaveInterval => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/autosave_interval");
        public static DisplayString AvailableItems => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/available_items");
        /// <summary>
        /// The "base/" namespace is added to every key even when the name itself begins with Base.
        /// BasePackDescription therefore resolves "base/base_pack_description", with "base"
        /// appearing twice.
        /// </summary>
        public static DisplayString BasePackDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/base_pack_description");
        public static DisplayString BasePackTitle => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/base_pack_title");
        public static DisplayString Biome => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/biome");
        public static DisplayString BorrowButton => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/borrow_button");
        /// <summary>
        /// BudgetItem maps to plain "base/budget_item". The eight BudgetItem properties after it
        /// each add a suffix, for example BudgetItemBuildingRunningCosts becomes
        /// "base/budget_item_building_running_costs". BudgetItemVehicles and
        /// BudgetItemVehicleRunningCosts are separate keys that differ only in the tail.
        /// </summary>
        public static DisplayString BudgetItem => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item");
        public static DisplayString BudgetItemBuildingRunningCosts => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_building_running_costs");
        public static DisplayString BudgetItemBuildings => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_buildings");
        public static DisplayString BudgetItemLoanInterest => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_loan_interest");
        public static DisplayString BudgetItemOther => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_other");
        public static DisplayString BudgetItemResearch => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_research");
        public static DisplayString BudgetItemTrade => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_trade");
        public static DisplayString BudgetItemVehicleRunningCosts => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_vehicle_running_costs");
        public static DisplayString BudgetItemVehicles => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/budget_item_vehicles");
        public static DisplayString BuildLab => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/build_lab");
        public static DisplayString BuilderToolMultipleBuildMode => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/builder_tool_multiple_build_mode");
        /// <summary>
        /// BuilderWindowPlaceholder has the same shape as DepotWindowPlaceholder further down,
        /// which is a window name followed by "_window_placeholder". Each still carries its own
        /// literal, so changing one leaves the other as it was.
        /// </summary>
        public static DisplayString BuilderWindowPlaceholder => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/builder_window_placeholder");
        public static DisplayString BuildingIsNotEmpty => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/building_is_not_empty");
        public static DisplayString Buildings => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/buildings");
        public static DisplayString BuildingsRemoved => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/buildings_removed");
        public static DisplayString BuyFor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/buy_for");
        /// <summary>
        /// Negative phrasing keeps the property's own spelling. CanNotBuildHere and CanNotRemove
        /// use "can_not", while CantPickAsDestination below uses "cant". Look keys up by the exact
        /// literal, not by a guessed form.
        /// </summary>
        public static DisplayString CanNotBuildHere => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/can_not_build_here");
        public static DisplayString CanNotRemove => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/can_not_remove");
        /// <summary>
        /// The four Cancel properties after plain Cancel form a two-by-two set: releasing from or
        /// sending to, crossed with depot or garage. For example, CancelSendingToGarage resolves
        /// "base/cancel_sending_to_garage", and changing either part of the name means a different
        /// key.
        /// </summary>
        public static DisplayString Cancel => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cancel");
        public static DisplayString CancelReleasingFromDepot => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cancel_releasing_from_depot");
        public static DisplayString CancelReleasingFromGarage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cancel_releasing_from_garage");
        public static DisplayString CancelSendingToDepot => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cancel_sending_to_depot");
        public static DisplayString CancelSendingToGarage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cancel_sending_to_garage");
        public static DisplayString CantPickAsDestination => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cant_pick_as_destination");
        public static DisplayString CarDriver => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/car_driver");
        public static DisplayString CarHorn => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/car_horn");
        public static DisplayString CarNo => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/car_no");
        public static DisplayString ChangeDestination => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/change_destination");
        public static DisplayString ChangeLength => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/change_length");
        public static DisplayString ChangeWidth => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/change_width");
        /// <summary>
        /// The cheat texts are three separate keys. CheatsDisabledMessage and CheatsEnabledMessage
        /// share the "_message" ending, while CheatsWereEnabled resolves "base/cheats_were_enabled"
        /// and has no such ending.
        /// </summary>
        public static DisplayString CheatsDisabledMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cheats_disabled_message");
        public static DisplayString CheatsEnabledMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cheats_enabled_message");
        public static DisplayString CheatsWereEnabled => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cheats_were_enabled");
        public static DisplayString ChooseName => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/choose_name");
        public static DisplayString Cities => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/cities");
        public static DisplayString City => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/city");
        public static DisplayString CityNames => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/city_names");
        public static DisplayString CityNamesDescription => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/city_names_description");
        public static DisplayString ClickToSeeInfo => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/click_to_see_info");
        public static DisplayString CloseVehicleEditorConfirmation => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/close_vehicle_editor_confirmation");
        public static DisplayString CommonVisibilityTooltip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/common_visibility_tooltip");
        public static DisplayString CompanyColor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/company_color");
        public static DisplayString CompanyName => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/company_name");
        /// <summary>
        /// ConfigureVehicle sits before ConfigureBudgetTotalTooltip, so the order here does not
        /// follow the alphabet. Position in the class has no effect on lookup.
        /// </summary>
        public static DisplayString ConfigureVehicle => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/configure_vehicle");
        public static DisplayString ConfigureBudgetTotalTooltip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/configure_budget_total_tooltip");
        /// <summary>
        /// The seven Console properties from here to ConsoleToggleHotkey all resolve under
        /// "base/console_". ConsoleErrorOccured uses the key "console_error_occured" letter for
        /// letter. Keep the literal identical to the locale entry whatever the property is called.
        /// </summary>
        public static DisplayString ConsoleClear => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_clear");
        public static DisplayString ConsoleClickToOpen => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_click_to_open");
        public static DisplayString ConsoleErrorOccured => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_error_occured");
        public static DisplayString ConsolePressToToggle => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_press_to_toggle");
        public static DisplayString ConsoleRevealLogInExplorer => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_reveal_log_in_explorer");
        public static DisplayString ConsoleShowBannerOnError => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_show_banner_on_error");
        public static DisplayString ConsoleToggleHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/console_toggle_hotkey");
        /// <summary>
        /// ContextMenuRenameRoute's key is ContextMenuRename's key with "_route" added. They are
        /// still two independent literals, and reading one never falls back to the other.
        /// </summary>
        public static DisplayString ContextMenuRename => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/context_menu_rename");
        public static DisplayString ContextMenuRenameRoute => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/context_menu_rename_route");
        public static DisplayString Controls => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/controls");
        public static DisplayString CopiedToClipboard => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/copied_to_clipboard");
        public static DisplayString CopyVehicleTooltip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/copy_vehicle_tooltip");
        public static DisplayString Costs => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/costs");
        public static DisplayString CreateNewGameSave => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/create_new_game_save");
        public static DisplayString Credits => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/credits");
        public static DisplayString Currency => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/currency");
        public static DisplayString CurrentLoan => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/current_loan");
        public static DisplayString CurrentMonth => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/current_month");
        /// <summary>
        /// Demand events come in pairs of a short key and a "_message" key. There are five such
        /// states, Closed, Closing, Decreased, Increased and Spawned, which makes ten properties.
        /// For example, DemandSpawned resolves "base/demand_spawned" and DemandSpawnedMessage
        /// resolves "base/demand_spawned_message".
        /// </summary>
        public static DisplayString DemandClosed => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_closed");
        public static DisplayString DemandClosedMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_closed_message");
        public static DisplayString DemandClosing => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_closing");
        public static DisplayString DemandClosingMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_closing_message");
        public static DisplayString DemandDecreased => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_decreased");
        public static DisplayString DemandDecreasedMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_decreased_message");
        public static DisplayString DemandIncreased => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_increased");
        public static DisplayString DemandIncreasedMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_increased_message");
        /// <summary>
        /// DemandLevel sits inside the demand pairs but has no "_message" partner. It resolves only
        /// "base/demand_level".
        /// </summary>
        public static DisplayString DemandLevel => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_level");
        public static DisplayString DemandSpawned => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_spawned");
        public static DisplayString DemandSpawnedMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demand_spawned_message");
        /// <summary>
        /// Demands and DemandsLimit keep the plural "demands" in their keys ("base/demands",
        /// "base/demands_limit"), unlike the singular "demand_" pairs above them.
        /// </summary>
        public static DisplayString Demands => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demands");
        public static DisplayString DemandsLimit => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/demands_limit");
        public static DisplayString Deposits => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/deposits");
        /// <summary>
        /// The four depot button entries, Buy, Copy, ReleaseAll and SellAll, all end in "_button".
        /// For example, DepotReleaseAllButton gives "base/depot_release_all_button", where
        /// ReleaseAll splits into two words.
        /// </summary>
        public static DisplayString DepotBuyButton => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_buy_button");
        public static DisplayString DepotCantServeVehicleType => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_cant_serve_vehicle_type");
        public static DisplayString DepotCopyButton => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_copy_button");
        public static DisplayString DepotReleaseAllButton => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_release_all_button");
        public static DisplayString DepotSellAllButton => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_sell_all_button");
        /// <summary>
        /// DepotWasDestroyed and DepotWasDestroyedMessage follow the same short-plus-"_message"
        /// pairing as the demand events. Each half is a separate lookup.
        /// </summary>
        public static DisplayString DepotWasDestroyed => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_was_destroyed");
        public static DisplayString DepotWasDestroyedMessage => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_was_destroyed_message");
        public static DisplayString DepotWindowPlaceholder => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depot_window_placeholder");
        public static DisplayString Depots => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/depots");
        public static DisplayString Deselect => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/deselect");
        public static DisplayString Details => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/details");
        public static DisplayString Devices => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/devices");
        /// <summary>
        /// RecipeSuitableFor sits among the D entries although its key starts with "recipe_". Where
        /// it is placed in this class has no effect on the key it resolves.
        /// </summary>
        public static DisplayString RecipeSuitableFor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/recipe_suitable_for");
        public static DisplayString Diesel => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/diesel");
        /// <summary>
        /// The difficulty entries under "base/difficulty_setting_" are of two kinds. Nine end in
        /// "_multiplier" and name what is scaled, and five name levels from very_easy to very_hard.
        /// DifficultySettingLoanInterestMultiplier and DifficultySettingLoanMultiplier are distinct
        /// keys, "loan_interest_multiplier" and "loan_multiplier".
        /// </summary>
        public static DisplayString DifficultySettingDemandMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_demand_multiplier");
        public static DisplayString DifficultySettingDepositCapacityMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_deposit_capacity_multiplier");
        public static DisplayString DifficultySettingEasy => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_easy");
        public static DisplayString DifficultySettingHard => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_hard");
        public static DisplayString DifficultySettingIncomeMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_income_multiplier");
        public static DisplayString DifficultySettingInflationMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_inflation_multiplier");
        public static DisplayString DifficultySettingLoanInterestMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_loan_interest_multiplier");
        public static DisplayString DifficultySettingLoanMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_loan_multiplier");
        public static DisplayString DifficultySettingNormal => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_normal");
        public static DisplayString DifficultySettingRemovePriceMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_remove_price_multiplier");
        public static DisplayString DifficultySettingSettlementGrowthMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_settlement_growth_multiplier");
        public static DisplayString DifficultySettingStartupCapitalMultiplier => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_startup_capital_multiplier");
        /// <summary>
        /// Two-word levels split like other names: DifficultySettingVeryEasy becomes
        /// "base/difficulty_setting_very_easy", and VeryHard becomes "very_hard".
        /// </summary>
        public static DisplayString DifficultySettingVeryEasy => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_very_easy");
        public static DisplayString DifficultySettingVeryHard => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/difficulty_setting_very_hard");
        public static DisplayString Disabled => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/disabled");
        public static DisplayString Dispatcher => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/dispatcher");
        public static DisplayString DistanceTraveled => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/distance_traveled");
        public static DisplayString DistanceUnits => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/distance_units");
        public static DisplayString Duplicate => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/duplicate");
        public static DisplayString Earnings => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/earnings");
        public static DisplayString Economy => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/economy");
        /// <summary>
        /// Electric and Diesel are independent single-word keys, "base/electric" and "base/diesel".
        /// Nothing in this class groups them together.
        /// </summary>
        public static DisplayString Electric => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/electric");
        public static DisplayString Engine => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/engine");
        public static DisplayString EngineIsDisabled => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/engine_is_disabled");
        public static DisplayString Exit => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/exit");
        public static DisplayString Exploring => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/exploring");
        public static DisplayString FilterByCargo => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/filter_by_cargo");
        public static DisplayString FilterByMod => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/filter_by_mod");
        public static DisplayString FilterRowsTooltip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/filter_rows_tooltip");
        public static DisplayString FirstPersonView => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/first_person_view");
        public static DisplayString Fleet => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/fleet");
        /// <summary>
        /// FleetWindowSelectHint resolves "base/fleet_window_select_hint". It takes no parameters,
        /// so any selection-specific text around it comes from elsewhere.
        /// </summary>
        public static DisplayString FleetWindowSelectHint => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/fleet_window_select_hint");
        public static DisplayString Flip => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/flip");
        public static DisplayString FollowVehicle => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/follow_vehicle");
        /// <summary>
        /// The key here is "free_camare_plane_mode_hotkey", spelled to match the property name
        /// exactly. It does not share the "free_camera_" prefix used by the hotkey keys below it.
        /// Renaming the property or editing the literal alone would break the link between the two.
        /// </summary>
        public static DisplayString FreeCamarePlaneModeHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camare_plane_mode_hotkey");
        /// <summary>
        /// FreeCamera, FreeCameraAddKeyframe, FreeCameraEditor and the five FreeCamera hotkey
        /// properties share the "free_camera" key prefix. FreeCameraFovHotkey gives
        /// "free_camera_fov_hotkey", because "Fov" has one capital and so counts as one word.
        /// </summary>
        public static DisplayString FreeCamera => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera");
        public static DisplayString FreeCameraAddKeyframe => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_add_keyframe");
        public static DisplayString FreeCameraEditor => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_editor");
        public static DisplayString FreeCameraFastSlowHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_fast_slow_hotkey");
        public static DisplayString FreeCameraFovHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_fov_hotkey");
        public static DisplayString FreeCameraMoveHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_move_hotkey");
        /// <summary>
        /// FreeCameraPlaybackSpeedHotkey splits PlaybackSpeed into two words and gives
        /// "base/free_camera_playback_speed_hotkey". FreeCameraFastSlowHotkey likewise becomes
        /// "fast_slow".
        /// </summary>
        public static DisplayString FreeCameraPlaybackSpeedHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_playback_speed_hotkey");
        /// <summary>
        /// A new entry follows the same one-line form as every property here: a static
        /// DisplayString property whose getter passes its own "base/" key to GetString. Nothing
        /// else in this class registers or lists the key, so the literal is the only link between
        /// the property and its text.
        /// </summary>
        public static DisplayString FreeCameraRotateHotkey => LazyManager<QuateRel.Localization.LocaleManager>.Current.Locale.GetString("base/free_camera_rotate_hotkey");
    }
}
