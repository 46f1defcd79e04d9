/*
 * Tracks disabled packs in two sets: a persistent one loaded from and saved to the
 * DisabledGloballyPacks setting, and a temporary one never saved. A pack is enabled only when it
 * is in neither set.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuateRel.AssetManagement {
  public class PackEnabledStateManager : LazyManager<PackEnabledStateManager> {
    private readonly HashSet<PackId> _disabled = new HashSet<PackId>();
    private readonly HashSet<PackId> _temporaryDisabled = new HashSet<PackId>();

    public void DisableUntilSceneReload(PackId packId) {
      _temporaryDisabled.Add(packId);
    }

    public bool Get(PackId packId) {
      return !_disabled.Contains(packId) && !_temporaryDisabled.Contains(packId);
    }

    public void Toggle(PackId packId) {
      Toggle(packId, !Get(packId));
    }

    public void Toggle(PackId packId, bool value) {
      // Returns early when the state already matches, so settings are not rewritten; enabling
      // clears both sets, disabling adds to the persistent one only.
      if (Get(packId) == value) return;

      if (value) {
        _disabled.Remove(packId);
        _temporaryDisabled.Remove(packId);
      } else {
        _disabled.Add(packId);
      }

      Manager<Settings>.Current.DisabledGloballyPacks.Value = _disabled.ToList();
    }

    protected override void OnInitialize() {
      _disabled.UnionWith(Manager<Settings>.Current.DisabledGloballyPacks.Value);
    }
  }
}
