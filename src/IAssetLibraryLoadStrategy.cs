/*
 * Declares handler registration, the packs to load, and a per-pack, per-extension load test.
 */
using System.Collections.Generic;
using QuateRel.AssetManagement;

namespace QuateRel
{
    public interface IAssetLibraryLoadStrategy
    {
        void RegisterHandlers();

        IEnumerable<Pack> GetPacks();

        bool ShouldLoad(Pack pack, string extension);
    }
}
