/*
 * Conveyor entry of an operator recipe, adding an optional integer SpawnConnection, which is null
 * when not set.
 */
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Buildings
{
    public class ConveyorOperatorConveyor : BuildingRecipeConveyor
    {
        #region Properties

        public int? SpawnConnection { get; set; }

        #endregion
    }
}
