/*
 * Patch command that deletes every token matched by Path.
 */
using System.Linq;
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    [UsedImplicitly]
    public class RemoveAssetPatchCommand: AssetPatchCommand {
        private string _path;

        public override void Apply(JObject asset) {
            foreach (var token in asset.SelectTokens(_path).ToList()) {
                // For a property's value the whole JProperty is removed so the key disappears as
                // well; other matches, such as array items, are removed directly.
                if (token.Parent is JProperty property) {
                    property.Remove();
                } else {
                    token.Remove();
                }
            }
        }

        public override void Parse(JObject input) {
            _path = input.ValueRequired<string>("Path");
        }
    }
}
