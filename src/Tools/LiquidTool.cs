/*
 * Places liquid emitters. A selection outline is created on Activate, follows the voxel under the
 * cursor, and is destroyed on Deactivate, which relies on Activate having run first. A world click
 * adds an emitter at that voxel.
 */
using QuateRel.UI;

namespace QuateRel.Tools
{
	public class LiquidTool : ITool
    {
        private OuterAreaSelection _selection;

        public void Activate()
        {
            _selection = new OuterAreaSelection();
        }

        public bool Deactivate(bool soft)
        {
            _selection.Destroy();
            return true;
        }

        public bool OnUpdate()
        {
            var voxelPosition = VoxelRaycaster.GetVoxelPosition();
            _selection.SelectCursor(voxelPosition, 0);

            // Uses the same voxel position that the outline was just moved to.
            if (InputHelper.WorldMouseDown)
                LiquidManager.Current.AddEmitter(voxelPosition);
            return false;
        }
    }
}
