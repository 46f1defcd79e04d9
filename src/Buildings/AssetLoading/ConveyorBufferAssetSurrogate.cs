/*
 * Buffer asset data: the general building fields plus the conveyor layout used when the buffer's
 * recipe is registered.
 */
using QuateRel.Tracks.Conveyors.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    public class ConveyorBufferAssetSurrogate : BuildingAssetSurrogate
    {
        #region Properties

        public ConveyorOperatorConveyorInfoSurrogate[] Conveyors { get; set; }

        #endregion
    }
}
