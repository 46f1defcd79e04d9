/*
 * Internal interface that supplies an integer highlight radius for the builder tool.
 */
namespace QuateRel.Buildings
{
    internal interface IBuilderToolHighlightRadiusProvider
    {
        int GetBuilderToolHighlightRadius();
    }
}
