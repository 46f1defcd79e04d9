/*
 * Keeps a palette of materials plus a tree of variants that override single entries, and draws the
 * resolved result into two render textures. Edits go to the base palette or to the selected
 * variant's overrides. A merged palette is rebuilt by resolving every index through the selected
 * variant, its ancestors and then the base. The set of indexes reached by the mesh UVs decides
 * which index stays selected, and a highlight tint on the main texture marks one index. Events are
 * raised after the state they report is already updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

namespace QuateRel.AssetEditing
{
    public class PaletteEditor
    {
        #region Private Fields

        /// <summary>
        /// Receives colours from the merged palette, with the highlighted index tinted; see
        /// UpdateMainTexture.
        /// </summary>
        private readonly RenderTexture        _mainTexture;
        /// <summary>
        /// Palette indexes hit by at least one UV in _uvs; InvalidateMappedIndexes rebuilds it from
        /// scratch whenever the UVs or the resolution change.
        /// </summary>
        private readonly HashSet<int>         _mappedIndexes   = new HashSet<int>();
        private readonly RenderTexture        _secondaryTexture;
        /// <summary>
        /// Materials that apply where no variant in the selected chain overrides an index;
        /// ResizePalette replaces it with a new instance.
        /// </summary>
        private          Palette              _basePalette;
        /// <summary>
        /// Index drawn lighter in the main texture, or -1 when nothing is highlighted.
        /// </summary>
        private          int                  _highlightedIndex = -1;
        private          int                  _index;
        /// <summary>
        /// Per-index result of resolving _variant's overrides down to the base. The textures,
        /// CurrentMaterial and GetMaterial all read from it, so it must be re-merged after any
        /// change to the selection, the overrides or the base.
        /// </summary>
        private          Palette              _mergedPalette;
        private          IEnumerable<Vector2> _uvs;
        /// <summary>
        /// Selected variant, or null to edit the base palette directly.
        /// </summary>
        private          PaletteVariant       _variant;

        #endregion
        #region Public Constructors

        /// <summary>
        /// Both palettes start from the same material list. SetUVs must run after they exist
        /// because it maps UVs through _basePalette, and it may already move CurrentIndex to the
        /// first mapped index. No texture is written until ApplyTextures or another update runs.
        /// </summary>
        public PaletteEditor(
            [NotNull] IEnumerable<PaletteMaterial> materials,
            [NotNull] IEnumerable<Vector2>         uvs,
            [NotNull] RenderTexture                mainTexture,
            [NotNull] RenderTexture                secondaryTexture)
        {
            if (materials == null)
            {
                throw new ArgumentNullException(nameof(materials));
            }

            if (uvs == null)
            {
                throw new ArgumentNullException(nameof(uvs));
            }

            if (mainTexture == null)
            {
                throw new ArgumentNullException(nameof(mainTexture));
            }

            if (secondaryTexture == null)
            {
                throw new ArgumentNullException(nameof(secondaryTexture));
            }

            // Materialized once so both palettes are built from the same items and the sequence is
            // not enumerated twice.
            var materialList = materials.ToList();
            _basePalette   = new Palette(materialList);
            _mergedPalette = new Palette(materialList);
            SetUVs(uvs);
            _mainTexture      = mainTexture;
            _secondaryTexture = secondaryTexture;
        }

        #endregion
        #region Public Events

        public event Action CurrentIndexChanged;
        public event Action CurrentVariantChanged;
        public event Action<int> MaterialChanged;
        public event Action PaletteChanged;

        public event Action PaletteIndexesChanged;

        #endregion
        #region Public Properties

        public Palette BasePalette => _basePalette;

        /// <summary>
        /// No range check here; CurrentMaterial and the material setters index the merged palette
        /// with this value, so callers must keep it inside the palette. The event fires only when
        /// Helper.Set reports a change.
        /// </summary>
        public int CurrentIndex
        {
            get => _index;
            set
            {
                if (Helper.Set(ref _index, value))
                {
                    CurrentIndexChanged?.Invoke();
                }
            }
        }

        public PaletteMaterial CurrentMaterial => _mergedPalette.Materials[_index];

        public int Resolution => _basePalette.Resolution;

        /// <summary>
        /// Changing the selection re-merges the whole palette and rewrites both textures before
        /// CurrentVariantChanged fires, so listeners already see the new materials.
        /// </summary>
        public PaletteVariant Variant
        {
            get => _variant;
            set
            {
                if (Helper.Set(ref _variant, value))
                {
                    OnVariantChanged();
                }
            }
        }

        /// <summary>
        /// Top-level variants only; nested ones live in each variant's own Variants list.
        /// </summary>
        public List<PaletteVariant> Variants { get; } = new List<PaletteVariant>();

        #endregion
        #region Public Methods

        /// <summary>
        /// Places the variant under its Parent, or at top level when Parent is null. It neither
        /// selects it nor re-merges, so the textures stay unchanged until the selection moves.
        /// </summary>
        public void AddVariant(
            PaletteVariant variant)
        {
            if (variant.Parent != null)
            {
                variant.Parent.Variants.Add(variant);
            }
            else
            {
                Variants.Add(variant);
            }

            PaletteChanged?.Invoke();
        }

        public void ApplyTextures()
        {
            UpdateMainTexture();
            UpdateSecondaryTexture();
        }

        /// <summary>
        /// Copies the selected variant's own override at index into the base, then drops the
        /// override. Afterwards the variant resolves the index through its ancestors, which yields
        /// the baked value unless an ancestor variant also overrides that index. Does nothing
        /// without a selected variant or without an own override.
        /// </summary>
        public void BakeVariantMaterialToBase(
            int index)
        {
            if (_variant != null && _variant.Materials.TryGetValue(index, out var material))
            {
                _basePalette[index] = material;
                ResetVariantMaterialFromBase(index);
            }
        }

        /// <summary>
        /// The flat list starts with null for the base, so cycling passes through the base as one
        /// of its stops.
        /// </summary>
        public PaletteVariant CycleGetVariant(
            int delta)
        {
            return GetFlatVariantsList().CycleGet(Variant, delta);
        }

        /// <summary>
        /// Only the main texture carries the highlight, so only it is rewritten.
        /// </summary>
        public void DropMeshPartHighlight()
        {
            if (_highlightedIndex != -1)
            {
                _highlightedIndex = -1;
                UpdateMainTexture();
            }
        }

        public PaletteVariant FindVariant(
            string key) =>
            FindVariant(key, Variants);

        public PaletteMaterial GetMaterial(
            int index)
        {
            return GetMaterial(index, out _);
        }

        /// <summary>
        /// inherited is true when the selected variant has no entry of its own at index, whether
        /// the value then comes from an ancestor variant or the base; with no selection it stays
        /// false. The returned material is the merged one in every case.
        /// </summary>
        public PaletteMaterial GetMaterial(
            int index,
            out bool inherited)
        {
            inherited = false;
            if (_variant != null)
            {
                inherited = !_variant.Materials.ContainsKey(index);
            }

            return _mergedPalette[index];
        }

        /// <summary>
        /// Returns the mapped indexes in ascending order, keeping only those inside the palette;
        /// mapped {9, 2, 70} with 64 entries gives [2, 9].
        /// </summary>
        public List<int> GetPaletteIndexes()
        {
            return Enumerable.Range(0, _basePalette.Count).Where(x => _mappedIndexes.Contains(x)).ToList();
        }

        /// <summary>
        /// Rewrites the main texture only when the highlighted index actually changes.
        /// </summary>
        public void HighlightMeshPart(
            int index)
        {
            if (_highlightedIndex != index)
            {
                _highlightedIndex = index;
                UpdateMainTexture();
            }
        }

        /// <summary>
        /// The variant leaves with its whole subtree, since descendants are reachable only through
        /// it.
        /// </summary>
        public void RemoveVariant(
            PaletteVariant variant)
        {
            var parent = variant.Parent;
            if (parent != null)
            {
                parent.Variants.Remove(variant);
            }
            else
            {
                Variants.Remove(variant);
            }

            for (var selected = Variant; selected != null; selected = selected.Parent)
            {
                if (selected == variant)
                {
                    // When the selected variant or one of its ancestors is removed, selection
                    // falls back to the removed variant's parent. The parent is null for a
                    // top-level variant, which means the base.
                    Variant = parent;
                    break;
                }
            }

            // Raised after any selection fallback, so listeners see the final selection.
            PaletteChanged?.Invoke();
        }

        /// <summary>
        /// Keys are not checked for uniqueness here; VariantPicker checks them before calling.
        /// </summary>
        public void RenameVariant(
            PaletteVariant variant,
            string newKey)
        {
            variant.Key = newKey;
            PaletteChanged?.Invoke();
        }

        /// <summary>
        /// Drops the selected variant's own override so the index falls back to its ancestors or
        /// the base, then re-merges every index and rewrites both textures. Without a selected
        /// variant nothing happens and no events fire.
        /// </summary>
        public void ResetVariantMaterialFromBase(
            int index)
        {
            if (_variant != null)
            {
                _variant.Materials.Remove(index);
                MergePalette();
                MaterialChanged?.Invoke(index);
                PaletteChanged?.Invoke();
            }
        }

        /// <summary>
        /// Rebuilds the base at the new resolution, remaps every variant's overrides to the new
        /// indexes, re-merges, and recomputes the mapped UV indexes. Asking for the current
        /// resolution returns early with no events.
        /// </summary>
        public void ResizePalette(
            int resolution)
        {
            void Resize(
                Palette                   oldPalette,
                Palette                   newPalette,
                List<PaletteVariant> variants)
            {
                // Pairs each variant's live dictionary with a fresh one, so writing new overrides
                // never disturbs the old ones still being read.
                var variantList =
                    new List<(Dictionary<int, PaletteMaterial> old, Dictionary<int, PaletteMaterial> @new)>();
                foreach (var variant in variants)
                {
                    // Skips the null entry that the flat list uses for the base; the base is
                    // handled through newPalette.
                    if (variant != null)
                    {
                        variantList.Add((variant.Materials, new Dictionary<int, PaletteMaterial>()));
                    }
                }

                // Nearest-neighbour sampling: new cell (x, y) copies old cell (floor(x * rate),
                // floor(y * rate)). Growing 4 to 8 gives rate 0.5, so new (5, 3) reads old (2, 1)
                // and each old cell fills a 2x2 block. Shrinking 8 to 4 gives rate 2, so new (1,
                // 3) reads old (2, 6) and the other old cells are dropped.
                var rate = (float) oldPalette.Resolution / newPalette.Resolution;
                for (var x = 0; x < newPalette.Resolution; ++x)
                {
                    for (var y = 0; y < newPalette.Resolution; ++y)
                    {
                        var oldIndex = oldPalette.GetIndex(Mathf.FloorToInt(x * rate), Mathf.FloorToInt(y * rate));
                        var newIndex = newPalette.GetIndex(x, y);
                        newPalette[newIndex] = oldPalette[oldIndex];
                        foreach (var (oldVariant, newVariant) in variantList)
                        {
                            // A variant gets an override at the new index only when it had one at
                            // the sampled old index, so each override keeps its scaled footprint.
                            if (oldVariant.TryGetValue(oldIndex, out var oldVariantMaterial))
                            {
                                newVariant[newIndex] = oldVariantMaterial;
                            }
                        }
                    }
                }

                // Contents are copied back into the same dictionary objects, so each variant keeps
                // its own Materials instance.
                foreach (var (oldVariant, newVariant) in variantList)
                {
                    oldVariant.Clear();
                    foreach (var kvp in newVariant)
                    {
                        oldVariant.Add(kvp.Key, kvp.Value);
                    }
                }
            }

            if (_basePalette.Resolution == resolution)
            {
                return;
            }

            var oldPalette = _basePalette;
            // The old base is kept aside because Resize reads from it while filling the new one.
            _basePalette = new Palette(resolution);
            Resize(oldPalette, _basePalette, GetFlatVariantsList());

            // The merged palette must match the new size before MergePalette fills it from the
            // base and the overrides.
            _mergedPalette = new Palette(resolution);
            MergePalette();

            // The same UVs can land on different indexes at the new resolution, which can also
            // move CurrentIndex.
            InvalidateMappedIndexes();
            PaletteChanged?.Invoke();
        }

        /// <summary>
        /// Reads the merged material at CurrentIndex, changes one field and writes it back through
        /// SetCurrentMaterial, so the edit lands in the selected variant or in the base; the
        /// Set*Value methods below follow the same pattern.
        /// </summary>
        public void SetCompanyTintValue(
            byte value)
        {
            var material = CurrentMaterial;
            material.CompanyTint = value;
            SetCurrentMaterial(material);
        }

        public void SetCurrentColor(
            Color color)
        {
            var material = CurrentMaterial;
            material.Color = (Color32) color;
            SetCurrentMaterial(material);
        }

        /// <summary>
        /// Writes to the selected variant's overrides, turning an inherited entry into an own one,
        /// or to the base when no variant is selected. Only the current index of the merged palette
        /// is patched instead of running a full re-merge.
        /// </summary>
        public void SetCurrentMaterial(
            PaletteMaterial material)
        {
            var previousMaterial = CurrentMaterial;
            if (previousMaterial == material)
            {
                return;
            }

            if (_variant != null)
            {
                _variant.Materials[CurrentIndex] = material;
            }
            else
            {
                _basePalette[CurrentIndex] = material;
            }

            _mergedPalette[CurrentIndex] = material;
            // Textures are rewritten only when one of these comparisons sees a difference;
            // otherwise only the palettes change and the events fire.
            if (!material.EqualsByColor(previousMaterial) || !material.EqualsByValues(previousMaterial))
            {
                ApplyTextures();
            }

            MaterialChanged?.Invoke(_index);
            PaletteChanged?.Invoke();
        }

        public void SetEmissionValue(
            byte value)
        {
            var material = CurrentMaterial;
            material.Emission = value;
            SetCurrentMaterial(material);
        }

        public void SetGlassinessValue(
            byte value)
        {
            var material = CurrentMaterial;
            material.Glassiness = value;
            SetCurrentMaterial(material);
        }

        public void SetSmoothnessValue(
            byte value)
        {
            var material = CurrentMaterial;
            material.Smoothness = value;
            SetCurrentMaterial(material);
        }

        public void SetSpecularValue(
            byte value)
        {
            var material = CurrentMaterial;
            material.Specular = value;
            SetCurrentMaterial(material);
        }

        /// <summary>
        /// The sequence is kept and enumerated again on every later resize, so it must stay valid
        /// for the editor's lifetime.
        /// </summary>
        public void SetUVs(
            IEnumerable<Vector2> uvs)
        {
            _uvs = uvs;
            InvalidateMappedIndexes();
        }

        public int UVToIndex(
            Vector2 uv)
        {
            return _basePalette.UVToIndex(uv);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Searches depth-first, parent before children, and returns the first match; null when no
        /// variant in the tree has the key.
        /// </summary>
        private static PaletteVariant FindVariant(
            string key,
            IEnumerable<PaletteVariant> variants)
        {
            foreach (var variant in variants)
            {
                if (variant.Key == key)
                {
                    return variant;
                }

                var result = FindVariant(key, variant.Variants);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for the base, then every variant depth-first with parents before children.
        /// With top-level a (child b) and c, the list is [null, a, b, c].
        /// </summary>
        private List<PaletteVariant> GetFlatVariantsList()
        {
            var list = new List<PaletteVariant> {null};

            void Process(
                PaletteVariant variant)
            {
                list.Add(variant);
                if (variant != null)
                {
                    foreach (var subVariant in variant.Variants)
                    {
                        Process(subVariant);
                    }
                }
            }

            foreach (var variant in Variants)
            {
                Process(variant);
            }

            return list;
        }

        /// <summary>
        /// Keeps CurrentIndex on a mapped index: with no UVs it falls back to 0, otherwise an
        /// unmapped current index moves to the smallest mapped index in range.
        /// PaletteIndexesChanged fires before CurrentIndex moves.
        /// </summary>
        private void InvalidateMappedIndexes()
        {
            _mappedIndexes.Clear();
            foreach (var uv in _uvs)
            {
                _mappedIndexes.Add(UVToIndex(uv));
            }
            
            PaletteIndexesChanged?.Invoke();
            if (_mappedIndexes.Count == 0)
            {
                CurrentIndex = 0;
                return;
            }

            if (!_mappedIndexes.Contains(_index))
            {
                CurrentIndex = GetPaletteIndexes()[0];
            }
        }

        /// <summary>
        /// Resolves every index for the current selection, then rewrites both textures.
        /// </summary>
        private void MergePalette()
        {
            for (var i = 0; i < _basePalette.Count; ++i)
            {
                MergePalette(_variant, i);
            }

            ApplyTextures();
        }

        /// <summary>
        /// Walks up the variant chain until a variant has its own entry for i, otherwise falling
        /// back to the base. With c under b under a and only b overriding index 5, merged index 5
        /// gets b's material.
        /// </summary>
        private void MergePalette(
            PaletteVariant variant,
            int            i)
        {
            if (variant != null)
            {
                if (variant.Materials.TryGetValue(i, out var material))
                {
                    _mergedPalette.Materials[i] = material;
                }
                else
                {
                    MergePalette(variant.Parent, i);
                }
            }
            else
            {
                _mergedPalette.Materials[i] = _basePalette.Materials[i];
            }
        }

        private void OnVariantChanged()
        {
            MergePalette();
            CurrentVariantChanged?.Invoke();
        }

        /// <summary>
        /// The per-entry callback mixes the highlighted index 15% toward white while keeping its
        /// alpha, so black (0, 0, 0) becomes (0.15, 0.15, 0.15).
        /// </summary>
        private void UpdateMainTexture()
        {
            _mergedPalette.WriteMainTexture(_mainTexture, (color, i) =>
            {
                if (i == _highlightedIndex)
                {
                    color = Color.Lerp(color, Color.white.WithAlpha(color.a), 0.15f);
                }

                return color;
            });
        }

        private void UpdateSecondaryTexture()
        {
            _mergedPalette.WriteSecondaryTexture(_secondaryTexture);
        }

        #endregion
    }
}
