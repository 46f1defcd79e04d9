/*
 * Checks shared by the patch commands, each throwing AssetPatchingException with the line and
 * position of the offending JSON object or token.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    public static class AssetPatchingHelper {

        public static T ValueRequired<T>(this JObject jObject, string key) {
            // A key that holds JSON null counts as present, because the indexer returns a
            // null-typed JValue rather than C# null.
            if (jObject[key] == null) {
                // The position numbers are zero when the JSON was loaded without line info.
                var lineInfo = (IJsonLineInfo)jObject;
                throw new AssetPatchingException($"Can't find required key '{key}', Line: {lineInfo.LineNumber}, Position: {lineInfo.LinePosition}.");
            }
            return jObject.Value<T>(key);
        }

        public static void ThrowIfTypeIsNotExpected(string path, JToken token, JTokenType expectedType) {
            if (token.Type != expectedType) {
                var lineInfo = (IJsonLineInfo)token;
                var position = $"Line: {lineInfo.LineNumber}, Position: {lineInfo.LinePosition}.";
                throw new AssetPatchingException($"Property at path '{path}' has type of '{token.Type}' while '{expectedType}' is expected. {position}");
            }
        }
    }
}
