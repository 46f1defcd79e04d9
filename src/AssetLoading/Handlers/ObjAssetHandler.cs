/*
 * Loads an OBJ mesh from disk, names it by URI and registers it as the "default" variant with the
 * MeshVariantManager. When a meta surrogate exists, its palette materials are combined into the
 * mesh. Each named variant, which may nest further variants, becomes a copy of the base mesh with
 * some material slots overridden by index, registered under its lowercased name.
 */
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetLoading.Handlers {
  [UsedImplicitly]
  public class ObjAssetHandler : AssetHandler {
    public override string Extension => "obj";

    /// <summary>
    /// A missing file raises AssetMalformedException before the OBJ importer is reached.
    /// </summary>
    public static Mesh LoadMeshAtPath(string path) {
      if (!File.Exists(path)) {
        throw new AssetMalformedException("Trying to load non-existent asset mesh: " + path + ".");
      }

      return ObjImporter.ImportFile(path);
    }

    protected internal override object Import(AssetInfo assetInfo) {
      var mesh = LoadMeshAtPath(assetInfo.FilePath);
      mesh.name = assetInfo.Uri;

      var meta = TryLoadMeta<ObjMetaAssetSurrogate>(assetInfo);
      if (meta != null) {
        ImportVariants(assetInfo, mesh, meta.Materials, meta.Variants);
        Manager<AssetLibrary>.Current.PaletteCombineStrategy.Combine(mesh, new Palette(meta.Materials), assetInfo, "default");
      }

      LazyManager<MeshVariantManager>.Current.Register(assetInfo.Uri, "default", mesh);
      return mesh;
    }

    /// <summary>
    /// Merges by index: slot i takes the variant's material for key i if present, else the
    /// original. For example, originals [A,B,C] with overrides {1: X} give [A,X,C]; keys at or past
    /// the original length are ignored.
    /// </summary>
    private PaletteMaterial[] GetVariantMaterials(PaletteMaterial[] originalMaterials, Dictionary<int, PaletteMaterial> variantMaterials) {
      var materials = new PaletteMaterial[originalMaterials.Length];
      for (var i = 0; i < materials.Length; i++)
        materials[i] = variantMaterials.TryGetValue(i, out var material) ? material : originalMaterials[i];
      return materials;
    }

    private void ImportVariants(AssetInfo assetInfo, Mesh mesh, PaletteMaterial[] originalMaterials, Dictionary<string, ObjMetaAssetSurrogate.VariantInfo> variants) {
      if (variants == null)
        return;

      foreach (var pair in variants) {
        var materials = GetVariantMaterials(originalMaterials, pair.Value.Materials);
        // Nested variants are registered before this one, under their own key alone; they copy the
        // base mesh but start from this variant's merged materials.
        ImportVariants(assetInfo, mesh, materials, pair.Value.Variants);

        var variantName = pair.Key.ToLower();
        var variantMesh = Object.Instantiate(mesh);
        variantMesh.name = mesh.name + "#" + variantName;
        Manager<AssetLibrary>.Current.PaletteCombineStrategy.Combine(variantMesh, new Palette(materials), assetInfo, variantName);
        LazyManager<MeshVariantManager>.Current.Register(assetInfo.Uri, variantName, variantMesh);
      }
    }
  }
}
