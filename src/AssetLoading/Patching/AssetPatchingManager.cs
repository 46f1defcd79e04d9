/*
 * Turns patch entries into command objects and groups them by the asset they target. OnInitialize
 * maps the aliases Add, Set, Remove and Merge to command types. RegisterPatchCommand runs while
 * patch files are imported: it creates the type for the alias, lets the command parse its own
 * entry and appends it to the target asset's patch. GetPatch then hands that patch to whoever
 * applies it, or null when no command was ever stored for that asset.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetLoading.Patching {
    public class AssetPatchingManager: Manager<AssetPatchingManager> {
        private readonly Dictionary<string, Type> _commandAliases = new Dictionary<string, Type>();

        /// <summary>
        /// The factory builds an empty AssetPatch for a target id.
        /// </summary>
        private readonly LazyDictionary<int, AssetPatch> _patches =
            new LazyDictionary<int, AssetPatch>(targetAssetId => new AssetPatch(targetAssetId));

        [CanBeNull]
        public AssetPatch GetPatch(int assetId) {
            return _patches.TryGetValue(assetId, out var patch) ? patch : null;
        }

        public void RegisterPatchCommand(int assetId, string targetAssetUri, string patchCommandAlias, JObject input, bool optional) {
            var type = GetCommandTypeFromAlias(patchCommandAlias);
            // The command type needs a public parameterless constructor for
            // Activator.CreateInstance.
            var command = (AssetPatchCommand)Activator.CreateInstance(type);
            command.AssetId = assetId;
            command.LineInfo = input;
            // Parsing runs before the target lookup, so a malformed entry throws even when its
            // target is missing and it is marked optional.
            command.Parse(input);
            if (AssetLibrary.Current.TryGetAssetId(targetAssetUri, out var targetAssetId)) {
                _patches[targetAssetId].Commands.Add(command);
            } else {
                if (optional) return;
                // A missing target is skipped silently only for optional entries.
                throw new Exception("Trying to apply patch to missing asset (" + targetAssetUri + "), and Optional flag is not specified.");
            }
        }

        public void RegisterPatchCommandAlias<T>(string alias) where T: AssetPatchCommand {
            // Dictionary.Add throws on a duplicate alias, so each alias can be registered once.
            _commandAliases.Add(alias, typeof(T));
        }

        protected override void OnInitialize() {
            RegisterPatchCommandAlias<AddAssetPatchCommand>("Add");
            RegisterPatchCommandAlias<SetAssetPatchCommand>("Set");
            RegisterPatchCommandAlias<RemoveAssetPatchCommand>("Remove");
            RegisterPatchCommandAlias<MergeAssetPatchCommand>("Merge");
        }

        private Type GetCommandTypeFromAlias(string alias) {
            if (!_commandAliases.TryGetValue(alias, out var type)) {
                // An unknown alias in a patch file fails the import of that file here.
                throw new ArgumentException("No patch command registered for alias '" + alias + "'.");
            }
            return type;
        }
    }
}
