/*
 * Keeps the game's user preferences as Setting<T> properties on one object and stores them as a
 * JSON file. On initialization the file is read. Key fixes for old versions run before the values
 * are copied in, and default resets run after. Then every stored setting is subscribed so that any
 * later change rewrites the whole file. Properties are found by reflection, so adding a Setting<T>
 * property is enough to have it loaded, saved and watched, unless it carries JsonIgnore. The
 * skipSave flag, set through BatchSet or during migration, holds back writes so that several
 * changes end in one save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using QuateRel.AssetManagement;
using QuateRel.Game.UI;
using QuateRel.Theming;
using QuateRel.UI;
using QuateRel.Utils;

namespace QuateRel
{
	/// <summary>
	/// Save and the batch helper read skipSave through Settings.Current rather than through this,
	/// so the flag that counts is the one on that instance.
	/// </summary>
	public class Settings : Manager<Settings>
	{
		/// <summary>
		/// Scope object for grouping changes: create it with BatchSet in a using block, change any
		/// number of settings, and one save happens when the block ends. The struct carries no
		/// data; all of its state is the skipSave flag on Settings.Current. Batches do not nest:
		/// the first Dispose clears the flag, so later changes inside an outer batch each save
		/// again.
		/// </summary>
		public struct SettingsBatchSet : IDisposable
		{
			/// <summary>
			/// Holds back saves from OnValueChanged until Dispose, and returns the struct so
			/// BatchSet can hand it straight to a using statement.
			/// </summary>
			public SettingsBatchSet Begin()
			{
				Settings.Current.skipSave = true;
				return this;
			}

			/// <summary>
			/// The flag must be cleared before Save is called, because Save returns without writing
			/// while skipSave is set. This runs even when no setting changed, so every batch ends
			/// with one file write.
			/// </summary>
			public void Dispose()
			{
				Settings.Current.skipSave = false;
				Settings.Current.Save();
			}
		}

		/// <summary>
		/// While true, Save does nothing; SaveInternal ignores it. SettingsBatchSet sets it, and
		/// OnLoaded sets it for a short time.
		/// </summary>
		private bool skipSave;

		/// <summary>
		/// Each hotkey is a Setting&lt;Hotkey&gt; whose default is a Hotkey converted into the
		/// setting by the initializer. The attribute's first argument is a base/ key string. The
		/// fourth argument is non-null only on the first entry of each run, where it holds a
		/// base/settings_..._hotkeys key. OnLoaded resets this key for files below version 2, so a
		/// change to this default also reaches older files.
		/// </summary>
		[HotkeySetting("base/toggle_ui_hotkey", null, null, "base/settings_general_hotkeys", false)]
		public Setting<Hotkey> ToggleUIKey
		{
			get;
		} = new Hotkey(KeyCode.F11);

		[HotkeySetting("base/toggle_fullscreen_hotkey", null, null, null, false)]
		public Setting<Hotkey> ToggleFullscreenHotkey
		{
			get;
		} = new Hotkey(KeyCode.Return, KeyModifier.Alt);

		[HotkeySetting("base/toggle_orthographic_camera_hotkey", null, null, null, false)]
		public Setting<Hotkey> ToggleOrthographicKey
		{
			get;
		} = new Hotkey(KeyCode.F9);

		[HotkeySetting("base/toggle_free_camera_hotkey", null, null, null, false)]
		public Setting<Hotkey> ToggleFreeCameraKey
		{
			get;
		} = new Hotkey(KeyCode.F10);

		[HotkeySetting("base/toggle_alt_mode_hotkey", null, null, null, false)]
		public Setting<Hotkey> ToggleAltModeKey
		{
			get;
		} = new Hotkey(KeyCode.LeftAlt);

		[HotkeySetting("base/close_all_windows_hotkey", null, null, null, false)]
		public Setting<Hotkey> CloseAllWindowsKey
		{
			get;
		} = new Hotkey(KeyCode.Delete);

		[HotkeySetting("base/multiple_mode", null, null, null, false)]
		public Setting<Hotkey> MultipleModeKey
		{
			get;
		} = new Hotkey(KeyCode.LeftShift);

		[HotkeySetting("base/console_toggle_hotkey", null, null, null, false)]
		public Setting<Hotkey> ToggleConsoleKey
		{
			get;
		} = new Hotkey(KeyCode.BackQuote, KeyModifier.Control);

		[HotkeySetting("base/next_track_hotkey", null, null, null, false)]
		public Setting<Hotkey> NextTrackKey
		{
			// Built with no arguments, unlike most hotkeys here. OnLoaded also resets it for files
			// older than version 2.
			get;
		} = new Hotkey();

		[HotkeySetting("base/pause_hotkey", null, null, "base/settings_game_speed_hotkeys", false)]
		public Setting<Hotkey> PauseKey
		{
			// Built from two HotkeyValue entries, Space and BackQuote; the camera movement keys
			// below use the same two-value form.
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.Space), new HotkeyValue(KeyCode.BackQuote));

		/// <summary>
		/// The three game speed entries share one key string and differ only in the one-element
		/// array passed second: 1x, 4x and 8x.
		/// </summary>
		[HotkeySetting("base/game_speed_hotkey", new string[] { "1x" }, null, null, false)]
		public Setting<Hotkey> GameSpeedKey1
		{
			get;
		} = new Hotkey(KeyCode.Alpha1);

		[HotkeySetting("base/game_speed_hotkey", new string[] { "4x" }, null, null, false)]
		public Setting<Hotkey> GameSpeedKey2
		{
			get;
		} = new Hotkey(KeyCode.Alpha2);

		[HotkeySetting("base/game_speed_hotkey", new string[] { "8x" }, null, null, false)]
		public Setting<Hotkey> GameSpeedKey3
		{
			get;
		} = new Hotkey(KeyCode.Alpha3);

		[HotkeySetting("base/increase_game_speed_hotkey", null, null, null, false)]
		public Setting<Hotkey> IncreaseGameSpeedKey
		{
			get;
		} = new Hotkey(KeyCode.Equals);

		[HotkeySetting("base/decrease_game_speed_hotkey", null, null, null, false)]
		public Setting<Hotkey> DecreaseGameSpeedKey
		{
			get;
		} = new Hotkey(KeyCode.Minus);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "1" }, null, "base/settings_toolbar_hotkeys", false)]
		public Setting<Hotkey> ToolbarKey1
		{
			get;
		} = new Hotkey(KeyCode.Alpha1, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "2" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey2
		{
			get;
		} = new Hotkey(KeyCode.Alpha2, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "3" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey3
		{
			get;
		} = new Hotkey(KeyCode.Alpha3, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "4" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey4
		{
			get;
		} = new Hotkey(KeyCode.Alpha4, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "5" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey5
		{
			get;
		} = new Hotkey(KeyCode.Alpha5, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "6" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey6
		{
			get;
		} = new Hotkey(KeyCode.Alpha6, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "7" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey7
		{
			get;
		} = new Hotkey(KeyCode.Alpha7, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "8" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey8
		{
			get;
		} = new Hotkey(KeyCode.Alpha8, KeyModifier.Control);

		[HotkeySetting("base/toolbar_hotkey", new string[] { "9" }, null, null, false)]
		public Setting<Hotkey> ToolbarKey9
		{
			get;
		} = new Hotkey(KeyCode.Alpha9, KeyModifier.Control);

		[HotkeySetting("base/bulldoze_hotkey", null, null, null, false)]
		public Setting<Hotkey> BulldozeKey
		{
			// OnLoaded resets this key when the stored version is below 1, so files from before
			// that version get this default whatever they held.
			get;
		} = new Hotkey(KeyCode.E);

		[HotkeySetting("base/fleet", null, null, "base/settings_windows_hotkeys", false)]
		public Setting<Hotkey> FleetKey
		{
			get;
		} = new Hotkey(KeyCode.F2);

		[HotkeySetting("base/headquarters", null, null, null, false)]
		public Setting<Hotkey> HeadquartersKey
		{
			get;
		} = new Hotkey();

		[HotkeySetting("base/budget_summary_tooltip", null, null, null, false)]
		public Setting<Hotkey> BudgetSummaryKey
		{
			get;
		} = new Hotkey();

		[HotkeySetting("base/vehicle_replacement", null, null, null, false)]
		public Setting<Hotkey> VehicleReplacementKey
		{
			get;
		} = new Hotkey();

		[HotkeySetting("base/research_management", null, null, null, false)]
		public Setting<Hotkey> ResearchManagementKey
		{
			get;
		} = new Hotkey(KeyCode.F3);

		[HotkeySetting("base/notifications", null, null, null, false)]
		public Setting<Hotkey> NotificationsKey
		{
			get;
		} = new Hotkey();

		[HotkeySetting("base/rotate", null, null, "base/settings_builder_tool_hotkeys", false)]
		public Setting<Hotkey> RotateKey
		{
			get;
		} = new Hotkey(KeyCode.R);

		/// <summary>
		/// Uses the same key string as IncreaseCursorHeightKey below but a Control-modified
		/// default. The two are told apart by property name, which is also their JSON key.
		/// </summary>
		[HotkeySetting("base/increase_cursor_height_hotkey", null, null, null, false)]
		public Setting<Hotkey> IncreaseBuildingHeightKey
		{
			get;
		} = new Hotkey(KeyCode.X, KeyModifier.Control);

		[HotkeySetting("base/decrease_cursor_height_hotkey", null, null, null, false)]
		public Setting<Hotkey> DecreaseBuildingHeightKey
		{
			get;
		} = new Hotkey(KeyCode.Z, KeyModifier.Control);

		[HotkeySetting("base/track_builder_tool_mode_bridge", null, null, "base/settings_track_builder_tool_hotkeys", false)]
		public Setting<Hotkey> BridgeModeKey
		{
			get;
		} = new Hotkey(KeyCode.B);

		[HotkeySetting("base/next_bridge_hotkey", null, null, null, false)]
		public Setting<Hotkey> BridgeAssetKey
		{
			get;
		} = new Hotkey(KeyCode.N);

		[HotkeySetting("base/track_builder_tool_mode_tunnel", null, null, null, false)]
		public Setting<Hotkey> TunnelModeKey
		{
			get;
		} = new Hotkey(KeyCode.T);

		[HotkeySetting("base/next_tunnel_hotkey", null, null, null, false)]
		public Setting<Hotkey> TunnelAssetKey
		{
			get;
		} = new Hotkey(KeyCode.Y);

		[HotkeySetting("base/increase_cursor_height_hotkey", null, null, null, false)]
		public Setting<Hotkey> IncreaseCursorHeightKey
		{
			get;
		} = new Hotkey(KeyCode.X);

		[HotkeySetting("base/decrease_cursor_height_hotkey", null, null, null, false)]
		public Setting<Hotkey> DecreaseCursorHeightKey
		{
			get;
		} = new Hotkey(KeyCode.Z);

		[HotkeySetting("base/electrification_hotkey", null, null, null, false)]
		public Setting<Hotkey> ElectrificationKey
		{
			get;
		} = new Hotkey(KeyCode.I);

		[HotkeySetting("base/increase_station_length_hotkey", null, null, "base/settings_station_builder_tool_hotkeys", false)]
		public Setting<Hotkey> IncreaseStationLengthKey
		{
			get;
		} = new Hotkey(KeyCode.X);

		[HotkeySetting("base/decrease_station_length_hotkey", null, null, null, false)]
		public Setting<Hotkey> DecreaseStationLengthKey
		{
			get;
		} = new Hotkey(KeyCode.Z);

		[HotkeySetting("base/increase_station_width_hotkey", null, null, null, false)]
		public Setting<Hotkey> IncreaseStationWidthKey
		{
			get;
		} = new Hotkey(KeyCode.V);

		[HotkeySetting("base/decrease_station_width_hotkey", null, null, null, false)]
		public Setting<Hotkey> DecreaseStationWidthKey
		{
			get;
		} = new Hotkey(KeyCode.C);

		[HotkeySetting("base/rail_signal_builder_tool_multiple_mode_hotkey", null, null, "base/settings_rail_signal_builder_tool_hotkeys", false)]
		public Setting<Hotkey> MultipleSignalModeKey
		{
			get;
		} = new Hotkey(KeyCode.Z);

		[HotkeySetting("base/rail_signal_builder_tool_decrease_spacing_hotkey", null, null, null, false)]
		public Setting<Hotkey> DecreaseSignalSpacingKey
		{
			get;
		} = new Hotkey(KeyCode.X);

		[HotkeySetting("base/rail_signal_builder_tool_increase_spacing_hotkey", null, null, null, false)]
		public Setting<Hotkey> IncreaseSignalSpacingKey
		{
			get;
		} = new Hotkey(KeyCode.C);

		[HotkeySetting("base/rail_signal_builder_tool_signal_distance", null, null, null, false)]
		public Setting<Hotkey> ShowSignalDistanceKey
		{
			get;
		} = new Hotkey(KeyCode.B);

		[HotkeySetting("base/rail_signal_builder_tool_highlight_signal_blocks", null, null, null, false)]
		public Setting<Hotkey> HighlightSignalBlocksKey
		{
			get;
		} = new Hotkey(KeyCode.V);

		[HotkeySetting("base/decoration_builder_tool_increase_rotation", null, null, "base/settings_decoration_builder_tool_hotkeys", false)]
		public Setting<Hotkey> IncreaseCustomRotationKey
		{
			get;
		} = new Hotkey(KeyCode.V);

		[HotkeySetting("base/decoration_builder_tool_decrease_rotation", null, null, null, false)]
		public Setting<Hotkey> DecreaseCustomRotationKey
		{
			get;
		} = new Hotkey(KeyCode.C);

		[HotkeySetting("base/decoration_builder_tool_increase_scale", null, null, null, false)]
		public Setting<Hotkey> IncreaseCustomScaleKey
		{
			get;
		} = new Hotkey(KeyCode.V, KeyModifier.Control);

		[HotkeySetting("base/decoration_builder_tool_decrease_scale", null, null, null, false)]
		public Setting<Hotkey> DecreaseCustomScaleKey
		{
			get;
		} = new Hotkey(KeyCode.C, KeyModifier.Control);

		[HotkeySetting("base/decoration_builder_tool_reset", null, null, null, false)]
		public Setting<Hotkey> ResetCustomTransformKey
		{
			get;
		} = new Hotkey(KeyCode.B);

		[HotkeySetting("base/precise_mode", null, null, "base/settings_object_remover_tool_hotkeys", false)]
		public Setting<Hotkey> PreciseRemovingKey
		{
			get;
		} = new Hotkey(KeyCode.LeftControl);

		[HotkeySetting("base/greedy_mode", null, null, null, false)]
		public Setting<Hotkey> GreedyRemovingKey
		{
			get;
		} = new Hotkey(KeyCode.LeftShift);

		/// <summary>
		/// This entry and the next are the only ones that pass true as the last attribute argument.
		/// </summary>
		[HotkeySetting("base/increase_explosion_radius_hotkey", null, null, "base/settings_tnt_tool_hotkeys", true)]
		public Setting<Hotkey> IncreaseExplosionRadiusKey
		{
			get;
		} = new Hotkey(KeyCode.X);

		[HotkeySetting("base/decrease_explosion_radius_hotkey", null, null, null, true)]
		public Setting<Hotkey> DecreaseExplosionRadiusKey
		{
			get;
		} = new Hotkey(KeyCode.Z);

		[HotkeySetting("base/move_forward_hotkey", null, null, "base/settings_camera_hotkeys", false)]
		public Setting<Hotkey> CameraMoveForwardKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.W), new HotkeyValue(KeyCode.UpArrow));

		[HotkeySetting("base/move_left_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraMoveLeftKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.A), new HotkeyValue(KeyCode.LeftArrow));

		[HotkeySetting("base/move_backward_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraMoveBackwardKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.S), new HotkeyValue(KeyCode.DownArrow));

		[HotkeySetting("base/move_right_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraMoveRightKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.D), new HotkeyValue(KeyCode.RightArrow));

		[HotkeySetting("base/rotate_up_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraRotateUpKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.W, KeyModifier.Control), new HotkeyValue(KeyCode.UpArrow, KeyModifier.Control));

		[HotkeySetting("base/rotate_left_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraRotateLeftKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.A, KeyModifier.Control), new HotkeyValue(KeyCode.LeftArrow, KeyModifier.Control));

		[HotkeySetting("base/rotate_down_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraRotateDownKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.S, KeyModifier.Control), new HotkeyValue(KeyCode.DownArrow, KeyModifier.Control));

		[HotkeySetting("base/rotate_right_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraRotateRightKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.D, KeyModifier.Control), new HotkeyValue(KeyCode.RightArrow, KeyModifier.Control));

		[HotkeySetting("base/zoom_in_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraZoomInKey
		{
			// Reset together with CameraZoomOutKey for files below version 1.
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.D, KeyModifier.Shift), new HotkeyValue(KeyCode.RightArrow, KeyModifier.Shift));

		[HotkeySetting("base/zoom_out_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraZoomOutKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.A, KeyModifier.Shift), new HotkeyValue(KeyCode.LeftArrow, KeyModifier.Shift));

		[HotkeySetting("base/train_horn", null, null, "base/settings_vehicle_camera_hotkeys", false)]
		public Setting<Hotkey> HornKey
		{
			get;
		} = new Hotkey(KeyCode.H);

		[HotkeySetting("base/next_view_hotkey", null, null, null, false)]
		public Setting<Hotkey> NextViewKey
		{
			get;
		} = new Hotkey(KeyCode.X);

		[HotkeySetting("base/previous_view_hotkey", null, null, null, false)]
		public Setting<Hotkey> PreviousViewKey
		{
			get;
		} = new Hotkey(KeyCode.Z);

		[HotkeySetting("base/free_camare_plane_mode_hotkey", null, null, "base/settings_free_camera_hotkeys", false)]
		public Setting<Hotkey> FreeCameraPlaneModeKey
		{
			get;
		} = new Hotkey(KeyCode.P);

		[HotkeySetting("base/free_camera_view_walk_mode", null, null, null, false)]
		public Setting<Hotkey> FreeCameraWalkModeKey
		{
			get;
		} = new Hotkey(KeyCode.G);

		[HotkeySetting("base/move_forward_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraMoveForwardKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.W), new HotkeyValue(KeyCode.UpArrow));

		[HotkeySetting("base/move_left_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraMoveLeftKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.A), new HotkeyValue(KeyCode.LeftArrow));

		[HotkeySetting("base/move_backward_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraMoveBackwardKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.S), new HotkeyValue(KeyCode.DownArrow));

		[HotkeySetting("base/move_right_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraMoveRightKey
		{
			get;
		} = new Hotkey(new HotkeyValue(KeyCode.D), new HotkeyValue(KeyCode.RightArrow));

		[HotkeySetting("base/move_up_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraMoveUpKey
		{
			get;
		} = new Hotkey(KeyCode.E);

		[HotkeySetting("base/move_down_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraMoveDownKey
		{
			get;
		} = new Hotkey(KeyCode.Q);

		[HotkeySetting("base/roll_left_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraRollLeftKey
		{
			get;
		} = new Hotkey(KeyCode.Z);

		[HotkeySetting("base/reset_roll_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraResetRollKey
		{
			get;
		} = new Hotkey(KeyCode.X);

		[HotkeySetting("base/roll_right_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraRollRightKey
		{
			get;
		} = new Hotkey(KeyCode.C);

		[HotkeySetting("base/tiltshift_effect", null, null, null, false)]
		public Setting<Hotkey> FreeCameraTiltShiftModeKey
		{
			get;
		} = new Hotkey(KeyCode.T);

		[HotkeySetting("base/free_camera_cursor_lock_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraCursorLockKey
		{
			get;
		} = new Hotkey(KeyCode.L);

		[HotkeySetting("base/free_camera_move_fast_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraFastKey
		{
			get;
		} = new Hotkey(KeyCode.LeftShift);

		[HotkeySetting("base/free_camera_move_slow_hotkey", null, null, null, false)]
		public Setting<Hotkey> FreeCameraSlowKey
		{
			get;
		} = new Hotkey(KeyCode.LeftControl);

		/// <summary>
		/// OnLoaded resets this key for files below version 2.
		/// </summary>
		[HotkeySetting("base/free_camera_editor", null, null, "base/settings_camera_playback_hotkeys", false)]
		public Setting<Hotkey> FreeCameraEditModeKey
		{
			get;
		} = new Hotkey(KeyCode.F10, KeyModifier.Control);

		[HotkeySetting("base/free_camera_add_keyframe", null, null, null, false)]
		public Setting<Hotkey> CameraPlaybackAddKeyframeKey
		{
			get;
		} = new Hotkey(KeyCode.V);

		[HotkeySetting("base/free_camera_toggle_playback_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraPlaybackToggleKey
		{
			get;
		} = new Hotkey(KeyCode.Return);

		[HotkeySetting("base/slow_down_playback_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraPlaybackSlowDownKey
		{
			get;
		} = new Hotkey(KeyCode.Q);

		[HotkeySetting("base/reset_playback_speed_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraPlaybackResetSpeedKey
		{
			get;
		} = new Hotkey(KeyCode.W);

		[HotkeySetting("base/speed_up_playback_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraPlaybackSpeedUpKey
		{
			get;
		} = new Hotkey(KeyCode.E);

		[HotkeySetting("base/reset_camera_automation_hotkey", null, null, "base/settings_camera_automation_hotkeys", false)]
		public Setting<Hotkey> CameraResetAutomationKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad5);

		[HotkeySetting("base/move_forward_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoMoveForwardKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad8);

		[HotkeySetting("base/move_left_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoMoveLeftKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad4);

		[HotkeySetting("base/move_backward_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoMoveBackwardKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad2);

		[HotkeySetting("base/move_right_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoMoveRightKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad6);

		[HotkeySetting("base/rotate_left_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoRotateLeftKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad7);

		[HotkeySetting("base/rotate_right_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoRotateRightKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad9);

		[HotkeySetting("base/zoom_in_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoZoomInKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad3);

		[HotkeySetting("base/zoom_out_hotkey", null, null, null, false)]
		public Setting<Hotkey> CameraAutoZoomOutKey
		{
			get;
		} = new Hotkey(KeyCode.Keypad1);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "1" }, null, "base/settings_camera_bookmarks_hotkeys", false)]
		public Setting<Hotkey> CameraSetBookmarkKey1
		{
			get;
		} = new Hotkey(KeyCode.Alpha1, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "2" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey2
		{
			get;
		} = new Hotkey(KeyCode.Alpha2, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "3" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey3
		{
			get;
		} = new Hotkey(KeyCode.Alpha3, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "4" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey4
		{
			get;
		} = new Hotkey(KeyCode.Alpha4, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "5" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey5
		{
			get;
		} = new Hotkey(KeyCode.Alpha5, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "6" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey6
		{
			get;
		} = new Hotkey(KeyCode.Alpha6, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "7" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey7
		{
			get;
		} = new Hotkey(KeyCode.Alpha7, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "8" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey8
		{
			get;
		} = new Hotkey(KeyCode.Alpha8, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "9" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey9
		{
			get;
		} = new Hotkey(KeyCode.Alpha9, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_set_bookmark_hotkey", new string[] { "0" }, null, null, false)]
		public Setting<Hotkey> CameraSetBookmarkKey0
		{
			get;
		} = new Hotkey(KeyCode.Alpha0, KeyModifier.ControlShift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "1" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey1
		{
			get;
		} = new Hotkey(KeyCode.Alpha1, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "2" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey2
		{
			get;
		} = new Hotkey(KeyCode.Alpha2, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "3" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey3
		{
			get;
		} = new Hotkey(KeyCode.Alpha3, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "4" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey4
		{
			get;
		} = new Hotkey(KeyCode.Alpha4, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "5" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey5
		{
			get;
		} = new Hotkey(KeyCode.Alpha5, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "6" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey6
		{
			get;
		} = new Hotkey(KeyCode.Alpha6, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "7" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey7
		{
			get;
		} = new Hotkey(KeyCode.Alpha7, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "8" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey8
		{
			get;
		} = new Hotkey(KeyCode.Alpha8, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "9" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey9
		{
			get;
		} = new Hotkey(KeyCode.Alpha9, KeyModifier.Shift);

		[HotkeySetting("base/camera_go_to_bookmark_hotkey", new string[] { "0" }, null, null, false)]
		public Setting<Hotkey> CameraGoToBookmarkKey0
		{
			get;
		} = new Hotkey(KeyCode.Alpha0, KeyModifier.Shift);

		/// <summary>
		/// Non-hotkey settings follow. Each initializer relies on an implicit conversion from the
		/// plain value to Setting&lt;T&gt;, and these defaults stay in place for any key the file
		/// lacks.
		/// </summary>
		public Setting<int> AutosaveInterval
		{
			get;
		} = 15;

		public Setting<float> RenderQuality
		{
			get;
		} = 1f;

		/// <summary>
		/// The default is read from Screen.currentResolution when the Settings object is created,
		/// so it reflects the display at that moment. A saved value replaces it during Load.
		/// </summary>
		public Setting<Resolution> Resolution
		{
			get;
		} = UnityEngine.Screen.currentResolution;

		public Setting<FullScreenMode> Fullscreen
		{
			get;
		} = FullScreenMode.FullScreenWindow;

		public Setting<bool> UIBlur
		{
			get;
		} = true;

		public Setting<bool> CameraEffects
		{
			get;
		} = true;

		public Setting<int> AA
		{
			get;
		} = 4;

		public Setting<int> TargetFps
		{
			get;
		} = 60;

		public Setting<bool> VSync
		{
			get;
		} = true;

		public Setting<float> ViewDistance
		{
			get;
		} = 1f;

		public Setting<bool> TiltShiftEffect
		{
			get;
		} = true;

		public Setting<bool> Shadows
		{
			get;
		} = true;

		public Setting<bool> LandscapeShadows
		{
			get;
		} = true;

		public Setting<FrameBatchingStrategy> UIBatching
		{
			get;
		} = FrameBatchingStrategy.ControlledByFrame;

		public Setting<bool> AO
		{
			get;
		} = false;

		public Setting<bool> Clouds
		{
			get;
		} = true;

		/// <summary>
		/// The default is computed through DpiHelper from the screen DPI when the object is
		/// created.
		/// </summary>
		public Setting<float> UIScale
		{
			get;
		} = DpiHelper.GetUIScaleForDpi(Screen.dpi);

		/// <summary>
		/// JsonIgnore keeps this property out of GetProperties. It is never read from or written to
		/// the file, and changing it does not trigger a save, so it starts at false on each run.
		/// </summary>
		[JsonIgnore]
		public Setting<bool> PixelPerfect
		{
			get;
		} = false;

		/// <summary>
		/// Wrapped explicitly because assigning the literal null would leave the property itself
		/// null rather than a setting holding null. The reflection calls in Load, SaveInternal and
		/// SaveOnChanges would then have no instance to work on.
		/// </summary>
		public Setting<string> LocaleOverride
		{
			get;
		} = new Setting<string>(null);

		public Setting<UIFormat.UIUnitsFormat> Units
		{
			get;
		} = UIFormat.UIUnitsFormat.Metric;

		public Setting<UIFormat.UIPowerFormat> PowerUnits
		{
			get;
		} = UIFormat.UIPowerFormat.Watt;

		public Setting<float> GlobalVolume
		{
			get;
		} = 1f;

		public Setting<float> MusicVolume
		{
			get;
		} = 1f;

		public Setting<float> AmbientVolume
		{
			get;
		} = 1f;

		public Setting<float> HornVolume
		{
			get;
		} = 1f;

		public Setting<bool> LowerMusicOnPause
		{
			get;
		} = true;

		public Setting<bool> PlayAudioInBackground
		{
			get;
		} = false;

		public Setting<float> CameraMovementSpeed
		{
			get;
		} = 1f;

		public Setting<bool> UTurnsAtIntersections
		{
			get;
		} = false;

		/// <summary>
		/// Left out of the file like PixelPerfect, so it is back to false on every start.
		/// </summary>
		[JsonIgnore]
		public Setting<bool> Cheats
		{
			get;
		} = false;

		public Setting<bool> UseNumpadToCameraAutomation
		{
			get;
		} = false;

		public Setting<bool> EdgeScroll
		{
			get;
		} = true;

		public Setting<bool> InvertScrollDirection
		{
			get;
		} = false;

		public Setting<bool> RightMouseButtonClickToCancel
		{
			get;
		} = true;

		/// <summary>
		/// Version 0 files spelled this key differently; OnLoading copies the old key across before
		/// values are read.
		/// </summary>
		public Setting<string> DefaultCompanyName
		{
			get;
		} = "Voxel Inc.";

		public Setting<string> DefaultCompanyColor
		{
			get;
		} = "147ef5";

		public Setting<string> Theme
		{
			get;
		} = ThemeManager.DefaultThemeAssetUri;

		public Setting<LockCursorPreference> LockCursor
		{
			get;
		} = LockCursorPreference.FullscreenOnly;

		public Setting<DayNightCyclePreference> DayNightCycle
		{
			get;
		} = DayNightCyclePreference.Auto;

		public Setting<int> WorldGridStep
		{
			get;
		} = 10;

		public Setting<bool> AssetEditorExpandPaletteEditor
		{
			get;
		} = false;

		public Setting<LegacyLightingMode> AssetEditorLightingMode
		{
			get;
		} = LegacyLightingMode.Day;

		public Setting<Difficulty> StartupCapitalDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> LoanDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> LoanInterestDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> IncomeDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> DemandDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> SettlementGrowthDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> PassengerSpawnRateDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> DepositCapacityDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> RemovePriceDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> InflationDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> VehicleWearDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> RegionSizeDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> MountainsDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> LakesDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<Difficulty> PlantsDifficulty
		{
			get;
		} = Difficulty.Normal;

		public Setting<string> NamesAssetUri
		{
			get;
		} = new Setting<string>(null);

		public Setting<string> CurrencyAssetUri
		{
			get;
		} = new Setting<string>(null);

		/// <summary>
		/// Each list default is a new List created with the Settings object. A loaded value
		/// replaces the list rather than adding to it.
		/// </summary>
		public Setting<List<PackId>> AssetEditorRecentPacks
		{
			get;
		} = new List<PackId>();

		public Setting<List<PackId>> DisabledByDefaultPacks
		{
			get;
		} = new List<PackId>();

		public Setting<List<PackId>> DisabledGloballyPacks
		{
			get;
		} = new List<PackId>();

		public Setting<string> SavesDirectory
		{
			get;
		} = new Setting<string>(null);

		public Setting<string> SteamLanguageCode
		{
			get;
		} = new Setting<string>(null);

		public Setting<bool> StartWithTutorial
		{
			get;
		} = true;

		public Setting<bool> SlowDownOnCriticalNotification
		{
			get;
		} = true;

		public Setting<bool> HighlightSignalBlocks
		{
			get;
		} = true;

		public Setting<bool> ShowSignalDistance
		{
			get;
		} = false;

		public Setting<bool> CloudSync
		{
			get;
		} = false;

		public Setting<bool> ForceSoftwareCursor
		{
			get;
		} = false;

		public Setting<bool> ReduceWhiteMode
		{
			get;
		} = false;

		public Setting<List<string>> CustomRules
		{
			get;
		} = new List<string>();

		public Setting<bool> Xmas
		{
			get;
		} = false;

		public Setting<bool> OrthographicCamera
		{
			get;
		} = false;

		public Setting<bool> AnalyticsOptOut
		{
			get;
		} = false;

		/// <summary>
		/// Use as using (Settings.Current.BatchSet()) { ... }. Begin runs on a local default
		/// struct, and the using statement disposes the copy it returns.
		/// </summary>
		public SettingsBatchSet BatchSet()
		{
			SettingsBatchSet result = default(SettingsBatchSet);
			return result.Begin();
		}

		/// <summary>
		/// Load must run before SaveOnChanges. Values copied in during Load go straight into the
		/// Value properties, and with no subscription from this class in place yet they do not
		/// reach OnValueChanged.
		/// </summary>
		protected override void OnInitialize()
		{
			Load();
			SaveOnChanges();
		}

		/// <summary>
		/// Splits a parsed file into its settings object and format version. A file without a
		/// Version key counts as version 0 with the settings at its root. For example
		/// {"Version":2,"Values":{"AA":4}} gives version 2 and the inner object, while {"AA":4}
		/// gives version 0 and the whole object.
		/// </summary>
		private static void GetJsonValuesAndVersion(JObject root, out JObject values, out int version)
		{
			if (!root.TryGetValue("Version", out var value))
			{
				version = 0;
				values = root;
				return;
			}
			version = value.Value<int>();
			// If Values is absent this yields null and Load then throws on it; if Values is not an
			// object, the cast throws. Both cases end in Load's catch, which rewrites the file.
			values = (JObject)root["Values"];
		}

		private static string GetPath()
		{
			// Editor runs and player builds keep separate files, EditorSettings.json and
			// Settings.json, under Application.persistentDataPath.
			string text = (Application.isEditor ? "EditorSettings" : "Settings");
			return Path.Combine(Application.persistentDataPath, text + ".json");
		}

		private static IEnumerable<PropertyInfo> GetProperties()
		{
			// Takes the public properties whose type is built from Setting<>, then drops those
			// marked JsonIgnore. This one set drives loading, saving and change subscription
			// alike. GetGenericTypeDefinition throws InvalidOperationException for a non-generic
			// type, so a public property of non-generic type on this class would make every call
			// fail.
			return typeof(Settings).GetProperties().Where((PropertyInfo x) => x.PropertyType.GetGenericTypeDefinition() == typeof(Setting<>))
				.Where((PropertyInfo x) => x.GetCustomAttribute(typeof(JsonIgnoreAttribute)) == null);
		}

		/// <summary>
		/// Applies default-key resets after values are loaded, so a stored binding from an older
		/// file is replaced by the current default. The checks add up: a version 0 file passes both
		/// tests and gets all eight keys reset, a version 1 file gets only the five in the second
		/// group, and a version 2 file gets none.
		/// </summary>
		private void OnLoaded(int version)
		{
			// Stops any save triggered during the resets from writing. The reset values are not
			// written here either, so the file keeps its old version until some later save.
			skipSave = true;
			if (version < 1)
			{
				CameraZoomInKey.Reset();
				CameraZoomOutKey.Reset();
				BulldozeKey.Reset();
			}
			if (version < 2)
			{
				ToggleUIKey.Reset();
				ToggleOrthographicKey.Reset();
				ToggleFreeCameraKey.Reset();
				FreeCameraEditModeKey.Reset();
				NextTrackKey.Reset();
			}
			skipSave = false;
		}

		/// <summary>
		/// Runs on the raw JSON before any value is read, so key renames belong here rather than in
		/// OnLoaded. Version 0 files stored the company name and color under misspelled keys, and
		/// copying them to the current names lets the property loop pick them up.
		/// </summary>
		private void OnLoading(JObject values, int version)
		{
			if (version < 1)
			{
				values["DefaultCompanyName"] = values["DefautCompanyName"];
				values["DefaultCompanyColor"] = values["DefautCompanyColor"];
			}
		}

		/// <summary>
		/// Generic only so that SaveOnChanges can build an Action&lt;T&gt; that matches each
		/// setting's type. The value is ignored, and the whole file is written unless skipSave is
		/// set.
		/// </summary>
		private static void OnValueChanged<T>(T value)
		{
			Settings.Current.Save();
		}

		/// <summary>
		/// Reads the settings file into the properties. A missing file is created from the current
		/// defaults. A file that cannot be parsed or applied is logged and overwritten by
		/// SaveInternal.
		/// </summary>
		private void Load()
		{
			string path = GetPath();
			if (!File.Exists(path))
			{
				SaveInternal();
				return;
			}
			try
			{
				// The serializer carries PackIdJsonConverter, the same converter SaveInternal
				// writes with, so PackId lists read back in the form they were written.
				JsonSerializer jsonSerializer = new JsonSerializer();
				jsonSerializer.Converters.Add(new PackIdJsonConverter());
				// Parsing happens inside the try, so text that is not valid JSON lands in the
				// catch below.
				GetJsonValuesAndVersion(JObject.Parse(File.ReadAllText(path)), out var values, out var version);
				OnLoading(values, version);
				foreach (PropertyInfo property in GetProperties())
				{
					// Keys missing from the file leave the default in place, and keys with no
					// matching property are ignored. Adding or removing a setting therefore needs
					// no migration.
					if (!values.TryGetValue(property.Name, out var value))
					{
						continue;
					}
					// The T of Setting<T>, such as Hotkey for ToggleUIKey or List<PackId> for
					// DisabledGloballyPacks, is the type the JSON token is converted to.
					Type type = property.PropertyType.GetTypeInfo().GenericTypeArguments[0];
					object value2 = value.ToObject(type, jsonSerializer);
					// Sets Value on the existing Setting<T> instance through reflection rather
					// than replacing the property, which has no setter.
					property.PropertyType.GetProperty("Value").SetValue(property.GetValue(this), value2);
				}
				OnLoaded(version);
			}
			catch (Exception exception)
			{
				// Reached on a malformed file or a failed conversion. Properties set before the
				// failure keep their loaded values, so the new file holds those plus defaults for
				// the rest. OnLoaded's resets are skipped on this path.
				Debug.LogException(exception);
				Debug.LogError("Failed to parse " + path + ", creating a new one.");
				SaveInternal();
			}
		}

		private void Save()
		{
			// Checks the flag on Settings.Current, not on this instance.
			if (!Settings.Current.skipSave)
			{
				SaveInternal();
			}
		}

		private void SaveInternal()
		{
			// Written with every save. It must match the highest version tested in OnLoaded and
			// OnLoading, so a new migration needs this number raised with it.
			int version = 2;
			// Maps each property name to its current Value. Property names are the JSON keys that
			// Load looks up, so renaming a property loses its stored value unless OnLoading copies
			// the old key.
			Dictionary<string, object> values = GetProperties().ToDictionary((PropertyInfo x) => x.Name, (PropertyInfo x) => x.PropertyType.GetProperty("Value").GetValue(x.GetValue(this)));
			// Wraps the values as {Version, Values} so GetJsonValuesAndVersion can tell this form
			// from the flat version 0 form.
			string contents = JsonConvert.SerializeObject(new { Version = version, Values = values }, Formatting.Indented, new PackIdJsonConverter());
			// Replaces the whole file on every save; no partial update is done.
			File.WriteAllText(GetPath(), contents);
		}

		/// <summary>
		/// Subscribes OnValueChanged&lt;T&gt; to every stored setting, so any change after load
		/// saves the file. GetMethod("Subscribe") needs exactly one public method of that name on
		/// Setting&lt;T&gt;, or it throws AmbiguousMatchException. Invoke passes exactly two
		/// arguments: the delegate and false.
		/// </summary>
		private void SaveOnChanges()
		{
			foreach (PropertyInfo prop in GetProperties())
			{
				Type type = prop.PropertyType.GetTypeInfo().GenericTypeArguments[0];
				MethodInfo method = typeof(Settings).GetMethod("OnValueChanged", BindingFlags.Static | BindingFlags.NonPublic);
				MethodInfo method2 = method.MakeGenericMethod(type);
				// Action<T> is built per property because the delegate type must match T exactly,
				// such as Action<bool> for UIBlur or Action<Hotkey> for PauseKey. The open generic
				// OnValueChanged is closed over the same T first.
				Delegate value = Delegate.CreateDelegate(typeof(Action<>).MakeGenericType(type), method2);
				prop.PropertyType.GetMethod("Subscribe").Invoke(prop.GetValue(this), new object[2] { value, false });
			}
		}
	}
}
