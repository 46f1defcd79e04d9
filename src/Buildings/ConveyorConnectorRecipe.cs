/*
 * Recipe type for conveyor connectors. It adds nothing to ConveyorOperatorRecipe beyond being a
 * distinct type.
 */
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Buildings
{
    public class ConveyorConnectorRecipe : ConveyorOperatorRecipe
    {
    }
}
