/*
 * A centered window that shows one pack's settings for a given set of world settings. ShowFor
 * checks the pack, creates the frame, initializes it and shows it, in that order. InitializeFrame
 * builds the scroll area and the SettingsControl that Fill later asks the settings manager to
 * populate. While shown, the window sits above the game settings window behind an overlay.
 */
namespace QuateRel.Game.UI
{
  using System;
  using AssetManagement;
  using Modding;
  using QuateRel.UI;
  using QuateRel.UI.Controls;
  using QuateRel.UI.Windows;
  using UnityEngine;
  using UnityEngine.UI;
  using Object = UnityEngine.Object;

  public class MainMenuModSettingsWindow : RichWindow
  {
    public static void ShowFor(Pack pack, WorldSettings worldSettings)
    {
      if (pack == null)
      {
        // A null pack is rejected before any frame is created.
        throw new ArgumentNullException(nameof(pack));
      }

      var window = UIManager.Current.CreateFrame<MainMenuModSettingsWindow>(Anchoring.Center);
      window.Initialize(pack, worldSettings);
      window.Show();
    }

    protected internal override void InitializeFrame()
    {
      base.InitializeFrame();
      Width = (Constraint) 400f;
      // One above the game settings window, so this window stacks over it.
      Priority = GameSettingsWindow.DefaultPriority + 1;

      var scrollRect = Object.Instantiate(R.UI.WindowScrollView, ContentContainer);
      // The inner content gets 28 units of padding on every side.
      scrollRect.content.GetComponent<LayoutGroup>().padding = new RectOffset(28, 28, 28, 28);

      var panel = scrollRect.gameObject.AddComponent<Panel>();

      panel.CornersType = PanelCornerType.Round10;
      panel.color = UIColors.Solid.ContentBackground;
      panel.EnabledCorners = PanelCorners.Bottom;
      
      // The scroll area grows with its content up to a height of 2000.
      scrollRect.gameObject.GetComponent<ScrollRectAutoResizer>().MaxHeight = 2_000;

      _settingsControl = new SettingsControl(scrollRect.content);
    }

    protected override void OnShow()
    {
      base.OnShow();

      // The overlay sits behind this window while it is shown.
      Overlay.ShowFor(this, true);
    }

    private void Fill()
    {
      // The settings manager adds this pack's controls to the window's control, bound to the given
      // world settings.
      LazyManager<SettingsModManager>.Current.SetupSettingsControl(_pack.Id, _settingsControl, _worldSettings);
    }

    private void Initialize(Pack pack, WorldSettings worldSettings)
    {
      _pack = pack;
      _worldSettings = worldSettings;
      // The window title is the pack's display title, and Fill runs only after the pack and world
      // settings are stored.
      Title = _pack.Title;
      Fill();
    }

    private Pack _pack;
    private SettingsControl _settingsControl;
    private WorldSettings _worldSettings;
  }
}
