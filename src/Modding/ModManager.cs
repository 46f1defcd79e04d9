/*
 * Holds the registered game-scene mods and relays lifecycle calls to them in registration order,
 * keeping each mod's pack id for log lines. Register calls Initialize immediately, and
 * OnModsInitialized, OnGameStarting and OnGameStarted are relayed by later calls. Per-frame
 * updates are forwarded only after OnGameStarted. Each relayed call logs and continues past a mod
 * that throws, and deinitialization ends by removing Harmony patches.
 */
using System;
using System.Collections.Generic;

using HarmonyLib;

using QuateRel.AssetManagement;

namespace QuateRel.Modding
{
    public class ModManager : LazyManager<ModManager>
    {
        /// <summary>
        /// Registration order; every broadcast walks this list.
        /// </summary>
        private readonly List<Mod> _mods = new List<Mod>();

        /// <summary>
        /// Used to prefix log lines with the mod's pack; Register fills it for each mod in _mods.
        /// </summary>
        private readonly Dictionary<Mod, PackId> _modToPackId = new Dictionary<Mod, PackId>();

        private readonly LazyDictionary<PackId, List<Mod>> _packIdToMods = new LazyDictionary<PackId, List<Mod>>();

        /// <summary>
        /// Stays false until OnGameStarted completes, which gates the per-frame calls.
        /// </summary>
        private bool _started;

        public ImmutableList<Mod> GetModsForPack(PackId packId) => _packIdToMods[packId].ToImmutableList();

        internal void OnGameStarted()
        {
            foreach (var mod in _mods)
            {
                try
                {
                    Logger.Log($"{_modToPackId[mod]}: OnGameStarted");

                    mod.OnGameStarted();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            // Set after the loop, so OnUpdate and OnLateUpdate start only after every mod has
            // received OnGameStarted.
            _started = true;
        }

        internal void OnGameStarting()
        {
            foreach (var mod in _mods)
            {
                try
                {
                    Logger.Log($"{_modToPackId[mod]}: OnGameStarting");

                    mod.OnGameStarting();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        internal void OnModsInitialized()
        {
            foreach (var mod in _mods)
            {
                try
                {
                    Logger.Log($"{_modToPackId[mod]}: OnModsInitialized");

                    mod.OnModsInitialized();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        internal void Register(Mod mod, PackId packId)
        {
            Logger.Log($"{packId}: Initialize");

            // Initialize runs before the mod is stored. If it throws, nothing is added and the
            // exception goes to the caller.
            mod.Initialize();

            _mods.Add(mod);

            _packIdToMods[packId].Add(mod);

            // Registering the same instance twice throws here, after it has already been appended
            // to the two lists above.
            _modToPackId.Add(mod, packId);

            Logger.Log($"{mod.GetType().Name} registered as mod from {packId} pack.");
        }

        protected override void OnDeinitialize()
        {
            foreach (var mod in _mods)
            {
                try
                {
                    Logger.Log($"{_modToPackId[mod]}: Deinitialize");
                    mod.Deinitialize();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            // For now, better to do it here even if we might not have any mods in this session.

            var harmony = new Harmony("quaterel.harmony");

            // Called with no id, so HarmonyLib removes patches from every Harmony id, not only
            // this one.
            harmony.UnpatchAll();
        }

        protected override void OnInitialize()
        {
            // Gives _packIdToMods a factory that returns a new empty list for a pack id.
            _packIdToMods.ValueFactory = (PackId x) => new List<Mod>();
        }

        protected override void OnLateUpdate()
        {
            // Per-frame calls are skipped until OnGameStarted has finished.
            if (!_started)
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
            if (!_started)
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
