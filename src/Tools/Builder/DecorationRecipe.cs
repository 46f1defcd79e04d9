/*
 * Empty recipe subtype that BuilderToolManager maps to DecorationBuilderTool.
 */
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder;

public class DecorationRecipe : BuildingRecipe
{
}
