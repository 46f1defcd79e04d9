/*
 * Abstract base for mods that run in the main menu. Every hook is an empty virtual, so a subclass
 * overrides only the hooks it needs.
 */
using System.Collections.Generic;

namespace QuateRel.Modding
{
    public abstract class MainMenuMod
    {
        protected internal virtual void Deinitialize() { }

        protected internal virtual void Initialize() { }

        protected internal virtual void OnLateUpdate() { }

        protected internal virtual void OnMainMenuLoaded() { }

        protected internal virtual void OnMainMenuModsInitialized() { }

        protected internal virtual void OnUpdate() { }

        /// <summary>
        /// The list passed in is the pack's current list; MainMenuModLoader stores the list back
        /// for that pack afterwards.
        /// </summary>
        protected internal virtual void PopulateAssetExtensionsToLoad(List<string> extensions) { }
    }
}
