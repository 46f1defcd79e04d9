/*
 * Claims the "png" extension but imports nothing, returning null for every such asset.
 */
namespace QuateRel.AssetLoading.Handlers {
  public class PngAssetHandler : AssetHandler {
    public override string Extension => "png";

    protected internal override object Import(AssetInfo assetInfo) {
      return null;
    }
  }
}
