/*
 * Holds a collection of URI bindings as string-to-string pairs.
 */
using System.Collections.Generic;

namespace QuateRel.AssetLoading.Surrogates {
    public class UriBindingCollectionAssetSurrogate {
        public Dictionary<string, string> Bindings { get; set; }
    }
}
