/*
 * Reads a "names" asset into a NamesProvider.Names built from the asset id, file path, display
 * name and hidden flag.
 */
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetLoading.Handlers {
  public class NamesAssetHandler : AssetHandler {
    public override string Extension => "names";

    protected internal override object Import(AssetInfo assetInfo) {
      var surrogate = LoadData<NamesAssetSurrogate>(assetInfo);
      // Eight station direction suffixes are expected; a missing or differently sized array only
      // logs a warning, and import goes on.
      if (surrogate.StationDirectionSuffixes == null || surrogate.StationDirectionSuffixes.Length != 8)
        UnityEngine.Debug.LogWarning(assetInfo.Uri + " StationDirectionSuffixes.Length != 8");
      return new NamesProvider.Names(assetInfo.Id, assetInfo.FilePath, surrogate.DisplayName) {Hidden = surrogate.Hidden};
    }
  }
}
