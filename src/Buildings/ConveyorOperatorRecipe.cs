/*
 * Recipe whose Conveyors are exposed as ConveyorOperatorConveyor; CS0618 obsolete-use warnings are
 * silenced for the file.
 */
using QuateRel.Buildings.AssetLoading;

#pragma warning disable CS0618

namespace QuateRel.Buildings
{
    public class ConveyorOperatorRecipe : BuildingRecipe
    {
        #region Properties

        /// <summary>
        /// The getter casts the base array, so it throws unless the stored array is a
        /// ConveyorOperatorConveyor array.
        /// </summary>
        public new ConveyorOperatorConveyor[] Conveyors { get => (ConveyorOperatorConveyor[])base.Conveyors; set => base.Conveyors = value; }

        #endregion
    }
}
