/*
 * Loads the game-scene mods from a set of packs in a single pass. A ModLoader scans each pack and
 * passes every Mod, SettingsMod and CustomRulesMod instance it creates to the matching manager.
 * Once every pack is scanned, ModManager is told that mods are initialized, and the loader is
 * marked loaded so that a second Load throws. Initialization is allowed only while the game
 * controller is the current scene controller.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using QuateRel.AssetManagement;
using QuateRel.Game;
using QuateRel.SceneControl;

namespace QuateRel.Modding
{
    public class GameModLoader : LazyManager<GameModLoader>
    {
        private bool _loaded;

        public void Load(IEnumerable<Pack> packs)
        {
            // The flag is set only at the end of a successful Load, so a Load that threw partway
            // can be called again.
            if (_loaded)
                throw new InvalidOperationException("Already loaded.");

            using (var loader = new ModLoader())
            {
                loader.AddHandler<Mod>(OnModLoaded);
                loader.AddHandler<SettingsMod>(OnSettingsModLoaded);
                loader.AddHandler<CustomRulesMod>(OnCustomRulesModLoaded);

                foreach (var pack in packs)
                    loader.Load(pack);

                // This runs after every pack has been scanned, so every mod is already registered
                // when OnModsInitialized reaches it.
                ModManager.Current.OnModsInitialized();

                _loaded = true;
            }
        }

        protected override void OnInitialize()
        {
            if (!(SceneController.Current is GameController))
                throw new InvalidOperationException($"Can be called only from the game controller.");
        }

        private void OnCustomRulesModLoaded(CustomRulesMod mod, Pack pack)
        {
            CustomRulesModManager.Current.Register(pack.Id, mod);
        }

        private void OnModLoaded(Mod mod, Pack pack)
        {
            ModManager.Current.Register(mod, pack.Id);
            // The mod's assembly is recorded so that ModAssemblyTracker.GetAll can list it; the
            // set drops repeats when a DLL holds several mods.
            ModAssemblyTracker
                .Current
                .Add(mod.GetType().Assembly);
        }

        private void OnSettingsModLoaded(SettingsMod mod, Pack pack)
        {
            SettingsModManager.Current.Register(pack.Id, mod);
        }
    }
}
