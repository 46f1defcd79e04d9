/*
 * Lists saves for loading and turns a click on one into a load. Obsolete saves only show an
 * incompatibility message. Other saves go through LoadGameHelper.TryLoad, which may still stop to
 * ask about missing packs. A confirmation is shown only when a game is already running and its
 * last save was long ago, so unsaved progress is not dropped silently.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.Localization;
using QuateRel.Recipes;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.Utils;
using QuateRel.Audio;
using QuateRel.Serialization;
using QuateRel.AssetManagement;
using QuateRel.UI.Windows;
using QuateRel.AssetManagement.UI;
using QuateRel.SceneControl;

namespace QuateRel.Game.UI
{
    public class LoadGameWindow : SaveLoadGameWindowBase
    {
        public static SaveLoadGameWindowBase Create()
        {
            return UIManager.Current.CreateFrame<LoadGameWindow>(Anchoring.Center);
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Title = S.LoadGame;
        }

        protected override void OnItemClick(ExtendedSaveMetadata metadata)
        {
            if (metadata.IsObsolete())
            {
                ShowObsoleteMessage();
            }
            else
            {
                LoadGameWithConfirmation(metadata);
            }
        }

        private void LoadGame(ExtendedSaveMetadata metadata)
        {
            LoadGameHelper.TryLoad(metadata);
        }

        private void LoadGameWithConfirmation(ExtendedSaveMetadata metadata)
        {
            // Outside a running game, for example from the main menu, the first test fails and the
            // save loads without asking.
            if (SceneController.Current is GameController && (SceneController.Current as GameController).LastSaveWasLongTimeAgo())
            {
                Dialog.ShowConfirmation(S.LoadConfirmation.Format($"<b>{metadata.Name}</b>"), () => LoadGame(metadata));
            }
            else
            {
                LoadGame(metadata);
            }
        }

        private void ShowObsoleteMessage()
        {
            Dialog.ShowNegativeMessage(S.SaveLoadWindowIncompatibleWarning);
        }
    }
}
