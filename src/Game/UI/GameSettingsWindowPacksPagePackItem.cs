/*
 * A list row for an installed pack. It answers the view's questions (title, preview, settings,
 * toggle state) through the owning page and global helpers. Toggling writes the per-save enabled
 * state, and on persistent pages it also updates the saved disabled-by-default list before
 * notifying the page.
 */
namespace QuateRel.Game.UI
{
  using System.Collections.Generic;
  using System.Linq;
  using AssetManagement;
  using AssetManagement.UI;
  using Modding;
  using UI;

  public class GameSettingsWindowPacksPagePackItem : GameSettingsWindowPacksPageItem
  {
    public GameSettingsWindowPacksPagePackItem(GameSettingsWindowPacksPage page, Pack pack)
    {
      _page = page;
      _pack = pack;
    }

    public PackId PackId => _pack.Id;

    public bool CanToggle(out bool interactable)
    {
      if (_page.CanToggle)
      {
        // A pack already loaded in the main menu is shown as toggleable but locked.
        interactable = !MainMenuLoadedPackTracker.Contains(_pack.Id);
        return true;
      }

      interactable = false;
      return false;
    }

    public RawSprite GetSprite()
    {
      return _page.PreviewAtlas.GetSprite(_pack.GetPreviewFilePath());
    }

    public string GetTitle()
    {
      return FormatTitleString(_pack.Title, _pack is LocalPack);
    }

    public bool HasPreview()
    {
      return _pack.HasPreview();
    }

    public bool HasSettings()
    {
      // Settings are offered only if the page allows editing and the settings manager reports
      // settings for this pack.
      return _page.CanEditSettings && LazyManager<SettingsModManager>.Current.HasSettings(_pack.Id);
    }

    public bool IsToggled()
    {
      return EnabledPacksPerSaveHelper.IsPackEnabled(_pack.Id);
    }

    public override bool Matches(string query)
    {
      // A query matches on either the pack's name or its display title.
      return Matches(query, _pack.Name) || Matches(query, _pack.Title);
    }

    public void ShowDetails()
    {
      var packDetails = PackDetailsHelper.Get(_pack);

      // If no details are available, clicking the thumbnail does nothing.
      if (packDetails != null)
      {
        PackDetailsWindow.ShowFor(packDetails, _pack.GetPreviewData().LoadTexture());
      }
    }

    public void ShowSettings()
    {
      MainMenuModSettingsWindow.ShowFor(_pack, _page.GetWorldSettings());
    }

    public void Toggle(bool value)
    {
      EnabledPacksPerSaveHelper.TogglePack(_pack.Id, value);

      if (_page.IsPersistent)
      {
        // This copies into a set, so adding an already-disabled id or removing an absent one is
        // harmless.
        var disabledByDefaultPacks = new HashSet<PackId>(Settings.Current.DisabledByDefaultPacks.Value);

        if (value)
        {
          disabledByDefaultPacks.Remove(_pack.Id);
        }
        else
        {
          disabledByDefaultPacks.Add(_pack.Id);
        }

        // The set is written back as a list, so the stored list never holds duplicates.
        Settings.Current.DisabledByDefaultPacks.Value = disabledByDefaultPacks.ToList();
      }

      // The change is reported to the page after both stores are updated.
      _page.OnPackToggled();
    }

    private readonly Pack _pack;
    private readonly GameSettingsWindowPacksPage _page;
  }
}
