/*
 * Base for patch commands: Parse reads the command's settings from its JSON entry, and Apply later
 * edits a target asset's JSON in place.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    [UsedImplicitly]
    public abstract class AssetPatchCommand {
        public int AssetId { get; set; }
        public IJsonLineInfo LineInfo { get; set; }

        public abstract void Apply(JObject asset);
        public abstract void Parse(JObject input);
    }
}
