/*
 * Registers settings mods by pack and relays settings calls to them. SetDefaults reaches every
 * registered mod in registration order, while SetupSettingsControl reaches only the mods of the
 * given pack. Both calls log a mod that throws and carry on with the rest. HasSettings reports
 * whether any settings mod was registered for a pack.
 */
using System;
using System.Collections.Generic;

using QuateRel.AssetManagement;
using QuateRel.Game.UI;

namespace QuateRel.Modding
{
    public class SettingsModManager : LazyManager<SettingsModManager>
    {
        private readonly List<SettingsMod> _mods = new List<SettingsMod>();
        private readonly LazyDictionary<PackId, List<SettingsMod>> _packIdToMods = new LazyDictionary<PackId, List<SettingsMod>>();
        /// <summary>
        /// Lets HasSettings check a pack without indexing _packIdToMods.
        /// </summary>
        private readonly HashSet<PackId> _packs = new HashSet<PackId>();

        internal bool HasSettings(PackId packId) => _packs.Contains(packId);

        internal void Register(PackId packId, SettingsMod mod)
        {
            _mods.Add(mod);

            _packs.Add(packId);

            _packIdToMods[packId].Add(mod);

            Logger.Log($"{mod.GetType().Name} registered as settings mod from {packId} pack.");
        }

        /// <summary>
        /// Mods run in registration order on the same WorldSettings, so a later mod sees and can
        /// override earlier defaults.
        /// </summary>
        internal void SetDefaults(WorldSettings worldSettings)
        {
            foreach (var mod in _mods)
            {
                try
                {
                    mod.SetDefaults(worldSettings);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        internal void SetupSettingsControl(PackId packId, SettingsControl settingsControl, WorldSettings worldSettings)
        {
            foreach (var mod in _packIdToMods[packId])
            {
                try
                {
                    mod.SetupSettingsControl(settingsControl, worldSettings);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }
    }
}
