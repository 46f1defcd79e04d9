/*
 * Builds the in-game menu popup: a top-right frame whose content prefab holds an item list and a
 * close button, filled with one row per action. Window actions go through ShowWindow, which hides
 * the popup and keeps the game paused until the opened window closes. Leaving for the asset editor
 * or main menu asks for confirmation only when the last save is old, while exiting always asks.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.AssetManagement.UI;
using QuateRel.SceneControl;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
  public class InGameMenuPopup : Popup
  {
    private Transform _itemsContainer;

    public static InGameMenuPopup Create() => UIManager.Current.CreateFrame<InGameMenuPopup>(Anchoring.TopRight, new Vector2(2f, 3f));

    protected internal override void InitializeFrame()
    {
      base.InitializeFrame();
      this.Background = new PanelColor(ColorHelper.FromHexString("1c1c1c"), 0.3f);
      this.Interactable = true;
      this.Priority = 150;
      // The content prefab must contain children named Items and CloseButton. AddItems runs after
      // this because each row is instantiated into _itemsContainer.
      Transform transform = UnityEngine.Object.Instantiate<VerticalLayoutGroup>(R.Game.UI.InGameMenuPopup.InGameMenuPopupContent, this.ContentContainer).transform;
      this._itemsContainer = transform.Find<Transform>("Items");
      transform.Find<Button>("CloseButton").onClick.AddListener(new UnityAction(() => this.Hide()));
      this.AddItems();
    }

    private static void GoToAssetEditor() => UIManager.Current.CreateFrame<AssetEditorPackPickerWindow>(Anchoring.Center).Show();

    private void AddItem(FontIcon icon, string name, Action action) => UnityEngine.Object.Instantiate<InGameMenuPopupItem>(R.Game.UI.InGameMenuPopup.InGameMenuPopupItem, this._itemsContainer).Initialize(icon, name, action);

    private void AddItems()
    {
      this.AddItem(FontIcon.Fa6Solid("\uF0C7"), (string) S.SaveGame, (Action) (() => this.ShowWindow((Func<Window>) (() => (Window) SaveGameWindow.Create()))));
      this.AddItem(FontIcon.Fa6Solid("\uF093"), (string) S.LoadGame, (Action) (() => this.ShowWindow((Func<Window>) (() => (Window) LoadGameWindow.Create()))));
      this.AddItem(FontIcon.Fa6Solid("\uF0AD"), (string) S.Settings, (Action) (() => this.ShowWindow((Func<Window>) (() => (Window) this.UIManager.CreateFrame<SettingsWindow>(Anchoring.Center)))));
      this.AddItem(FontIcon.Fa6Solid("\uF11B"), (string) S.GameSettings, (Action) (() => this.ShowWindow((Func<Window>) (() => (Window) GameSettingsWindow.ShowForCurrentSettings()))));
      this.AddItem(FontIcon.Fa6Solid("\uF5AA"), (string) S.AssetEditor, (Action) (() =>
      {
        // The popup is hidden before the confirmation so it does not stay open behind the dialog.
        // With a recent save, the switch happens at once without asking.
        if (((GameController) SceneController.Current).LastSaveWasLongTimeAgo())
        {
          this.Hide();
          Dialog.ShowConfirmation((string) S.QuitToAssetEditorConfirmation, (Action) (() => InGameMenuPopup.GoToAssetEditor()));
        }
        else
          InGameMenuPopup.GoToAssetEditor();
      }));
      this.AddItem(FontIcon.Fa6Solid("\uF52B"), (string) S.MainMenu, (Action) (() =>
      {
        if (((GameController) SceneController.Current).LastSaveWasLongTimeAgo())
        {
          this.Hide();
          Dialog.ShowConfirmation((string) S.QuitToMainMenuConfirmation, new Action(Helper.GoToMainMenu));
        }
        else
          Helper.GoToMainMenu();
      }));
      // Exit always asks for confirmation. The old-save check only chooses which warning text is
      // shown, and the popup is hidden in both cases.
      this.AddItem(FontIcon.Fa6Solid("\uF119"), (string) S.Exit, (Action) (() =>
      {
        this.Hide();
        if (((GameController) SceneController.Current).LastSaveWasLongTimeAgo())
          Dialog.ShowConfirmation((string) S.QuitToDesktopConfirmation, new Action(Helper.Quit));
        else
          Dialog.ShowConfirmation(new Action(Helper.Quit));
      }));
    }

    private void ShowWindow(Func<Window> windowFactory)
    {
      this.Hide();
      // Only the Closed handler below clears the forced pause, so a window that never raises
      // Closed leaves the game paused.
      LazyManager<TimeManager>.Current.ForcedPause = true;
      Window window = windowFactory();
      window.Closed += new Action(() => LazyManager<TimeManager>.Current.ForcedPause = false);
      window.Show();
    }
  }
}
