/*
 * Creates an ItemGroup holding only the asset's id and display name; the surrogate is loaded but
 * its contents are not used.
 */
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetLoading.Handlers {
  public class ItemGroupAssetHandler : AssetHandler {
    public override string Extension => "itemgroup";

    protected internal override object Import(AssetInfo assetInfo) {
      _ = LoadData<ItemGroupAssetSurrogate>(assetInfo);
      return new ItemGroup {AssetId = assetInfo.Id, DisplayName = assetInfo.GetDisplayNameOrKey()};
    }
  }
}
