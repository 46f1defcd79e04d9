/*
 * Road version of the track handler. It takes pooled roads with the recipe's rebuild mode and
 * passes the build and remove lists to the road rebuilder. An existing road counts as already
 * built when asset, position, type (with Cap read as Straight) and rotation all match. Rotation is
 * simplified only for straight roads.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tools.Builder;

public class BuilderToolRoadHandler : BuilderToolTrackHandler<BuildingRecipeRoad, Road>
{
	protected override Road Take(BuildingRecipeRoad recipe, BuildingRotation rotation)
	{
		Road road = LazyManager<RoadManager>.Current.Take(recipe.AssetId, rotation, recipe.RoadType, false);
		road.RebuildMode = recipe.RebuildMode;
		return road;
	}

	protected override bool AlreadyBuilt(Road trackToBuild, Road track)
	{
		if (trackToBuild.AssetId == track.AssetId && trackToBuild.Position == track.Position)
		{
			RoadType buildType = GetType(trackToBuild.Type);
			RoadType existingType = GetType(track.Type);
			if (buildType == existingType)
			{
				return GetRotation(buildType, trackToBuild.Rotation) == GetRotation(existingType, track.Rotation);
			}
		}
		return false;
	}

	private RoadType GetType(RoadType type)
	{
		// A cap counts as straight, so a planned straight over an existing cap with the same
		// simplified rotation is treated as already built.
		if (type == RoadType.Cap)
		{
			return RoadType.Straight;
		}
		return type;
	}

	private BuildingRotation GetRotation(RoadType type, BuildingRotation rotation)
	{
		if (type != RoadType.Straight)
		{
			return rotation;
		}
		return rotation.Simplify();
	}

	protected override void Rebuild(List<Road> tracksToBuild, List<Road> tracksToRemove)
	{
		LazyManager<RoadRebuilder>.Current.Rebuild(tracksToBuild, tracksToRemove);
	}
}
