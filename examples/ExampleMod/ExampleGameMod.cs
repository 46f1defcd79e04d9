/*
 * Logs each lifecycle hook of the in-game mod, so a modder can see the order in which the game
 * calls them. Initialize also applies VersionPatch. The per-frame hooks keep one flag each so that
 * only their first call is logged.
 */
using QuateRel;
using QuateRel.Modding;
using QuateRel.Serialization;

namespace ExampleMod
{
    /// <summary>
    /// The game scene's hooks: each logs its call (the per-frame ones their first call only).
    /// </summary>
    public class ExampleGameMod : Mod
    {
        /// <summary>
        /// Static, so every instance of this class shares one logger. The main menu mod builds its
        /// own logger under the same name.
        /// </summary>
        private static readonly Logger _logger = new Logger("ExampleMod");

        private bool _updated;
        private bool _lateUpdated;

        protected override void Initialize()
        {
            _logger.Log("Mod.Initialize");
            VersionPatch.Apply();
        }

        protected override void OnModsInitialized() => _logger.Log("Mod.OnModsInitialized");

        protected override void OnGameStarting() => _logger.Log("Mod.OnGameStarting");

        protected override void OnGameStarted() => _logger.Log("Mod.OnGameStarted");

        protected override void OnUpdate()
        {
            if (!_updated)
                _logger.Log("Mod.OnUpdate (first call)");
            // Set after the check on every call, so only the first call finds it false and logs.
            _updated = true;
        }

        protected override void OnLateUpdate()
        {
            if (!_lateUpdated)
                _logger.Log("Mod.OnLateUpdate (first call)");
            _lateUpdated = true;
        }

        /// <summary>
        /// Reads nothing from the reader, matching Write, which writes nothing. If either starts
        /// storing data, the other must read it back in the same order.
        /// </summary>
        protected override void Read(StateBinaryReader reader) => _logger.Log("Mod.Read");

        protected override void Write(StateBinaryWriter writer) => _logger.Log("Mod.Write");

        protected override void Deinitialize() => _logger.Log("Mod.Deinitialize");
    }
}
