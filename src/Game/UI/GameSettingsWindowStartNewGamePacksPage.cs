/*
 * The packs page used when starting a new game, which allows toggling, editing settings and
 * persistent choices. Initialize runs in this order: page, then items, then header. The header
 * reads toggled counts from the enabled state that InitializeItems sets.
 */
namespace QuateRel.Game.UI
{
  using System.Linq;
  using AssetManagement;
  using Modding;

  public class GameSettingsWindowStartNewGamePacksPage : GameSettingsWindowPacksPage
  {
    public override bool CanEditSettings => true;

    public override bool CanToggle => true;

    public override bool IsPersistent => true;

    public override WorldSettings GetWorldSettings()
    {
      return _worldSettings;
    }

    protected override bool HasFooter => true;

    public void Initialize(WorldSettings worldSettings)
    {
      _worldSettings = worldSettings;
      InitializePage();
      InitializeItems();
      InitializeHeader();
    }

    private void InitializeItems()
    {
      // Packs are sorted by title, so the rows appear in that order.
      var allPacks = LazyManager<PackManager>.Current.GetPacks(PacksQuery.None).OrderBy(x => x, AlphanumericComparers.PackByTitle).ToList();
      var disabledByDefaultPacks = Settings.Current.DisabledByDefaultPacks.Value;

      // A pack starts enabled unless it is disabled by default. Packs loaded in the main menu are
      // enabled regardless. For example, a disabled-by-default pack that the menu has loaded stays
      // enabled.
      var filteredEnabledPackIds = allPacks.Select(x => x.Id).Where(x =>
        MainMenuLoadedPackTracker.Contains(x) || !disabledByDefaultPacks.Contains(x)).ToList();

      // This drops ids of packs that are no longer installed from the saved disabled list.
      Settings.Current.DisabledByDefaultPacks.Value =
        disabledByDefaultPacks.Where(x => allPacks.Any(y => x == y.Id)).ToList();

      EnabledPacksPerSaveHelper.SetEnabledPackIds(filteredEnabledPackIds);

      foreach (var pack in allPacks)
      {
        AddItem(pack);
      }
    }

    private WorldSettings _worldSettings;
  }
}
