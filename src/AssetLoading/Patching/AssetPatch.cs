/*
 * Gathers the patch commands aimed at one target asset id, in the order they were added.
 */
using System.Collections.Generic;
using QuateRel.AssetLoading;

namespace QuateRel.AssetLoading.Patching {
    public class AssetPatch {
        public List<AssetPatchCommand> Commands { get; } = new List<AssetPatchCommand>();
        public int TargetAssetId { get; }

        public AssetPatch(int targetAssetId) {
            TargetAssetId = targetAssetId;
        }
    }
}
