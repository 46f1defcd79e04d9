/*
 * Keeps a process-wide map from pack name to a timestamp: Track overwrites any earlier entry for
 * the same name, and TryGet reports whether a name was ever tracked.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.AssetLoading {
    public static class LoadedAssemblyTracker {

        private static readonly Dictionary<string, DateTime> _tracked = new Dictionary<string, DateTime>();

        public static void Track(string packName, DateTime updated) {
            _tracked[packName] = updated;
        }

        public static bool TryGet(string packName, out DateTime updated) {
            return _tracked.TryGetValue(packName, out updated);
        }
    }
}
