/*
 * Pipe version of the track handler. It takes pooled pipes with the recipe's rebuild mode, never
 * treats an existing pipe as already built, and has no rebuild step.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks.Pipes;

namespace QuateRel.Tools.Builder;

public class BuilderToolPipeHandler : BuilderToolTrackHandler<BuildingRecipePipe, Pipe>
{
	protected override Pipe Take(BuildingRecipePipe recipe, BuildingRotation rotation)
	{
		Pipe pipe = LazyManager<PipeManager>.Current.Take(recipe.AssetId, rotation, recipe.PipeType, false);
		pipe.RebuildMode = recipe.RebuildMode;
		return pipe;
	}

	protected override bool AlreadyBuilt(Pipe trackToBuild, Pipe track)
	{
		return false;
	}

	protected override void Rebuild(List<Pipe> tracksToBuild, List<Pipe> tracksToRemove)
	{
	}
}
