/*
 * Imports a "uribindings" asset only to register its URI bindings with the AssetLibrary; no asset
 * object comes of it, so Import returns null.
 */
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetLoading.Handlers {
  public class UriBindingCollectionAssetHandler : AssetHandler {
    public override string Extension => "uribindings";

    protected internal override object Import(AssetInfo assetInfo) {
      var surrogate = LoadData<UriBindingCollectionAssetSurrogate>(assetInfo);
      Manager<AssetLibrary>.Current.RegisterBindings(surrogate.Bindings);
      return null;
    }
  }
}
