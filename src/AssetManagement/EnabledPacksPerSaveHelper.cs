/*
 * Keeps one static set of enabled pack ids for the whole process. SetEnabledPackIds replaces the
 * set as a whole, and TogglePack changes one id at a time.
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.Serialization;

namespace QuateRel.AssetManagement {
  public static class EnabledPacksPerSaveHelper {
    public static HashSet<PackId> GetEnabledPackIds() {
      // Returns a copy, so callers cannot change the shared set through it.
      return new HashSet<PackId>(_enabledPacks);
    }

    public static bool IsPackEnabled(PackId pack) {
      return _enabledPacks.Contains(pack);
    }

    public static void SetEnabledPackIds(IEnumerable<PackId> packs) {
      _enabledPacks = new HashSet<PackId>(packs);
    }

    public static void TogglePack(PackId pack, bool value) {
      if (value) {
        _enabledPacks.Add(pack);
      } else {
        _enabledPacks.Remove(pack);
      }
    }

    private static HashSet<PackId> _enabledPacks = new HashSet<PackId>();
  }
}
