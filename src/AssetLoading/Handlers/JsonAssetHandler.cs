/*
 * Returns the contents of a "json" asset as a Newtonsoft JObject, with no further conversion.
 */
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Handlers {
  public class JsonAssetHandler : AssetHandler {
    public override string Extension => "json";

    protected internal override object Import(AssetInfo assetInfo) {
      return LoadData<JObject>(assetInfo);
    }
  }
}
