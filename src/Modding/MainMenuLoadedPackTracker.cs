/*
 * Process-wide set of pack ids whose main menu or custom rules mods were loaded for the main menu.
 * MainMenuModLoader clears it at the start of Load and adds ids as mods register.
 */
using System;
using System.Collections.Generic;

using QuateRel.AssetManagement;

namespace QuateRel.Modding
{
    public static class MainMenuLoadedPackTracker
    {
        private static readonly HashSet<PackId> _loaded = new HashSet<PackId>();

        public static void Add(PackId packId)
        {
            // A null id throws instead of being stored; adding an id that is already present does
            // nothing.
            if (packId is null)
                throw new ArgumentNullException(nameof(packId));

            _loaded.Add(packId);
        }

        public static void Clear() => _loaded.Clear();

        public static bool Contains(PackId packId)
        {
            if (packId is null)
                throw new ArgumentNullException(nameof(packId));

            return _loaded.Contains(packId);
        }
    }
}
