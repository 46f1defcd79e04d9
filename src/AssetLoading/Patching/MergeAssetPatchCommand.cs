/*
 * Patch command that deep-merges its Value object into every object matched by Path, using
 * Json.NET's merge with configurable array and null handling.
 */
using System.Linq;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    [UsedImplicitly]
    public class MergeAssetPatchCommand: AssetPatchCommand {
        private MergeArrayHandling _arrayHandling = MergeArrayHandling.Concat;
        private MergeNullValueHandling _nullValueHandling = MergeNullValueHandling.Merge;
        private string _path;
        private JObject _value;

        public override void Apply(JObject asset) {
            foreach (var token in asset.SelectTokens(_path).ToList()) {
                // A null match is replaced by the whole Value object instead of failing the object
                // type check.
                if (token.Type == JTokenType.Null) {
                    token.Replace(_value);
                    continue;
                }
                AssetPatchingHelper.ThrowIfTypeIsNotExpected(_path, token, JTokenType.Object);
                // Settings are rebuilt per match, and the same _value is merged into each match.
                var settings = new JsonMergeSettings() { MergeArrayHandling = _arrayHandling, MergeNullValueHandling = _nullValueHandling };
                ((JObject)token).Merge(_value, settings);
            }
        }

        public override void Parse(JObject input) {
            _path = input.ValueRequired<string>("Path");
            _value = input.ValueRequired<JObject>("Value");
            // Each key is read as an enum name or number; when it is absent, the field is set to
            // the enum's zero value, not kept at its initializer.
            _arrayHandling = input["ArrayHandling"]?.ToObject<MergeArrayHandling>() ?? default;
            _nullValueHandling = input["NullValueHandling"]?.ToObject<MergeNullValueHandling>() ?? default;
        }
    }
}
