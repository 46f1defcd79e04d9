/*
 * Tree node for palette variants: a key, a parent link, child variants, and materials keyed by an
 * int index.
 */
using System.Collections.Generic;

namespace QuateRel.AssetEditing
{
    public class PaletteVariant
    {
        public string Key { get; set; }
        public PaletteVariant Parent { get; set; }
        public Dictionary<int, PaletteMaterial> Materials { get; } = new();
        public List<PaletteVariant> Variants { get; } = new();
    }
}
