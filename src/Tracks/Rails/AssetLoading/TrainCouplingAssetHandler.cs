/*
 * Handles the "traincoupling" extension by passing import to the base class's generic coupling
 * import, with TrainCoupling as the component type.
 */
using QuateRel.AssetLoading;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainCouplingAssetHandler : VehicleCouplingAssetHander
    {
        public override string Extension
        {
            get
            {
                return "traincoupling";
            }
        }

        protected internal override object Import(AssetInfo assetInfo)
        {
            return this.Import<TrainCoupling>(assetInfo);
        }
    }
}
