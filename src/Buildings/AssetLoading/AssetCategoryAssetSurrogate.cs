/*
 * Deserialized category asset data, holding only the optional mesh reference for its icon.
 */
namespace QuateRel.Buildings.AssetLoading
{
    public class AssetCategoryAssetSurrogate
    {
        #region Properties

        public string MeshUri { get; set; }

        #endregion
    }
}
