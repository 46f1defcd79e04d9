/*
 * Loads main menu mods from packs and remembers which packs it has processed. Load clears the pack
 * tracker and registers each MainMenuMod, SettingsMod and CustomRulesMod with its manager. It
 * notifies MainMenuModManager after every mod is registered, then marks the packs as processed.
 * DisableNotLoadedMods scans only the unprocessed packs and disables, until the scene reloads, any
 * pack that contains a MainMenuMod.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuateRel.AssetManagement;
using QuateRel.MainMenu;
using QuateRel.SceneControl;

namespace QuateRel.Modding
{
    public class MainMenuModLoader : LazyManager<MainMenuModLoader>
    {
        private bool _loaded;

        /// <summary>
        /// Holds the ids of packs that went through Load, and DisableNotLoadedMods skips those ids.
        /// </summary>
        private readonly HashSet<PackId> _processed = new HashSet<PackId>();

        public bool DisableNotLoadedMods()
        {
            // Keeps only the packs that Load has not recorded. For example, if A and B were loaded
            // and C was added later, only C is scanned.
            var mods = PackManager.Current
                .GetPacks(PacksQuery.None)
                .Where(x => !_processed.Contains(x.Id))
                .ToList();

            bool foundNotLoadedMainMenuMods = false;

            if (mods.Any())
            {
                using (var loader = new ModLoader())
                {
                    // This handler fires only for MainMenuMod types. The created instance is not
                    // registered; its pack is disabled and the result flag is set.
                    loader.AddHandler<MainMenuMod>((mod, pack) =>
                    {
                        PackEnabledStateManager.Current.DisableUntilSceneReload(pack.Id);
                        foundNotLoadedMainMenuMods = true;
                    });

                    foreach (var pack in mods)
                        loader.Load(pack);
                }
            }

            return foundNotLoadedMainMenuMods;
        }

        public void Load(IEnumerable<Pack> packs)
        {
            if (_loaded)
                throw new InvalidOperationException("Already loaded.");

            MainMenuLoadedPackTracker.Clear();

            using (var loader = new ModLoader())
            {
                loader.AddHandler<MainMenuMod>(OnMainMenuModLoaded);
                loader.AddHandler<SettingsMod>(OnSettingsModLoaded);
                loader.AddHandler<CustomRulesMod>(OnCustomRulesModLoaded);

                // The sequence is materialized once, so the same packs are loaded and then marked
                // processed.
                var loadedPacks = packs.ToList();

                foreach (var pack in loadedPacks)
                    loader.Load(pack);

                MainMenuModManager.Current.OnMainMenuModsInitialized();

                // Ids are added only after every pack loaded without throwing. If ModLoader.Load
                // throws, no pack from this call is marked and _loaded stays false.
                foreach (var pack in loadedPacks)
                    _processed.Add(pack.Id);

                _loaded = true;
            }
        }

        protected override void OnInitialize()
        {
            if (!(SceneController.Current is MainMenuController))
                throw new InvalidOperationException($"Can be called only from the main menu controller.");
        }

        private void OnCustomRulesModLoaded(CustomRulesMod mod, Pack pack)
        {
            CustomRulesModManager.Current.Register(pack.Id, mod);

            // A pack that has only a custom rules mod still counts as loaded in the main menu.
            MainMenuLoadedPackTracker.Add(pack.Id);
        }

        private void OnMainMenuModLoaded(MainMenuMod mod, Pack pack)
        {
            var packId = pack.Id;

            MainMenuModManager.Current.Register(packId, mod);

            MainMenuLoadedPackTracker.Add(packId);

            // The pack's existing extension list is handed to the mod to extend and is then
            // written back with Set.
            var extensions = AssetExtensionsToLoadManager.Current.Get(packId);

            mod.PopulateAssetExtensionsToLoad(extensions);

            AssetExtensionsToLoadManager.Current.Set(packId, extensions);
        }

        private void OnSettingsModLoaded(SettingsMod mod, Pack pack)
        {
            SettingsModManager.Current.Register(pack.Id, mod);
        }
    }
}
