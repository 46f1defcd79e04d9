/*
 * Builds an Item from an "item" asset by filling fixed and defaulted values, then resolving its
 * group through the AssetLibrary and its meshes through the MeshVariantManager, keyed by tag.
 */
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetLoading.Handlers {
  public class ItemAssetHandler : AssetHandler {
    public override string Extension => "item";

    protected internal override object Import(AssetInfo assetInfo) {
      var surrogate = LoadData<ItemAssetSurrogate>(assetInfo);
      var item = new Item {
        AssetUri = assetInfo.Uri,
        AssetId = assetInfo.Id,
        DisplayName = assetInfo.GetDisplayNameOrKey(),
        IsLiquid = surrogate.IsLiquid,
        Color = surrogate.Color,
        ConveyorLength = 0.4f,
        Weight = surrogate.Weight * 1000f,
        LifetimeMultiplier = surrogate.LifetimeMultiplier ?? 0f,
        PriceMultiplier = surrogate.PriceMultiplier ?? 1f,
        Explosive = surrogate.Explosive,
        ExplosiveStrength = surrogate.ExplosionForce
      };
      if (surrogate.GroupUri != null) item.Group = Manager<AssetLibrary>.Current.Get<ItemGroup>(surrogate.GroupUri);
      if (surrogate.MeshUri != null) {
        item.Mesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.MeshUri);
        // The single MeshUri mesh is also stored under the default tag, next to any tagged meshes
        // added below.
        item.Meshes.Add(Item.DefaultMeshTag, item.Mesh);
      }

      if (surrogate.MeshUris != null)
        foreach (var (tag, uri) in surrogate.MeshUris) {
          item.Meshes.Add(tag, LazyManager<MeshVariantManager>.Current.Get(uri));
        }

      return item;
    }
  }
}
