/*
 * Finds asset files inside packs and builds the error reported when two files map to the same
 * asset id. A search covers a pack's directory recursively and returns AssetInfo objects in a
 * fixed name-then-extension order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.AssetManagement;

namespace QuateRel
{
    public static class AssetLibraryHelper
    {
        public static Exception CreateAssetCollisionException(AssetInfo assetInfo, AssetInfo assetInfo2)
        {
            // The message shows each asset's URI, id and file path, using Unity rich-text tags for
            // bold and tinted text.
            var inner = new Exception($"{assetInfo.Uri} <b>({assetInfo.Id})</b>\n<color=#00000088>{assetInfo.FilePath}</color>\n\n{assetInfo2.Uri} <b>({assetInfo2.Id})</b>\n<color=#00000088>{assetInfo2.FilePath}</color>");
            return new Exception("Asset ids collision!", inner);
        }
        
        public static List<AssetInfo> Find(string pattern, IEnumerable<Pack> packs)
        {
            var result = new List<AssetInfo>();
            foreach (var pack in packs)
            {
                result.AddRange(Find(pack, pattern));
            }
            return result;
        }
        
        public static List<AssetInfo> Find(Pack pack, string pattern)
        {
            // The search is recursive, and sorting by name then extension gives the same file
            // order on every run.
            return pack
                .Directory
                .GetFiles(pattern, SearchOption.AllDirectories)
                .Select(x => AssetInfo.Create(pack, x))
                .OrderBy(x => x.Name)
                .ThenBy(x => x.Extension)
                .ToList();
        }
    }
}
