using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Audio;
using QuateRel.AssetManagement;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Deposits;
using QuateRel.Game.UI;
using QuateRel.Game.UI.Notifications;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.Integrations.Discord;
using QuateRel.Integrations.Steam;
using QuateRel.Modding;
using QuateRel.Notifications;
using QuateRel.Researches;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.UI;
using QuateRel.Utils;
using QuateRel.Xmas;

namespace QuateRel.Game
{
    /// <summary>
    /// Scene controller of "GameScene". Bootstrap loads the packs and mods, the asset library
    /// through GameAssetLoadStrategy, then the world: the pending save when one was chosen
    /// (SaveManager.LoadInternal), otherwise a new world from WorldSettings.Current with a fresh
    /// company in an unlocked home region. It then builds the game UI and starts the clocks.
    /// While running it autosaves every AutosaveInterval minutes unless suppressed, and handles
    /// the camera hotkeys.
    /// </summary>
    public class GameController : SceneController
    {
        /// <summary>
        /// Real seconds after the last save beyond which leaving asks for confirmation.
        /// </summary>
        private const float LongTimeAgo = 5 * 60;

        /// <summary>
        /// Chunk radius generated around the camera target while loading.
        /// </summary>
        private const int GenerateChunksRadius = 20;

        private float _lastSaveTime;
        private bool _loadedFromSave;

        public bool SuppressAutosave { get; set; }

        public override IEnumerator Bootstrap()
        {
            SteamManager.CreateSafe();
            DiscordManager.InitializeSafe();
            Manager<SoundManager>.Initialize();
            RHelper.LoadAll();

            // The camera and the event system come first: the UI, the lighting and the camera
            // views look them up as soon as they start.
            if (CameraController.Current == null)
            {
                SpawnImmediately(R.Prefabs.Camera);
            }

            if (EventSystem.current == null)
            {
                SpawnImmediately(R.Prefabs.EventSystem);
            }

            UIManager.Initialize();
            UIManager.Current.Interactable = false;
            Manager<XmasManager>.Initialize();
            SetupLoadingIndicator();

            ProgressReporter.ReportOperationStarted("Fetching content…");
            yield return LazyManager<PackManager>.Current.Load();

            Manager<AssetLibrary>.Initialize();
            var strategy = new GameAssetLoadStrategy();
            Manager<AssetLibrary>.Current.SetLoadStrategy(strategy);
            // A mod that fails to load is reported; the game still comes up without it.
            try
            {
                LazyManager<GameModLoader>.Current.Load(strategy.GetPacks());
            }
            catch (Exception exception)
            {
                ProgressReporter.ReportException(exception);
            }

            yield return Manager<AssetLibrary>.Current.Load(ProgressReporter);

            // A game started without going through the menu gets the player's default settings, once the
            // texts are loaded (a save loaded from the menu replaces them when it is read).
            if (WorldSettings.Current == null)
            {
                WorldSettings.Initialize(WorldSettings.PreFilled());
            }

            yield return OneFrameOperation(ProgressReporter, "Preparing world…", InitializeManagers);
            // The game UI is made before the world, as the world's indicators ask it what is under
            // the cursor as soon as they are made; it shows once the world is up.
            var gameUI = UIManager.Current.CreateFrame<GameUI>();
            // The texts are loaded with the asset library, so the buttons' labels and tooltips can be set.
            gameUI.OnLocalizationReady();
            yield return OneFrameOperation(ProgressReporter, "Loading world…", LoadOrCreateWorld);

            CameraController.Current.DefaultView = GameCameraView.Current;
            CameraController.Current.View = GameCameraView.Current;
            var home = Manager<RegionManager>.Current.HomeRegion;
            if (home != null && !_loadedFromSave)
            {
                GameCameraView.Current.SetTarget(Manager<WorldManager>.Current.GetSurface(home.Center), false);
            }

            var target = GameCameraView.Current.Target;
            yield return GameCameraView.Current.GenerateAll(new Xyz(Mathf.RoundToInt(target.x), 0, Mathf.RoundToInt(target.z)), GenerateChunksRadius, ProgressReporter);

            // Held back until Bootstrap ends, since it samples the loaded world and camera.
            SpawnWithoutPreload(R.Prefabs.AmbientPlayer);

            ModManager.Current.OnGameStarting();
            gameUI.Show();
            // Pop-ups need the game UI's notification log, so they start once it exists; what was
            // pushed while loading is in the log.
            Manager<NotificationPopupManager>.Initialize();
            UIManager.Current.Interactable = true;
            // A new company is welcomed to its home region; closing the welcome starts the tutorial.
            if (home != null && !_loadedFromSave)
            {
                RegionDetailsWindow.ShowWelcome(home);
            }
        }

        public bool LastSaveWasLongTimeAgo()
        {
            return Time.unscaledTime - _lastSaveTime > LongTimeAgo;
        }

        public ExtendedSaveMetadata Save(string name, string filename = null)
        {
            var metadata = SaveManager.Save(name, filename);
            _lastSaveTime = Time.unscaledTime;
            return metadata;
        }

        public void ToggleFreeCamera()
        {
            if (CameraController.Current.View is FreeCameraView)
            {
                CameraController.Current.TryRestoreDefaultView();
            }
            else
            {
                CameraController.Current.View = new FreeCameraView();
            }
        }

        public void ToggleOrthographicCamera()
        {
            GameCameraView.Current.ToggleOrthographic();
            CameraController.Current.ToggleOrthographic(Manager<Settings>.Current.OrthographicCamera);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LazyManager<TimeManager>.Current.Start();
            Manager<CompanyManager>.Current.Start();
            LazyManager<VehicleManager>.Current.Start();
            Manager<VehicleMaintenanceManager>.Current.Start();
            ModManager.Current.OnGameStarted();
            _lastSaveTime = Time.unscaledTime;
        }

        protected override void Update()
        {
            base.Update();
            if (!Loaded)
            {
                return;
            }

            var input = LazyManager<InputManager>.Current;
            if (input.GetKeyDown(Manager<Settings>.Current.ToggleOrthographicKey))
            {
                ToggleOrthographicCamera();
            }

            if (input.GetKeyDown(Manager<Settings>.Current.ToggleFreeCameraKey))
            {
                ToggleFreeCamera();
            }

            TryAutosave();
        }

        /// <summary>
        /// Scene managers that exist for the whole game, in dependency order: the world needs the
        /// settings and biomes; recipes and researches need the loaded assets.
        /// </summary>
        private void InitializeManagers()
        {
            Manager<BiomeManager>.Initialize();
            Manager<RecipeManager>.Initialize();
            LazyManager<ResearchManager>.Current.OnAssetsLoaded();
            LazyManager<CityStoreSpawnInfoManager>.Current.OnAssetsLoaded();
            Manager<LightingManager>.Initialize();
            Manager<WindManager>.Initialize();
            Manager<CountersManager>.Initialize();
            Manager<CursorManager>.Initialize();
            Manager<IndicatorManager>.Initialize();
            Manager<IndicatorHelper>.Initialize();
            Manager<WorldManager>.Initialize();
            Manager<CompanyManager>.Initialize();
            Manager<DepositManager>.Initialize();
            Manager<CityManager>.Initialize();
            Manager<RegionManager>.Initialize();
            Manager<ConveyorCargoManager>.Initialize();
            Manager<NotificationManager>.Initialize();
            Manager<VehicleMaintenanceManager>.Initialize();
            Manager<StorageNetworkVisualizationManager>.Initialize();
            // The camera view is saved with the world, so it must exist before a save is read.
            GameCameraView.Initialize();
        }

        /// <summary>
        /// Reads the pending save, or builds a new world. The settings hooks run after the read,
        /// since a save replaces WorldSettings.Current.
        /// </summary>
        private void LoadOrCreateWorld()
        {
            _loadedFromSave = SaveManager.LoadInternal();

            Manager<WorldManager>.Current.OnWorldSettingsInitialized();
            Manager<RegionManager>.Current.OnWorldSettingsInitialized();
            LazyManager<PlantManager>.Current.OnWorldSettingsInitialized();
            LazyManager<NamesProvider>.Current.OnWorldSettingsInitialized();
            LazyManager<VehicleUnitManager>.Current.OnWorldSettingsInitialized();
            LazyManager<VehicleRecipeManager>.Current.OnWorldSettingsInitialized();

            if (!_loadedFromSave)
            {
                CreateWorld();
            }
        }

        /// <summary>
        /// A new game: the player's company with the startup capital, the default researches, and
        /// the home region unlocked.
        /// </summary>
        private void CreateWorld()
        {
            var settings = Manager<Settings>.Current;
            var companies = Manager<CompanyManager>.Current;
            var color = ColorHelper.FromHexString(settings.DefaultCompanyColor.Value, out var parsed) ? (Color)parsed : (Color)ColorHelper.FromHexString("147ef5");
            var money = LazyManager<InflationManager>.Current.InflateExpenses(1000000 * WorldSettings.Current.StartupCapitalMultiplier);
            var company = new Company(companies.GenerateId(), settings.DefaultCompanyName.Value, color, money);
            companies.Register(company);
            companies.SetCurrentCompany(company);

            if (WorldSettings.Current.AllResearchCompleted)
            {
                LazyManager<ResearchManager>.Current.CompleteAll();
            }
            else
            {
                LazyManager<ResearchManager>.Current.CompleteDefault();
            }

            var regions = Manager<RegionManager>.Current;
            var home = regions.CreateRegionByIndex(new Xz(0, 0), new Xz(0, 0));
            regions.UnlockRegion(home);
            // What the world generator made, for the log.
            var logger = new Logger<GameController>();
            logger.Log($"World generated: {regions.Regions.Count} regions, {Manager<CityManager>.Current.Cities.Count} cities");
            logger.Log($"Home region {home.Name}: cities {string.Join(", ", home.Cities.Select(x => $"{x.Name} ({x.Population}) at {Manager<WorldManager>.Current.GetSurface(x.Position)}"))}; {home.Deposits.Count} deposits{string.Concat(home.Deposits.Select(x => $", {x.DisplayName} at {Manager<WorldManager>.Current.GetSurface((Xz) x.Position)}"))}");
            var startMoney = global::UIFormat.Money.Format(company.Money);
            logger.Log($"Company {company.Name}: {startMoney}");
        }

        private void SetupLoadingIndicator()
        {
            var frame = UIManager.Current.CreateFrame<GameSceneLoadingIndicator>();
            ProgressReporter = frame;
            // Keeps the loading frame above every other frame.
            frame.Priority = 3000;
            frame.Show();
        }

        /// <summary>
        /// Autosaves once AutosaveInterval minutes of real time passed since the last save; an
        /// interval of 0 turns autosaving off.
        /// </summary>
        private void TryAutosave()
        {
            var interval = Manager<Settings>.Current.AutosaveInterval.Value;
            if (SuppressAutosave || interval <= 0 || Time.unscaledTime - _lastSaveTime < interval * 60f)
            {
                return;
            }

            _lastSaveTime = Time.unscaledTime;
            try
            {
                SaveManager.Autosave(LazyManager<CurrentSaveMetadata>.Current.Name ?? SaveManager.GetSuggestedSaveName());
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }
        }
    }
}
