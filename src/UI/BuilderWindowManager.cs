using System.Collections.Generic;

namespace QuateRel.UI
{
    /// <summary>
    /// Remembers which assets were last picked in the builder windows, most recent last, so a
    /// builder window reopens on the asset used before. Kept for the session, not saved.
    /// </summary>
    public class BuilderWindowManager : LazyManager<BuilderWindowManager>
    {
        private readonly List<int> _selectedAssetIds = new List<int>();

        public ImmutableList<int> GetSelectedAssets()
        {
            return new ImmutableList<int>(_selectedAssetIds);
        }

        /// <summary>
        /// Picking an asset again moves it to the end, so each id is held once.
        /// </summary>
        public void SelectAsset(int assetId)
        {
            _selectedAssetIds.Remove(assetId);
            _selectedAssetIds.Add(assetId);
        }
    }
}
