/*
 * Drives the settings from the main menu. Values set in code come back after a scene reload, which
 * reads them from Settings.json. A value typed above a percent slider's range is clamped to its
 * top. An autosave appears only after its interval. Each test deletes Settings.json in finally so
 * no setting carries over to other tests.
 */
using System.IO;
using System.Linq;
using QuateRel.Game.UI;
using QuateRel.MainMenu;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.UI.Windows;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class SettingsTests
	{
		[Fact]
		public void SettingsChangedInOneSceneAreReadBackFromTheFileInTheNext()
		{
			Engine.MainMenu();
			var before = Manager<Settings>.Current;
			try
			{
				// As the settings window's rows set them: a toggle, a slider, a dropdown, a hotkey slot.
				before.VSync.Value = false;
				before.MusicVolume.Value = 0.4f;
				before.Units.Value = UIFormat.UIUnitsFormat.Imperial;
				// Slot 0 of the pause hotkey is changed and the value is set again so the setting
				// takes it.
				var pause = before.PauseKey.Value;
				pause[0] = new HotkeyValue(KeyCode.P);
				before.PauseKey.Value = pause;
				before.LocaleOverride.Value = "base/en.locale";

				Helper.ReloadCurrentScene();
				// Waits for a loaded main menu with a different Settings object, so the values
				// below come from the file.
				Engine.RunFrames(() => SceneController.Current is MainMenuController && SceneController.Current.Loaded && Manager<Settings>.Current != before);

				var after = Manager<Settings>.Current;
				Assert.False(after.VSync.Value);
				Assert.Equal(0.4f, after.MusicVolume.Value);
				Assert.Equal(UIFormat.UIUnitsFormat.Imperial, after.Units.Value);
				// Only slot 0 was changed, so the second slot still holds BackQuote.
				Assert.Equal(new Hotkey(new HotkeyValue(KeyCode.P), new HotkeyValue(KeyCode.BackQuote)), after.PauseKey.Value);
				Assert.Equal("base/en.locale", after.LocaleOverride.Value);
			}
			finally
			{
				File.Delete(Path.Combine(Application.persistentDataPath, "Settings.json"));
			}
		}

		[Fact]
		public void AValueTypedAboveAPercentSlidersRangeIsKeptAtItsTop()
		{
			Engine.MainMenu();
			try
			{
				// Render quality runs 50 to 100 %; 140 is typed into its value's dialog.
				var window = UIManager.Current.CreateFrame<SettingsWindow>(Anchoring.Center);
				window.Show();
				var slider = window.GetComponentsInChildren<SettingsWindowSliderItem>(true).Single(x => x.NameText.text == S.RenderQuality);
				slider.Button.onClick.Invoke();
				var dialog = Object.FindObjectOfType<InputDialog>();
				dialog.InputFieldValue = "140";
				dialog.PrimaryButton.onClick.Invoke();

				// The typed 140 % stops at 100 %, stored as 1.
				Assert.Equal(1f, Manager<Settings>.Current.RenderQuality.Value);
				Assert.Equal("100%", slider.ValueText.text);
			}
			finally
			{
				File.Delete(Path.Combine(Application.persistentDataPath, "Settings.json"));
			}
		}

		[Fact]
		public void AutosaveIsWrittenOnceItsIntervalHasPassed()
		{
			Engine.MainMenu();
			// The waits below show an interval of 1 meaning about a minute: no autosave at 59.5 s,
			// one by 61 s.
			Manager<Settings>.Current.AutosaveInterval.Value = 1;
			try
			{
				// Counted from the load, as the game counts its time since the last save.
				Engine.NewGame(waitForLoadingScreen: false);
				float start = Time.unscaledTime;

				// Up to 4000 frames to reach 59.5 s of unscaled time, then up to 200 more to pass
				// 61 s.
				Engine.RunFrames(() => Time.unscaledTime - start >= 59.5f, 4000);
				Assert.DoesNotContain(SaveManager.GetAllMetadata<ExtendedSaveMetadata>(), x => x.IsAutosave);
				Engine.RunFrames(() => Time.unscaledTime - start >= 61f, 200);
				var autosave = SaveManager.GetAllMetadata<ExtendedSaveMetadata>().Single(x => x.IsAutosave);
				// The autosave is deleted so it doesn't stay among the saves.
				File.Delete(Path.Combine(SaveManager.SavesDirectory, autosave.Filename));
			}
			finally
			{
				File.Delete(Path.Combine(Application.persistentDataPath, "Settings.json"));
			}
		}
	}
}
