/*
 * A centred modal window of game settings with General, Difficulty, World and Mods tabs, each an
 * AddPage component built for the given WorldSettings. With newGame true, the Mods tab is the
 * start-new-game packs page and a footer button starts a new game. Each pack toggle there recounts
 * enabled packs into the tab title, and Update recolours the button every frame with the default
 * company colour. Otherwise the in-game packs page is used and there is no footer.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetManagement;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class GameSettingsWindow : TabbedRichWindow
    {
        /// <summary>
        /// Also used as the Priority of EditSaveMetadataWindow.
        /// </summary>
        public static readonly int DefaultPriority = 1001;
        private bool _newGame;
        private Graphic _startNewGameButtonGraphic;
        private Text _startNewGameButtonText;
        private WorldSettings _worldSettings;

        public static GameSettingsWindow ShowFor(WorldSettings worldSettings, bool newGame)
        {
            var frame = UIManager.Current.CreateFrame<GameSettingsWindow>(Anchoring.Center);
            frame.Initialize(worldSettings, newGame);
            frame.Show();
            return frame;
        }

        public static GameSettingsWindow ShowForCurrentSettings()
        {
            return ShowFor(WorldSettings.Current, false);
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Draggable = false;
            Priority = DefaultPriority;
            Width = 548f;
            Height = 740f;
            Title = S.GameSettings;
        }

        protected override void Prepare()
        {
            base.Prepare();
            Overlay.ShowFor(this, false);
        }

        /// <summary>
        /// Each page is a new GameObject with component T and a vertical layout that does not
        /// stretch child heights. It is added as a tab on the content background and deactivated
        /// when hidden.
        /// </summary>
        private T AddPage<T>(string name) where T : Component
        {
            var component = new GameObject(name).AddComponent<T>();
            component.gameObject.AddComponent<VerticalLayoutGroup>().childForceExpandHeight = false;
            AddTab(name, component.transform, UIColors.Solid.ContentBackground, TabContentHideMode.Deactivate);
            return component;
        }

        private string GetModsTabTitle()
        {
            // Counts enabled packs other than BasePack instances. With three such packs the title
            // is the Mods label, two spaces, and "3" coloured as subtle text.
            var count = LazyManager<PackManager>.Current.GetPacks(EnabledPacksPerSaveHelper.GetEnabledPackIds()).Count(
                x => !(x is BasePack));
            return
                $"{S.GameSettingsModsTab}  {StringHelper.Colorify(StringHelper.Nicify(count), UIColors.Solid.SubtleText)}";
        }

        private void Initialize(WorldSettings worldSettings, bool newGame)
        {
            this._worldSettings = worldSettings;
            this._newGame = newGame;
            this.AddPage<GameSettingsWindowGeneralPage>(S.GameSettingsGeneralTab).Initialize(worldSettings, newGame);
            this.AddPage<GameSettingsWindowDifficultyPage>(S.GameSettingsDifficultyTab)
                .Initialize(worldSettings, newGame);
            this.AddPage<GameSettingsWindowWorldPage>(S.GameSettingsWorldTab).Initialize(worldSettings, newGame);
            if (newGame)
            {
                // Read before AddPage, so it holds the count of the three tabs added so far and is
                // used as the Mods tab's index.
                var tabIndex = Tabs.Count;
                var component = AddPage<GameSettingsWindowStartNewGamePacksPage>(S.GameSettingsModsTab);
                component.Initialize(worldSettings);
                component.PackToggled += () => InvalidateModsTabTitle(tabIndex);
                // Sets the count in the title once at start, before any toggle fires PackToggled.
                InvalidateModsTabTitle(tabIndex);
            }
            else
            {
                AddPage<GameSettingsWindowInGamePacksPage>(S.GameSettingsModsTab).Initialize();
            }

            // Only a new game gets the footer, which is where the button fields read in Update are
            // set.
            if (!newGame)
                return;
            SetupFooter();
        }

        private void InvalidateModsTabTitle(int tabIndex)
        {
            Tabs.SetTabText(tabIndex, GetModsTabTitle());
        }

        private void SetupFooter()
        {
            var transform = Instantiate(R.Game.UI.GameSettingsWindow.GameSettingsWindowFooter, ContentContainer)
                .transform;
            transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                // Starts the game in the "GameScene" scene with the settings this window was
                // initialized with.
                SaveManager.StartNewGame("GameScene", _worldSettings);
            });
            _startNewGameButtonGraphic = transform.GetComponent<Graphic>();
            _startNewGameButtonText = transform.Find<Text>("Text");
            _startNewGameButtonText.text = S.StartGame;
        }

        private void Update()
        {
            // Returns early when not a new game, because the button fields stay unset without
            // SetupFooter.
            if (!_newGame)
                return;
            // Read every frame, so a change to the default company colour shows on the button at
            // once, with the text given a contrasting colour.
            var c = ColorHelper.FromHexString(Manager<Settings>.Current.DefaultCompanyColor);
            _startNewGameButtonGraphic.color = c;
            _startNewGameButtonText.color = ColorHelper.GetContrastForegroundColor(c, 0.3f);
        }
    }
}
