/*
 * Patch command that appends the items of its Values array to every array matched by the JSONPath
 * in Path.
 */
using System.Linq;
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    [UsedImplicitly]
    public class AddAssetPatchCommand: AssetPatchCommand {
        private string _path;
        private JArray _values;

        public override void Apply(JObject asset) {
            // Matches are copied into a list first, because Replace and Add change the tree while
            // it would otherwise still be enumerated.
            foreach (var token in asset.SelectTokens(_path).ToList()) {
                // A null match is swapped for the whole Values array instead of failing the array
                // type check.
                if (token.Type == JTokenType.Null) {
                    token.Replace(_values);
                    continue;
                }
                AssetPatchingHelper.ThrowIfTypeIsNotExpected(_path, token, JTokenType.Array);
                if (_values == null) continue;
                for (int i = 0; i < _values.Count; i++) {
                    ((JArray)token).Add(_values[i]);
                }
            }
        }

        public override void Parse(JObject input) {
            _path = input.ValueRequired<string>("Path");
            _values = input.ValueRequired<JArray>("Values");
        }
    }
}
