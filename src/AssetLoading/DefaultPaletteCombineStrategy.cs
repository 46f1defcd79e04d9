/*
 * Merges the palettes of many meshes into one shared palette of 256 entries. Combine rewrites each
 * mesh's UVs so that every material it uses points at a slot in the shared palette, and reuses the
 * slot when that material was seen before. ApplyPalette writes the shared palette into two
 * textures and assigns them to the library's palette and light palette materials, so it only shows
 * combined meshes correctly once all of them have been combined.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetLoading {
    public class DefaultPaletteCombineStrategy: IPaletteCombineStrategy {

        private readonly Dictionary<PaletteMaterial, int> _materialToPaletteIndex = new Dictionary<PaletteMaterial, int>();
        private readonly Palette _palette = new Palette(256);
        private int _index;

        public void ApplyPalette() {
            var(textureA, textureB) = PaletteTextureHelper.CreateTextures(_palette.Resolution, 4);
            _palette.WriteTextures(textureA, textureB);
            PaletteTextureHelper.SetTextures(
                AssetLibrary.Current.PaletteMaterial,
                textureA,
                textureB);
            PaletteTextureHelper.SetTextures(
                AssetLibrary.Current.LightPaletteMaterial,
                textureA,
                textureB);
        }

        public void Combine(Mesh mesh, Palette palette, AssetInfo assetInfo, string variantKey) {
            var uv = mesh.uv;
            for (var i = 0; i < uv.Length; i++) {
                var index = palette.UVToIndex(uv[i]);
                var materialSurrogate = palette[index];
                if (!_materialToPaletteIndex.TryGetValue(materialSurrogate, out var paletteIndex)) {
                    // Slots are handed out in first-seen order from 0 across all meshes, so the
                    // first new material in the second mesh gets the slot after the last one used
                    // by the first mesh.
                    paletteIndex = _index++;
                    _materialToPaletteIndex.Add(materialSurrogate, paletteIndex);
                    _palette[paletteIndex] = materialSurrogate;
                }
                uv[i] = _palette.IndexToUV(paletteIndex);
            }
            // Mesh.uv returns a copy, so the edited array must be assigned back or the remapping
            // is lost.
            mesh.uv = uv;
        }
    }
}
