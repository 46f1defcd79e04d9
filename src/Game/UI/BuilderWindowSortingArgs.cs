/*
 * Immutable pair of a builder-window sorting type and sorting order. Both fields are readonly and
 * set only by the constructor.
 */
namespace QuateRel.Game.UI
{
	public struct BuilderWindowSortingArgs
	{
		public readonly BuilderWindowSortingOrder BuilderWindowSortingOrder;

		public readonly BuilderWindowSortingType BuilderWindowSortingType;

		public BuilderWindowSortingArgs(BuilderWindowSortingType builderWindowSortingType, BuilderWindowSortingOrder builderWindowSortingOrder)
		{
			BuilderWindowSortingType = builderWindowSortingType;
			BuilderWindowSortingOrder = builderWindowSortingOrder;
		}
	}
}
