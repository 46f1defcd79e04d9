/*
 * Coroutine that boots the main menu. It first does once-per-process setup, then starts the
 * platform integrations, sound, resources and UI. It loads packs, sets the main-menu load
 * strategy, loads mods, and loads assets while reporting progress to a loading indicator. Only
 * after loading does it build the menu frames, start the soundtrack playlist and make the UI
 * interactable again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using QuateRel.AssetManagement;
using QuateRel.Audio;
using QuateRel.Integrations.Discord;
using QuateRel.Integrations.Steam;
using QuateRel.MainMenu.UI;
using QuateRel.Modding;
using QuateRel.SceneControl;
using QuateRel.UI;
using QuateRel.Utils;
using QuateRel.Xmas;
using StringBuilder = System.Text.StringBuilder;

namespace QuateRel.MainMenu {
    public class MainMenuController : SceneController {
        public override IEnumerator Bootstrap() {
            // The static _flag survives scene reloads, so the quit hook, build and system logging,
            // and TempFileHelper.Clear happen once per run even though Bootstrap runs on every
            // load of this scene.
            if (!_flag) {
                Application.wantsToQuit += () => {
                    Win32API.ShowWindow(Win32API.GetActiveWindow(), 0);
                    // Returning true lets the quit go ahead after the window call.
                    return true;
                };

                var logger = new Logger(null);
                logger.Log("Build version: " + Application.version);
                LogSystemInfo(logger);

                TempFileHelper.Clear();
                _flag = true;
            }

            SteamManager.CreateSafe();

            DiscordManager.InitializeSafe();

            Manager<SoundManager>.Initialize();
            RHelper.LoadAll();

            UIManager.Initialize();
            // Input stays off for the whole load and is re-enabled only on the last line of
            // Bootstrap.
            UIManager.Current.Interactable = false;

            Manager<XmasManager>.Initialize();

            // This assigns ProgressReporter, which the next line and LoadMods use, so it must come
            // before them.
            SetupLoadingIndicator();

            ProgressReporter.ReportOperationStarted("Fetching content…");
            yield return LazyManager<PackManager>.Current.Load();

            // The library is initialized only after packs have loaded, and the strategy is set
            // before mods and assets load so both use the same pack list and extension filter.
            Manager<AssetLibrary>.Initialize();

            var strategy = new MainMenuAssetLoadStrategy();
            Manager<AssetLibrary>.Current.SetLoadStrategy(strategy);
            LoadMods(strategy);

            yield return Manager<AssetLibrary>.Current.Load(ProgressReporter);

            SetupUI();

            // The playlist is looked up by path in the loaded library, so this needs the asset
            // load above to have finished.
            LazyManager<SoundtrackPlayer>.Current.Play(Manager<AssetLibrary>.Current.Get<Playlist>("base/ost_vol1.playlist"));

            UIManager.Current.Interactable = true;
        }

        protected override void OnLoaded() {
            base.OnLoaded();

            LazyManager<MainMenuModManager>.Current.OnMainMenuLoaded();
        }

        /// <summary>
        /// An exception from mod loading is reported to the loading indicator and not rethrown, so
        /// Bootstrap continues to the asset load.
        /// </summary>
        private void LoadMods(MainMenuAssetLoadStrategy strategy) {
            try {
                LazyManager<MainMenuModLoader>.Current.Load(strategy.GetPacks());
            } catch (Exception exception) {
                ProgressReporter.ReportException(exception);
            }
        }

        private static bool _flag;

        private void SetupLoadingIndicator() {
            var frame = UIManager.Current.CreateFrame<MainMenuLoadingIndicator>();
            ProgressReporter = frame;
            frame.Priority = 3000;
            frame.Show();
        }

        private static void SetupUI() {
            UIManager.Current.CreateFrame<MainMenuFrame>().Show();
            UIManager.Current.CreateFrame<VersionFrame>(Anchoring.BottomLeft, new Vector2(10, 7)).Show();
            UIManager.Current.CreateFrame<MainMenuWelcomeWindow>(Anchoring.TopRight, new Vector2(10, 10)).Show();
            UIManager.Current.CreateFrame<SocialsPanel>(Anchoring.BottomRight, new Vector2(3, 3)).Show();
            GraphyFrame.Spawn();
        }

        /// <summary>
        /// Reflection reads every public static property of SystemInfo and logs them as "Name:
        /// value" lines sorted alphabetically. Any exception is logged and not thrown.
        /// </summary>
        private static void LogSystemInfo(Logger logger) {
            try {
                var lines = new List<string>();

                foreach (var property in typeof(SystemInfo).GetProperties(BindingFlags.Static | BindingFlags.Public)) {
                    var value = property.GetValue(null, null);
                    lines.Add($"{property.Name}: {value}");
                }

                logger.Log(string.Join("\n", lines.OrderBy(x => x)));
            } catch (Exception exception) {
                logger.LogException(exception);
            }
        }
    }
}
