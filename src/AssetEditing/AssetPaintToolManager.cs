/*
 * Merges the palettes of several meshes into one shared 256-slot palette so they can be edited
 * together, then maps each edit back to the asset metadata it came from. Combine rewrites each
 * mesh's UVs to new shared slots and records which mesh variant and local index fill each slot.
 * ApplyPalette then writes the palette into textures, assigns them to both library palette
 * materials and creates the PaletteEditor. GetChanges, Revert and Save read the editor's variant
 * overrides, so ApplyPalette must have run first. A changed material refreshes its mesh's icon.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetEditing
{
    public class AssetPaintToolManager : LazyManager<AssetPaintToolManager>
    {
        public const int UILayer = 34;

        /// <summary>
        /// Maps each shared slot back to the mesh variant it was taken from.
        /// </summary>
        private readonly List<MeshVariantReference> _indexToMeshVariant = new List<MeshVariantReference>();
        /// <summary>
        /// Maps a mesh variant and its own palette index to the shared slot. Save uses it to find
        /// which slots belong to which entries of the metadata.
        /// </summary>
        private readonly Dictionary<(MeshVariantReference, int), int> _localIndexToIndex = new Dictionary<(MeshVariantReference, int), int>();
        private readonly Palette _palette = new Palette(256);

        private RenderTexture _mainTexture;
        private RenderTexture _secondaryTexture;

        public PaletteEditor Editor { get; private set; }

        public void ApplyPalette()
        {
            (var mainTexture, var secondaryTexture) = PaletteTextureHelper.CreateTextures(_palette.Resolution, 4);
            _palette.WriteTextures(mainTexture, secondaryTexture);

            PaletteTextureHelper.SetTextures(
                Manager<AssetLibrary>.Current.PaletteMaterial,
                mainTexture,
                secondaryTexture);

            PaletteTextureHelper.SetTextures(
                Manager<AssetLibrary>.Current.LightPaletteMaterial,
                mainTexture,
                secondaryTexture);

            _mainTexture = mainTexture;
            _secondaryTexture = secondaryTexture;

            var dummyUVs = new Vector2[0];
            Editor = new PaletteEditor(_palette.Materials, dummyUVs, _mainTexture, _secondaryTexture);
            // The variant's Materials keys are the shared slots that have been edited. GetChanges,
            // Revert and Save all work from them.
            Editor.Variant = new PaletteVariant();
            Editor.MaterialChanged += OnMaterialChanged;
        }

        public void Combine(Mesh mesh, Palette palette, AssetInfo assetInfo, string variantKey)
        {
            // The map is keyed by the mesh's own palette index and lives for one call only, so UVs
            // that share a source slot also share one new slot. For example, with 5 slots already
            // used, UVs pointing to old indices 3, 3 and 7 become slots 5, 5 and 6.
            var uvToIndex = new Dictionary<int, int>();
            Vector2[] uvs = mesh.uv;
            for (var i = 0; i < uvs.Length; i++)
            {
                int oldIndex = palette.UVToIndex(uvs[i]);
                PaletteMaterial material = palette[oldIndex];

                if (!uvToIndex.TryGetValue(oldIndex, out var index))
                {
                    // A new slot takes the next free position, which is the number of slots
                    // assigned so far.
                    index = _indexToMeshVariant.Count;
                    var meshVariant = new MeshVariantReference(assetInfo, variantKey);
                    _indexToMeshVariant.Add(meshVariant);
                    _localIndexToIndex.Add((meshVariant, oldIndex), index);
                    uvToIndex.Add(oldIndex, index);
                    _palette[index] = material;
                }

                uvs[i] = _palette.IndexToUV(index);
            }

            // Mesh.uv hands out a copy, so the rewritten array has to be assigned back.
            mesh.uv = uvs;
        }

        public void GetChanges(List<MeshVariantReference> result)
        {
            // One mesh variant can own several edited slots, so the set keeps it from being added
            // twice. Results are appended to the caller's list, which is not cleared.
            using (PooledHashSet<MeshVariantReference> alreadyAdded = PooledHashSet<MeshVariantReference>.Take())
            {
                foreach (int index in Editor.Variant.Materials.Keys)
                {
                    MeshVariantReference meshVariant = _indexToMeshVariant[index];
                    if (alreadyAdded.Add(meshVariant))
                    {
                        result.Add(meshVariant);
                    }
                }
            }
        }

        public void Revert(MeshVariantReference meshVariant)
        {
            // The keys are copied first so the loop does not depend on the live key collection
            // while slots are reset.
            foreach (int index in Editor.Variant.Materials.Keys.ToList())
            {
                if (_indexToMeshVariant[index] == meshVariant)
                {
                    Editor.ResetVariantMaterialFromBase(index);
                }
            }
        }

        public void Save(MeshVariantReference meshVariant)
        {
            var paletteCopy = Editor.BasePalette;
            ObjMetaAssetSurrogate meta = AssetHandler.TryLoadMeta<ObjMetaAssetSurrogate>(meshVariant.AssetInfo);
            PaletteMaterial[] materials = meta.Materials;

            // The "default" variant writes into the base Materials array. Any other key writes
            // into the matching variant's dictionary, found among nested variants, and FindVariant
            // throws ArgumentException if there is no match.
            Dictionary<int, PaletteMaterial> variantMaterials = meshVariant.VariantKey == "default" ? null
                : FindVariant(meshVariant.VariantKey, meta.Variants).Materials;

            for (var localIndex = 0; localIndex < materials.Length; localIndex++)
            {
                // Skips local indices that were never combined for this variant or have no pending
                // edit.
                if (!_localIndexToIndex.TryGetValue((meshVariant, localIndex), out var editorIndex)
                    || !Editor.Variant.Materials.Keys.Contains(editorIndex))
                {
                    continue;
                }

                Editor.BakeVariantMaterialToBase(editorIndex);
                PaletteMaterial newMaterial = paletteCopy[editorIndex];

                if (variantMaterials != null)
                {
                    variantMaterials[localIndex] = newMaterial;
                }
                else
                {
                    materials[localIndex] = newMaterial;
                }
            }

            AssetHandler.SaveMeta(meta, meshVariant.AssetInfo);
        }

        private static ObjMetaAssetSurrogate.VariantInfo FindVariant(
            string key,
            Dictionary<string, ObjMetaAssetSurrogate.VariantInfo> variants)
        {
            ObjMetaAssetSurrogate.VariantInfo variant = FindVariantOrNull(key, variants);
            if (variant == null)
            {
                throw new System.ArgumentException();
            }

            return variant;
        }

        /// <summary>
        /// Depth-first search: each key is compared before that entry's nested variants are
        /// searched, and a null dictionary yields null.
        /// </summary>
        private static ObjMetaAssetSurrogate.VariantInfo FindVariantOrNull(
            string key,
            Dictionary<string, ObjMetaAssetSurrogate.VariantInfo> variants)
        {
            if (variants == null)
            {
                return null;
            }

            foreach (KeyValuePair<string, ObjMetaAssetSurrogate.VariantInfo> pair in variants)
            {
                if (pair.Key == key)
                {
                    return pair.Value;
                }

                ObjMetaAssetSurrogate.VariantInfo nested = FindVariantOrNull(key, pair.Value.Variants);
                if (nested != null)
                {
                    return nested;
                }
            }

            return null;
        }

        private void OnMaterialChanged(int index)
        {
            // Each slot belongs to one mesh variant, so its URI locates the mesh whose icon must
            // be redrawn.
            string meshVariantUri = _indexToMeshVariant[index].ToUri();
            Mesh mesh = LazyManager<MeshVariantManager>.Current.Get(meshVariantUri);
            LazyManager<IconRenderer>.Current.InvalidateMeshIcon(mesh, true);
        }
    }
}
