/*
 * Claims the "mp4" extension but imports nothing, returning null for every such asset.
 */
namespace QuateRel.AssetLoading.Handlers {
  public class Mp4AssetHandler : AssetHandler {
    public override string Extension => "mp4";

    protected internal override object Import(AssetInfo assetInfo) {
      return null;
    }
  }
}
