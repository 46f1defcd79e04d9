/*
 * Builds the settings window. InitializeFrame fixes the frame's size and priority, then makes four
 * tabs through AddPage and fills each with a static page builder. Each builder reads the current
 * Settings instance and adds rows bound straight to its Setting objects, either by passing the
 * Setting or by getter and setter lambdas, so the window keeps no values of its own. The language,
 * autosave and key-reset rows use helpers that turn a choice into a write on Settings.
 */
using System;
using System.Linq;
using UnityEngine;
using QuateRel.Localization;
using QuateRel.MainMenu;
using QuateRel.SceneControl;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// The player's preferences, in Game, Video, Audio and Controls tabs. Each row reads and writes
    /// its Setting directly, and Settings saves itself on every change, so there is no apply step.
    /// Opened from the main menu and from the in-game menu.
    /// </summary>
    public class SettingsWindow : TabbedRichWindow
    {
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            // The window is fixed in place and borrows GameSettingsWindow's priority rather than
            // defining its own.
            Draggable = false;
            Priority = GameSettingsWindow.DefaultPriority;
            Width = 548f;
            Height = 740f;
            Title = S.Settings;

            // AddPage adds one tab per call, so the order of these four lines is the tab order.
            InitializeGamePage(AddPage(S.Game));
            InitializeVideoPage(AddPage(S.Video));
            InitializeAudioPage(AddPage(S.Audio));
            InitializeControlsPage(AddPage(S.Controls));
        }

        protected override void Prepare()
        {
            base.Prepare();
            Overlay.ShowFor(this, true);
        }

        /// <summary>
        /// Adds the header, then one hotkey row per tuple in argument order, so the tuple order at
        /// each call is the order on screen. An empty list still adds the header.
        /// </summary>
        private static void AddHotkeys(SettingsControl control, string header, params (string Name, Setting<Hotkey> Setting)[] hotkeys)
        {
            control.AddHeader(header);
            foreach (var (name, setting) in hotkeys)
            {
                control.AddHotkey(name, null, setting);
            }
        }

        /// <summary>
        /// The slider gets lambdas over setting.Value rather than the Setting itself, so every move
        /// writes the value at once. The numbers 0, 100 and 10 are the same for all four volumes.
        /// </summary>
        private static void AddVolume(SettingsControl control, string name, Setting<float> setting)
        {
            control.AddPercentSlider(name, null, () => setting.Value, value => setting.Value = value, 0, 100, 10);
        }

        private static void InitializeAudioPage(SettingsControl control)
        {
            // Each page builder fetches Settings itself, so the builders share no field and can
            // stay static.
            var settings = Manager<Settings>.Current;
            AddVolume(control, S.MasterVolume, settings.GlobalVolume);
            AddVolume(control, S.MusicVolume, settings.MusicVolume);
            AddVolume(control, S.AmbientVolume, settings.AmbientVolume);
            AddVolume(control, S.HornVolume, settings.HornVolume);
            control.AddSeparator();
            control.AddToggle(S.LowerMusicOnPause, null, settings.LowerMusicOnPause);
            control.AddToggle(S.PlayAudioInBackground, null, settings.PlayAudioInBackground);
        }

        private static void InitializeControlsPage(SettingsControl control)
        {
            var settings = Manager<Settings>.Current;
            // Toggles receive the Setting object itself, so the row reads and writes it with no
            // lambdas.
            control.AddToggle(S.SettingEdgeScroll, null, settings.EdgeScroll);
            control.AddToggle(S.SettingInvertScroll, null, settings.InvertScrollDirection);
            control.AddToggle(S.SettingRightClickToCancel, null, settings.RightMouseButtonClickToCancel);
            control.AddToggle(S.SettingCameraAutomationName, S.SettingCameraAutomationDescription, settings.UseNumpadToCameraAutomation);
            control.AddDropdown(S.SettingLockCursor, null, settings.LockCursor);

            AddHotkeys(control, S.SettingsGeneralHotkeys,
                (S.ToggleUIHotkey, settings.ToggleUIKey),
                (S.ToggleFullscreenHotkey, settings.ToggleFullscreenHotkey),
                (S.ToggleOrthographicCameraHotkey, settings.ToggleOrthographicKey),
                (S.ToggleFreeCameraHotkey, settings.ToggleFreeCameraKey),
                (S.ToggleAltModeHotkey, settings.ToggleAltModeKey),
                (S.CloseAllWindowsHotkey, settings.CloseAllWindowsKey),
                (S.ConsoleToggleHotkey, settings.ToggleConsoleKey),
                (S.NextTrackHotkey, settings.NextTrackKey));
            AddHotkeys(control, S.SettingsGameSpeedHotkeys,
                (S.PauseHotkey, settings.PauseKey),
                (string.Format(S.GameSpeedHotkey, 1), settings.GameSpeedKey1),
                (string.Format(S.GameSpeedHotkey, 2), settings.GameSpeedKey2),
                (string.Format(S.GameSpeedHotkey, 3), settings.GameSpeedKey3),
                (S.IncreaseGameSpeedHotkey, settings.IncreaseGameSpeedKey),
                (S.DecreaseGameSpeedHotkey, settings.DecreaseGameSpeedKey));
            AddHotkeys(control, S.SettingsToolbarHotkeys,
                (string.Format(S.ToolbarHotkey, 1), settings.ToolbarKey1),
                (string.Format(S.ToolbarHotkey, 2), settings.ToolbarKey2),
                (string.Format(S.ToolbarHotkey, 3), settings.ToolbarKey3),
                (string.Format(S.ToolbarHotkey, 4), settings.ToolbarKey4),
                (string.Format(S.ToolbarHotkey, 5), settings.ToolbarKey5),
                (string.Format(S.ToolbarHotkey, 6), settings.ToolbarKey6),
                (string.Format(S.ToolbarHotkey, 7), settings.ToolbarKey7),
                (string.Format(S.ToolbarHotkey, 8), settings.ToolbarKey8),
                (string.Format(S.ToolbarHotkey, 9), settings.ToolbarKey9),
                (S.BulldozeHotkey, settings.BulldozeKey));
            AddHotkeys(control, S.SettingsCameraHotkeys,
                (S.MoveForwardHotkey, settings.CameraMoveForwardKey),
                (S.MoveLeftHotkey, settings.CameraMoveLeftKey),
                (S.MoveBackwardHotkey, settings.CameraMoveBackwardKey),
                (S.MoveRightHotkey, settings.CameraMoveRightKey),
                (S.RotateUpHotkey, settings.CameraRotateUpKey),
                (S.RotateLeftHotkey, settings.CameraRotateLeftKey),
                (S.RotateDownHotkey, settings.CameraRotateDownKey),
                (S.RotateRightHotkey, settings.CameraRotateRightKey),
                (S.ZoomInHotkey, settings.CameraZoomInKey),
                (S.ZoomOutHotkey, settings.CameraZoomOutKey));
            AddHotkeys(control, S.SettingsVehicleCameraHotkeys,
                (S.NextViewHotkey, settings.NextViewKey),
                (S.PreviousViewHotkey, settings.PreviousViewKey));
            // This group reuses the camera group's move labels but binds the FreeCamera settings,
            // so the same label appears under two headers with different keys.
            AddHotkeys(control, S.SettingsFreeCameraHotkeys,
                (S.MoveForwardHotkey, settings.FreeCameraMoveForwardKey),
                (S.MoveLeftHotkey, settings.FreeCameraMoveLeftKey),
                (S.MoveBackwardHotkey, settings.FreeCameraMoveBackwardKey),
                (S.MoveRightHotkey, settings.FreeCameraMoveRightKey),
                (S.MoveUpHotkey, settings.FreeCameraMoveUpKey),
                (S.MoveDownHotkey, settings.FreeCameraMoveDownKey),
                (S.RollLeftHotkey, settings.FreeCameraRollLeftKey),
                (S.ResetRollHotkey, settings.FreeCameraResetRollKey),
                (S.RollRightHotkey, settings.FreeCameraRollRightKey),
                (S.FreeCameraCursorLockHotkey, settings.FreeCameraCursorLockKey),
                (S.FreeCameraMoveFastHotkey, settings.FreeCameraFastKey),
                (S.FreeCameraMoveSlowHotkey, settings.FreeCameraSlowKey));
            AddHotkeys(control, S.SettingsCameraPlaybackHotkeys,
                (S.FreeCameraTogglePlaybackHotkey, settings.CameraPlaybackToggleKey),
                (S.SlowDownPlaybackHotkey, settings.CameraPlaybackSlowDownKey),
                (S.ResetPlaybackSpeedHotkey, settings.CameraPlaybackResetSpeedKey),
                (S.SpeedUpPlaybackHotkey, settings.CameraPlaybackSpeedUpKey));
            AddHotkeys(control, S.SettingsTrackBuilderToolHotkeys,
                (S.NextBridgeHotkey, settings.BridgeAssetKey),
                (S.NextTunnelHotkey, settings.TunnelAssetKey),
                (S.IncreaseCursorHeightHotkey, settings.IncreaseCursorHeightKey),
                (S.DecreaseCursorHeightHotkey, settings.DecreaseCursorHeightKey),
                (S.ElectrificationHotkey, settings.ElectrificationKey));
            AddHotkeys(control, S.SettingsStationBuilderToolHotkeys,
                (S.IncreaseStationLengthHotkey, settings.IncreaseStationLengthKey),
                (S.DecreaseStationLengthHotkey, settings.DecreaseStationLengthKey),
                (S.IncreaseStationWidthHotkey, settings.IncreaseStationWidthKey),
                (S.DecreaseStationWidthHotkey, settings.DecreaseStationWidthKey));
            AddHotkeys(control, S.SettingsRailSignalBuilderToolHotkeys,
                (S.RailSignalBuilderToolMultipleModeHotkey, settings.MultipleSignalModeKey),
                (S.RailSignalBuilderToolDecreaseSpacingHotkey, settings.DecreaseSignalSpacingKey),
                (S.RailSignalBuilderToolIncreaseSpacingHotkey, settings.IncreaseSignalSpacingKey));
            AddHotkeys(control, S.SettingsTntToolHotkeys,
                (S.IncreaseExplosionRadiusHotkey, settings.IncreaseExplosionRadiusKey),
                (S.DecreaseExplosionRadiusHotkey, settings.DecreaseExplosionRadiusKey));

            control.AddSeparator();
            // The reset goes through a negative confirmation dialog. Because settings is captured
            // here, the reset acts on the instance read when the page was built.
            control.AddButton(S.SettingsResetKeyMappings, null, S.SettingsResetKeyMappings, item =>
                Dialog.ShowNegativeConfirmation(() => ResetHotkeys(settings)));
        }

        private static void InitializeGamePage(SettingsControl control)
        {
            var settings = Manager<Settings>.Current;
            // The shown value is the display name of the locale in use, and the options come from
            // CreateLanguageOptions. A pick runs that option's action rather than writing a
            // Setting here.
            control.AddDropdown(S.Language, null, Locale.Current.DisplayName, CreateLanguageOptions(settings));
            control.AddDropdown(S.DistanceUnits, null, settings.Units);
            control.AddDropdown(S.PowerUnits, null, settings.PowerUnits);
            // UI scale uses the same lambda form as the volumes, with 50, 200 and 25 in place of
            // 0, 100 and 10.
            control.AddPercentSlider(S.UIScale, null, () => settings.UIScale.Value, value => settings.UIScale.Value = value, 50, 200, 25);
            control.AddDropdown(S.SettingDayNightCycle, null, settings.DayNightCycle);
            // The up-down row gets its starting text from the current AutosaveInterval value and a
            // fixed list of 13 options, each of which writes its own minutes value.
            control.AddUpDown(S.AutosaveInterval, null, GetAutosaveIntervalText(settings.AutosaveInterval.Value),
                CreateAutosaveIntervalOptions(settings.AutosaveInterval));
            control.AddToggle(S.UTurnsAtIntersections, S.SettingUTurnsAtIntersectionsDescription, settings.UTurnsAtIntersections);
            control.AddToggle(S.SettingsSlowDownOnCriticalNotification, null, settings.SlowDownOnCriticalNotification);

            control.AddHeader(S.SettingsAccessibility);
            control.AddToggle(S.SettingReduceWhiteMode, null, settings.ReduceWhiteMode);
            control.AddToggle(S.SettingForceSoftwareCursor, S.SettingForceSoftwareCursorDescription, settings.ForceSoftwareCursor);

            control.AddHeader(S.SettingsOther);
            control.AddToggle(S.Cheats, S.SettingCheatsWarning, settings.Cheats);
            control.AddToggle(S.SettingsAnalyticsOptOut, S.SettingsAnalyticsOptOutDescription, settings.AnalyticsOptOut);
        }

        private static void InitializeVideoPage(SettingsControl control)
        {
            var settings = Manager<Settings>.Current;
            control.AddToggle(S.Vsync, null, settings.VSync);
            // Render quality and view distance bind like the volumes, through lambdas over Value.
            control.AddPercentSlider(S.RenderQuality, S.RenderQualitySettingDescription,
                () => settings.RenderQuality.Value, value => settings.RenderQuality.Value = value, 50, 100, 10);
            control.AddPercentSlider(S.ViewDistance, null,
                () => settings.ViewDistance.Value, value => settings.ViewDistance.Value = value, 50, 200, 25);
            control.AddToggle(S.Shadows, S.ShadowsSettingDescription, settings.Shadows);
            control.AddToggle(S.LandscapeShadows, null, settings.LandscapeShadows);
            control.AddToggle(S.SettingAO, S.SettingAODescription, settings.AO);
            control.AddToggle(S.SettingClouds, null, settings.Clouds);
            control.AddToggle(S.UIBlur, null, settings.UIBlur);
            control.AddToggle(S.CameraEffects, null, settings.CameraEffects);
            control.AddToggle(S.TiltshiftEffect, null, settings.TiltShiftEffect);
        }

        /// <summary>
        /// Autosave every 5 to 60 minutes in 5 minute steps, or never (0).
        /// </summary>
        private static SettingsWindowUpDownItem.Option[] CreateAutosaveIntervalOptions(Setting<int> setting)
        {
            // With 13 slots, i runs from 0 to 12, so minutes runs 0, 5, 10 and so on up to 60.
            var options = new SettingsWindowUpDownItem.Option[13];
            for (var i = 0; i < options.Length; i++)
            {
                // minutes is declared inside the loop so each lambda keeps its own copy. A lambda
                // using i*5 would see i at 13 after the loop and write 65 for every option.
                var minutes = i * 5;
                options[i] = new SettingsWindowUpDownItem.Option(GetAutosaveIntervalText(minutes), () => setting.Value = minutes);
            }
            return options;
        }

        /// <summary>
        /// The locales the loaded packs hold, hidden ones left out. The one picked is kept as the
        /// override; the main menu reloads to show its texts, elsewhere it applies from the next
        /// scene on.
        /// </summary>
        private static SettingsWindowDropdownItem.Option[] CreateLanguageOptions(Settings settings)
        {
            // Sorting by LanguageCode keeps the option order the same whatever order the asset
            // library returns locales in.
            return Manager<AssetLibrary>.Current.GetAll<Locale>()
                .Where(x => !x.Hidden)
                .OrderBy(x => x.LanguageCode)
                .Select(x => new SettingsWindowDropdownItem.Option(x.DisplayName, () =>
                {
                    // Locales are compared by AssetUri, so picking the language already in use
                    // changes nothing and does not reload the main menu.
                    if (x.AssetUri == Locale.Current.AssetUri)
                    {
                        return;
                    }

                    // The override is stored before the flag is set and before any reload starts.
                    settings.LocaleOverride.Value = x.AssetUri;
                    LocaleManager.SetLocaleChangedFlag();
                    if (SceneController.Current is MainMenuController)
                    {
                        Helper.ReloadCurrentScene();
                    }
                }))
                .ToArray();
        }

        private static string GetAutosaveIntervalText(int minutes)
        {
            // Any value of 0 or less reads as never, and 15 gives 15 followed by S.MinutesShort.
            // The cast gives both branches the type string.
            return minutes > 0 ? $"{minutes}{S.MinutesShort}" : (string)S.Never;
        }

        /// <summary>
        /// Puts every hotkey back to its default in one save.
        /// </summary>
        private static void ResetHotkeys(Settings settings)
        {
            using (settings.BatchSet())
            {
                // Reflection finds every public property whose type is exactly Setting<Hotkey>, so
                // a hotkey added to Settings is reset without editing this method.
                foreach (var property in typeof(Settings).GetProperties())
                {
                    if (property.PropertyType == typeof(Setting<Hotkey>))
                    {
                        ((Setting<Hotkey>)property.GetValue(settings)).Reset();
                    }
                }
            }
        }

        private SettingsControl AddPage(string name)
        {
            // Each page is its own instance, and page.Initialize hands back the SettingsControl
            // that the builders fill.
            var page = Instantiate(R.Game.UI.Settings.SettingsPage);
            var control = page.Initialize();
            // The tab holds the page's transform, so the rows the builders add live under that
            // tab.
            AddTab(name, page.transform, UIColors.Solid.ContentBackground, TabContentHideMode.Deactivate);
            return control;
        }
    }
}
