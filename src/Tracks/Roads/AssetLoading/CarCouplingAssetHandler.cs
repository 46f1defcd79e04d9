/*
 * Reads a "carcoupling" file into a CarCoupling holding the asset id and the coupling height. The
 * CarCoupling is created with new rather than added as a component on a game object.
 */
using QuateRel.AssetLoading;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarCouplingAssetHandler : VehicleCouplingAssetHander
    {
        public override string Extension => "carcoupling";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<CarCouplingAssetSurrogate>(assetInfo);

            var carCoupling = new CarCoupling()
            {
                AssetId = assetInfo.Id,
                Height = surrogate.Height,
            };

            return carCoupling;
        }
    }
}
