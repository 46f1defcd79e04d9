/*
 * A zero id yields a LocalPackId from packName; any other id yields a SteamPackId.
 */
namespace QuateRel.AssetManagement {
  public static class LegacyPackIdHelper {
    public static PackId CreateId(ulong publishedFileId, string packName) {
      return publishedFileId == 0 ? new LocalPackId(packName) : new SteamPackId(publishedFileId);
    }
  }
}
