/*
 * Patch command that replaces every token matched by Path with Value.
 */
using System.Linq;
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    [UsedImplicitly]
    public class SetAssetPatchCommand: AssetPatchCommand {
        private string _path;
        private JToken _value;

        public override void Apply(JObject asset) {
            // With no match nothing changes, so Set cannot add a property that is missing.
            foreach (var token in asset.SelectTokens(_path).ToList()) {
                token.Replace(_value);
            }
        }

        public override void Parse(JObject input) {
            _path = input.ValueRequired<string>("Path");
            _value = input.ValueRequired<JToken>("Value");
        }
    }
}
