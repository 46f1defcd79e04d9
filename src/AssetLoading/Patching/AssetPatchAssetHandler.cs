/*
 * Imports a .patch file by parsing its JSON and registering each entry of its Commands array with
 * the patching manager.
 */
using System.IO;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    public class AssetPatchAssetHandler: AssetHandler {
        public override string Extension => "patch";
        
        protected internal override object Import(AssetInfo assetInfo) {
            var jToken = JObject.Parse(File.ReadAllText(GetAssetPath(assetInfo)));
            foreach (JObject x in jToken.Value<JArray>("Commands")) {
                var asset = x.ValueRequired<string>("TargetAssetUri");
                var command = x.ValueRequired<string>("Command");
                // A missing Optional key reads as false, so the target asset must exist unless the
                // entry says otherwise.
                var optional = x.Value<bool>("Optional");
                AssetPatchingManager.Current.RegisterPatchCommand(assetInfo.Id, asset, command, x, optional);
            }
            // The file yields no asset of its own, and its effect lives in the registered
            // commands.
            return null;
        }
    }
}
