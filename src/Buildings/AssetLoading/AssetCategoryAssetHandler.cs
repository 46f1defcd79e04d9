/*
 * Builds an AssetCategory from a category asset. The surrogate data is loaded first and the
 * display name comes from the asset info. An icon mesh is looked up only when the surrogate names
 * one.
 */
using QuateRel.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    public class AssetCategoryAssetHandler : AssetHandler
    {
        #region Properties

        public override string Extension => "category";

        #endregion

        #region Methods

        protected internal override object Import(AssetInfo assetInfo)
        {
            var assetSurrogate = LoadData<AssetCategoryAssetSurrogate>(assetInfo);
            var asset = new AssetCategory
            {
                DisplayName = AssetHandlerHelper.GetDisplayNameOrKey(assetInfo)
            };
            // Without a MeshUri the category gets no IconMesh, and the mesh manager is not asked.
            if (assetSurrogate.MeshUri != null)
            {
                asset.IconMesh = LazyManager<MeshVariantManager>.Current.Get(assetSurrogate.MeshUri);
            }

            return asset;
        }

        #endregion
    }
}
