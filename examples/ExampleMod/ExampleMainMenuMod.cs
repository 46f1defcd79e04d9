/*
 * Logs each main menu hook as the game calls it and applies VersionPatch in Initialize, just as
 * the in-game mod does. PopulateAssetExtensionsToLoad only prints the list it receives and adds
 * nothing to it. The update hooks each keep a flag so that only their first call is logged.
 */
using System.Collections.Generic;
using QuateRel;
using QuateRel.Modding;

namespace ExampleMod
{
    /// <summary>
    /// The main menu's hooks: each logs its call (the per-frame ones their first call only).
    /// </summary>
    public class ExampleMainMenuMod : MainMenuMod
    {
        private static readonly Logger _logger = new Logger("ExampleMod");

        private bool _updated;
        private bool _lateUpdated;

        protected override void Initialize()
        {
            _logger.Log("MainMenuMod.Initialize");
            // Also called from the in-game mod's Initialize, so it runs once in each scene's mod.
            VersionPatch.Apply();
        }

        /// <summary>
        /// Joins the entries with a comma and a space. An empty list logs the prefix alone.
        /// </summary>
        protected override void PopulateAssetExtensionsToLoad(List<string> extensions) =>
            _logger.Log("MainMenuMod.PopulateAssetExtensionsToLoad: " + string.Join(", ", extensions));

        protected override void OnMainMenuModsInitialized() => _logger.Log("MainMenuMod.OnMainMenuModsInitialized");

        protected override void OnMainMenuLoaded() => _logger.Log("MainMenuMod.OnMainMenuLoaded");

        protected override void OnUpdate()
        {
            if (!_updated)
                _logger.Log("MainMenuMod.OnUpdate (first call)");
            // Each hook has its own flag, so OnUpdate and OnLateUpdate each log once,
            // independently of the other.
            _updated = true;
        }

        protected override void OnLateUpdate()
        {
            if (!_lateUpdated)
                _logger.Log("MainMenuMod.OnLateUpdate (first call)");
            _lateUpdated = true;
        }

        protected override void Deinitialize() => _logger.Log("MainMenuMod.Deinitialize");
    }
}
