/*
 * Keeps a set of file extensions for each pack id. Packs that have never been Set get their own
 * fresh copy of the default extension set from the factory passed to the LazyDictionary. Set
 * replaces a pack's whole set, and Get returns it as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateRel.AssetManagement;

namespace QuateRel.MainMenu {
    public class AssetExtensionsToLoadManager : LazyManager<AssetExtensionsToLoadManager> {
        public List<string> Get(PackId packId) {
            // ToList builds a new list, so a caller that edits the result does not change the
            // stored set.
            return _packToExtensions[packId].ToList();
        }

        public void Set(PackId packId, List<string> extensions) {
            // Converting to a HashSet drops duplicate extensions and gives ShouldLoad a set
            // lookup.
            _packToExtensions[packId] = extensions.ToHashSet();
        }

        public bool ShouldLoad(PackId packId, string extension) {
            return _packToExtensions[packId].Contains(extension);
        }

        private readonly LazyDictionary<PackId, HashSet<string>> _packToExtensions = new LazyDictionary<PackId, HashSet<string>>(_ => new HashSet<string>(_defaultExtensions));

        private static readonly string[] _defaultExtensions = {
            "json",
            "locale",
            "strings",
            "currency",
            "names"
        };
    }
}
