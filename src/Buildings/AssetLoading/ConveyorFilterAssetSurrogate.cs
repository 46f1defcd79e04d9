/*
 * Filter asset data: building fields plus the clipping planes, conveyor layout and research
 * reference that the filter handler passes on.
 */
using QuateRel.Tracks.Conveyors.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    public class ConveyorFilterAssetSurrogate : BuildingAssetSurrogate
    {
        #region Properties

        public ClippingPlaneInfoSurrogate[] ClippingPlanes { get; set; }
        public ConveyorOperatorConveyorInfoSurrogate[] Conveyors { get; set; }

        public string ResearchUri { get; set; }

        #endregion
    }
}
