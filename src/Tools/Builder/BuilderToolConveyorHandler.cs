/*
 * Adapts the generic track-building handler to conveyors. It takes a pooled conveyor for each
 * recipe, copying the rebuild mode and flip. It decides whether an existing conveyor already
 * matches, and passes the build and remove lists to the conveyor rebuilder.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Tools.Builder;

public class BuilderToolConveyorHandler : BuilderToolTrackHandler<BuildingRecipeConveyor, Conveyor>
{
	protected override bool AlreadyBuilt(Conveyor trackToBuild, Conveyor track)
	{
		// A match needs the same asset id and position. Rotation and flip are not compared.
		if (trackToBuild.AssetId == track.AssetId)
		{
			return trackToBuild.Position == track.Position;
		}
		return false;
	}

	protected override void Rebuild(List<Conveyor> tracksToBuild, List<Conveyor> tracksToRemove)
	{
		LazyManager<ConveyorRebuilder>.Current.Rebuild(tracksToBuild, tracksToRemove);
	}

	protected override Conveyor Take(BuildingRecipeConveyor recipe, BuildingRotation rotation)
	{
		Conveyor conveyor = LazyManager<ConveyorManager>.Current.Take(recipe.AssetId, rotation, recipe.ConveyorType, false);
		conveyor.RebuildMode = recipe.RebuildMode;
		conveyor.SetIsFlipped(recipe.IsFlipped);
		return conveyor;
	}
}
