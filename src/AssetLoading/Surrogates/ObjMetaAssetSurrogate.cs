/*
 * Metadata for an OBJ mesh: its palette materials and a tree of named variants, where each variant
 * can override materials by integer key and hold its own sub-variants. For JSON the dictionaries
 * are exposed through SortedDictionary properties, so keys are written in sorted order. Code works
 * with the plain Dictionary properties marked JsonIgnore.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace QuateRel.AssetLoading.Surrogates {
    public class ObjMetaAssetSurrogate {

        public PaletteMaterial[] Materials { get; set; }

        [JsonProperty("Variants")]
        public SortedDictionary<string, VariantInfo> SortedVariants {
            // Each read builds a new sorted copy, so edits to the returned dictionary are lost;
            // change Variants instead.
            get =>
                Variants == null
                    ? null
                    : new SortedDictionary<string, VariantInfo>(Variants);
            // A null value clears Variants instead of throwing.
            set => Variants = value != null
                ? new Dictionary<string, VariantInfo>(value)
                : null;
        }

        [JsonIgnore]
        public Dictionary<string, VariantInfo> Variants { get; set; }

        public class VariantInfo {
            [JsonIgnore]
            public Dictionary<int, PaletteMaterial> Materials { get; set; }

            [JsonProperty("Materials")]
            public SortedDictionary<int, PaletteMaterial> SortedMaterials {
                // Like the outer SortedVariants, this returns a fresh sorted copy, so writes must
                // go to Materials.
                get =>
                    Materials == null
                        ? null
                        : new SortedDictionary<int, PaletteMaterial>(Materials);
                set => Materials = value != null
                    ? new Dictionary<int, PaletteMaterial>(value)
                    : null;
            }

            [JsonProperty("Variants")]
            public SortedDictionary<string, VariantInfo> SortedVariants {
                get =>
                    Variants == null
                        ? null
                        : new SortedDictionary<string, VariantInfo>(Variants);
                set => Variants = value != null
                    ? new Dictionary<string, VariantInfo>(value)
                    : null;
            }

            [JsonIgnore]
            public Dictionary<string, VariantInfo> Variants { get; set; }
        }
    }
}
