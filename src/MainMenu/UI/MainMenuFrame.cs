/*
 * Builds and runs the main menu screen. InitializeFrame loads a shuffled list of background
 * textures, using a holiday set when XmasManager says it is time. It then instantiates the menu
 * content, creates the menu items and decides whether Continue is shown. On every frame, Update
 * cross-fades the backgrounds based on the time since Start, and it re-queries the saves when the
 * remembered last save file has disappeared. The New Game, Mods, Asset Editor and Settings actions
 * share _window, so each one closes the previous window before opening its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.AssetManagement.UI;
using QuateRel.Game.UI;
using QuateRel.Modding;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.UI.Windows;
using QuateRel.Xmas;

namespace QuateRel.MainMenu.UI
{
    public class MainMenuFrame : Frame
    {
        /// <summary>
        /// The order in which backgrounds cycle. AddImages fills this list once, and
        /// InvalidateBackground indexes it modulo Count, so it must be non-empty before the first
        /// background update.
        /// </summary>
        private readonly List<Texture> _images = new List<Texture>();
        private RawImage _background1;
        private RawImage _background2;
        private MainMenuItem _continueButton;

        /// <summary>
        /// Holds the newest non-obsolete save metadata paired with its full file path, or null when
        /// there is none. Update polls the path, and Continue loads the metadata.
        /// </summary>
        private ValueTuple<ExtendedSaveMetadata, string>? _lastSave;
        private Transform _menuItemsContainer;
        /// <summary>
        /// Time.time when Start ran; the 20-second background slots are counted from here.
        /// </summary>
        private float _startTime;

        /// <summary>
        /// The window that New Game, Mods, Asset Editor or Settings opened last. Its Closed handler
        /// sets this back to null.
        /// </summary>
        private Window _window;

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            // Must run before InvalidateBackground below, which indexes into _images.
            AddImages();

            BreakBatch = BatchBreakBehavior.BreakAfter;

            var content = Instantiate(R.MainMenu.UI.MainMenuContent, transform).transform;

            content.Find<Text>("Menu/LogoWrapper/Logo/Subtitle").text = S.EarlyAccess.ToUpper();
            _background1 = content.Find<RawImage>("Background1");
            _background2 = content.Find<RawImage>("Background2");

            // AddMenuItems instantiates items under this container, so the container must be found
            // first.
            _menuItemsContainer = content.Find("Menu/Items");

            AddMenuItems();

            InvalidateBackground();
            // Depends on _continueButton, which AddMenuItems has just created.
            InvalidateContinueButton();
        }

        private void AddImages()
        {
            // After either set is added, the list is shuffled with a seed taken from the current
            // clock ticks, so the first background varies between launches.
            if (!XmasManager.Current.ItsTime) {
                _images.Add(R.Textures.MainMenuBackgrounds.Bg1);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg2);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg3);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg4);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg5);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg6);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg7);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg8);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg9);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg10);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg11);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg12);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg13);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg14);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg15);
                _images.Add(R.Textures.MainMenuBackgrounds.Bg16);
            }
            else {
                _images.Add(R.Textures.MainMenuBackgrounds.BgXmas1);
                _images.Add(R.Textures.MainMenuBackgrounds.BgXmas2);
                _images.Add(R.Textures.MainMenuBackgrounds.BgXmas3);
            }

            // ReSharper disable once RedundantCast
            _images.Shuffle((int) DateTime.Now.Ticks);
        }

        protected void Start()
        {
            _startTime = Time.time;
        }

        protected void Update()
        {
            InvalidateBackground();

            // Only a save file that has been deleted triggers a re-query here; a newly written
            // save is not picked up by this check.
            if (_lastSave != null && !File.Exists(_lastSave.Value.Item2)) {
                InvalidateContinueButton();
            }
        }

        private MainMenuItem AddMenuItem([Localized] string text, Action action)
        {
            return AddMenuItem(text, null, action);
        }

        private MainMenuItem AddMenuItem([Localized] string text, [Localized] string secondaryText, Action action)
        {
            var component = Instantiate(R.MainMenu.UI.MainMenuItem, _menuItemsContainer);
            component.Initialize();
            component.Text = text;
            component.SecondaryText = secondaryText;
            component.Action = action;
            return component;
        }

        private void AddMenuItems()
        {
            // Removes any existing children so that the container holds exactly the items below,
            // in this order.
            _menuItemsContainer.Clear();

            // The reference is kept so that InvalidateContinueButton can show or hide this item
            // and set its subtitle.
            _continueButton = AddMenuItem(S.ContinueGame, Continue);
            AddMenuItem(S.NewGame, NewGame);
            AddMenuItem(S.LoadGame, LoadGame);
            AddMenuItem(S.Mods, ShowPackBrowser);
            AddMenuItem(S.AssetEditor, ShowAssetEditorBrowser);
            AddMenuItem(S.Settings, ShowSettings);
            AddMenuItem(S.Credits, ShowCredits);
            AddMenuItem(S.Exit, Quit);
        }

        private void Continue()
        {
            // Existence is checked again at click time, because the file may have been deleted
            // since the last Update.
            if (_lastSave != null && File.Exists(_lastSave.Value.Item2)) {
                LoadGameHelper.TryLoad(_lastSave.Value.Item1);
            }
        }

        private void InvalidateBackground()
        {
            var alwaysShowing = 1;
            var baseScale = 0.8f;
            var alphaScale = Mathf.Lerp(alwaysShowing, baseScale, 0.5f);

            // Each background slot lasts 20 seconds. For example, at 30 s, r = 1.5, so i = 1 and
            // interpolation = 0.5.
            var r = (Time.time - _startTime) / 20;
            var i = (int) r;
            var interpolation = r % 1;

            // alphaScale is Lerp(1, 0.8, 0.5) = 0.9. Background1 shows image i at full alpha, with
            // its scale easing from 0.9 to 0.8 across the slot; at interpolation 0.5 the scale is
            // 0.85.
            InvalidateBackground(_background1, _images[i % _images.Count], Mathf.Lerp(alphaScale, baseScale, interpolation), 1);
            // Background2 holds image i + 1 with its scale going from 1 to 0.9, so at the next
            // slot Background1 resumes at 0.9. Its alpha stays 0 until interpolation reaches 0.96,
            // then rises to 1 over the last 0.8 s; at 0.98 the alpha is 0.5.
            InvalidateBackground(_background2, _images[(i + 1) % _images.Count], Mathf.Lerp(alwaysShowing, alphaScale, interpolation),
                Mathf.Lerp(0, 1, Mathf.InverseLerp(0.96f, 1, interpolation)));
        }

        private void InvalidateBackground(RawImage background, Texture texture, float scale, float alpha)
        {
            // The texture, tint and UV rect are updated only in the branch that SetActive(alpha >
            // 0) gates.
            if (background.SetActive(alpha > 0)) {
                background.texture = texture;
                // Tints the image to 60% grey, keeping the fade alpha computed by the caller.
                background.color = new Color(0.6f, 0.6f, 0.6f, alpha);

                var textureAspectRatio = (float) background.texture.width / background.texture.height;
                var screenAspectRatio = (float) Screen.width / Screen.height;
                // Crops the texture so that it fills the screen without distortion. For a 4:3
                // texture (1.333) on a 16:9 screen (1.778), this is true.
                var useAdaptToHeight = textureAspectRatio < screenAspectRatio;

                var rect = new Rect(0, 0, 1, 1);

                if (useAdaptToHeight) {
                    // Continuing the example: height = 1.333 / 1.778 = 0.75 and y = 0.125, so
                    // equal bands are cut from the top and bottom.
                    rect.height = textureAspectRatio / screenAspectRatio;
                    rect.y = (1 - rect.height) * 0.5f;
                }
                else {
                    // For a 21:9 texture (2.333) on a 16:9 screen, width = 1.778 / 2.333 ≈ 0.762
                    // and x ≈ 0.119, which trims the sides equally.
                    rect.width = screenAspectRatio / textureAspectRatio;
                    rect.x = (1 - rect.width) * 0.5f;
                }

                // The centred crop rect is then passed through Rect.Scale with the caller's scale
                // factor.
                background.uvRect = rect.Scale(scale);
            }
        }

        private void InvalidateContinueButton()
        {
            // Sorts newest first before filtering out obsolete saves; FirstOrDefault yields null
            // when no save remains.
            var lastSave = SaveManager.GetAllMetadata<ExtendedSaveMetadata>()
                .OrderByDescending(x => x.Date)
                .Where(x => !x.IsObsolete())
                .FirstOrDefault();

            // Stores the full path so that Update and Continue can test File.Exists against it.
            _lastSave = lastSave != null ? (lastSave, SaveManager.GetFullPath(lastSave.Filename)) : null;

            if (_continueButton.SetActive(_lastSave != null)) {
                // lastSave is non-null here, because the branch runs only when _lastSave was set
                // from it.
                _continueButton.SecondaryText = lastSave.GetDisplayName(S.Autosave);
            }
        }

        private void LoadGame()
        {
            LoadGameWindow.Create().Show();
        }

        private void NewGame()
        {
            if (_window != null) {
                _window.Close();
            }

            // The returned flag is true when mod state changed; in that case a dialog offers to
            // reload the scene after the game settings window opens.
            var stateChanged = LazyManager<MainMenuModLoader>.Current.DisableNotLoadedMods();

            // The Closed handler clears the field so that the next exclusive window does not try
            // to close this one.
            _window = GameSettingsWindow.ShowFor(WorldSettings.PreFilled(), true);
            _window.Closed += () => _window = null;

            if (stateChanged) {
                var dialog = Dialog.Create();
                dialog.AddPositiveButton(S.Yes, () => Helper.ReloadCurrentScene());
                dialog.AddButton(S.No);
                dialog.Text = S.ReloadGameToActivateModsConfirmation;
                dialog.Show();
            }
        }

        private void Quit()
        {
            Helper.Quit();
        }

        private void ShowAssetEditorBrowser()
        {
            if (_window != null) {
                _window.Close();
            }

            // Same pattern as ShowPackBrowser and ShowSettings: close the previous window, open a
            // centred one, and clear the field when it closes.
            _window = UIManager.Current.CreateFrame<AssetEditorPackPickerWindow>(Anchoring.Center);
            _window.Show();
            _window.Closed += () => _window = null;
        }

        private void ShowCredits()
        {
            UIManager.Current.CreateFrame<CreditsFrame>().Show();
        }

        private void ShowPackBrowser()
        {
            if (_window != null) {
                _window.Close();
            }

            _window = UIManager.Current.CreateFrame<PackBrowser>(Anchoring.Center);
            _window.Show();
            _window.Closed += () => _window = null;
        }

        private void ShowSettings()
        {
            if (_window != null) {
                _window.Close();
            }

            _window = UIManager.Current.CreateFrame<SettingsWindow>(Anchoring.Center);
            _window.Show();
            _window.Closed += () => _window = null;
        }
    }
}
