/*
 * Holds the registered main menu mods and relays lifecycle calls to them in registration order.
 * Register calls Initialize immediately, and OnMainMenuModsInitialized and OnMainMenuLoaded are
 * relayed by later calls. The per-frame OnUpdate and OnLateUpdate are forwarded only once
 * OnMainMenuLoaded has run. Each relayed call logs an exception thrown by one mod and continues
 * with the rest. On deinitialization every mod is deinitialized and Harmony patches are removed.
 */
using System;
using System.Collections.Generic;

using HarmonyLib;

using QuateRel.AssetManagement;

namespace QuateRel.Modding
{
    public class MainMenuModManager : LazyManager<MainMenuModManager>
    {
        /// <summary>
        /// Registration order; every broadcast iterates this list.
        /// </summary>
        private readonly List<MainMenuMod> _mods = new List<MainMenuMod>();

        private readonly LazyDictionary<PackId, List<MainMenuMod>> _packIdToMods = new LazyDictionary<PackId, List<MainMenuMod>>();

        private bool _loaded;

        /// <summary>
        /// The stored list is converted to an ImmutableList, so callers get an immutable list of
        /// the pack's mods.
        /// </summary>
        public ImmutableList<MainMenuMod> GetModsForPack(PackId packId) => _packIdToMods[packId].ToImmutableList();

        internal void OnMainMenuLoaded()
        {
            foreach (var mod in _mods)
            {
                try
                {
                    mod.OnMainMenuLoaded();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            // Set after the loop, so the update hooks start only after every mod has had
            // OnMainMenuLoaded.
            _loaded = true;
        }

        internal void OnMainMenuModsInitialized()
        {
            foreach (var mod in _mods)
            {
                try
                {
                    mod.OnMainMenuModsInitialized();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        internal void Register(PackId packId, MainMenuMod mod)
        {
            // Initialize runs before the mod is stored. If it throws, the mod is added to neither
            // collection and the exception goes to the caller.
            mod.Initialize();

            _mods.Add(mod);

            _packIdToMods[packId].Add(mod);

            Logger.Log($"{mod.GetType().Name} registered as main menu mod from {packId} pack.");
        }

        protected override void OnDeinitialize()
        {
            foreach (var mod in _mods)
            {
                try
                {
                    mod.Deinitialize();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            // For now, better to do it here even if we might not have any mods in this session.

            var harmony = new Harmony("quaterel.harmony");

            // UnpatchAll is called with no id, which in HarmonyLib removes patches from every
            // Harmony id, not only the one created here.
            harmony.UnpatchAll();
        }

        protected override void OnLateUpdate()
        {
            // Per-frame calls are skipped until OnMainMenuLoaded has finished.
            if (!_loaded)
                return;

            foreach (var mod in _mods)
            {
                try
                {
                    mod.OnLateUpdate();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        protected override void OnUpdate()
        {
            if (!_loaded)
                return;

            foreach (var mod in _mods)
            {
                try
                {
                    mod.OnUpdate();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }
    }
}
