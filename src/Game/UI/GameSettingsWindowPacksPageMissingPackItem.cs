/*
 * A list row for a pack that a save refers to but that is not installed, built only from the
 * save's stored metadata.
 */
namespace QuateRel.Game.UI
{
  using AssetManagement;
  using Serialization;
  using UI;

  public class GameSettingsWindowPacksPageMissingPackItem : GameSettingsWindowPacksPageItem
  {
    public GameSettingsWindowPacksPageMissingPackItem(ExtendedSaveMetadata.SaveMetadataPack missingPack)
    {
      _missingPack = missingPack;
    }

    public string GetTitle()
    {
      // A local id adds the local-mod suffix to the stored title.
      return FormatTitleString(_missingPack.Title, _missingPack.Id is LocalPackId);
    }

    public bool IsSteamPack()
    {
      return _missingPack.Id is SteamPackId;
    }

    /// <summary>
    /// Only the stored title is searchable, because a missing pack has no name to check.
    /// </summary>
    public override bool Matches(string query)
    {
      return Matches(query, _missingPack.Title);
    }

    public void ShowInWorkshop()
    {
      // The cast assumes a Steam id. The view offers this action only when IsSteamPack is true.
      QuateRel.AssetManagement.SteamWorkshopHelper.OpenItemUrl((ulong) (SteamPackId) _missingPack.Id);
    }

    private readonly ExtendedSaveMetadata.SaveMetadataPack _missingPack;
  }
}
