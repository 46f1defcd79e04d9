/*
 * Rail version of the track handler. It takes pooled rails carrying the recipe's rebuild mode and
 * signal setting, and passes the build and remove lists to the rail rebuilder. Its already-built
 * check compares asset, position, type and rotation, after folding caps into their base type and
 * simplifying the rotation of straight and diagonal pieces.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Builder;

public class BuilderToolRailHandler : BuilderToolTrackHandler<BuildingRecipeRail, Rail>
{
	protected override Rail Take(BuildingRecipeRail recipe, BuildingRotation rotation)
	{
		Rail rail = LazyManager<RailManager>.Current.Take(recipe.AssetId, rotation, recipe.RailType, false);
		rail.RebuildMode = recipe.RebuildMode;
		rail.DisallowSignals = recipe.DisallowSignals;
		return rail;
	}

	protected override bool AlreadyBuilt(Rail trackToBuild, Rail track)
	{
		if (trackToBuild.AssetId == track.AssetId && trackToBuild.Position == track.Position)
		{
			// Caps fold into their base type, so a StraightCap in the plan can match an existing
			// Straight at the same asset and position.
			RailType buildType = GetType(trackToBuild.Type);
			RailType existingType = GetType(track.Type);
			if (buildType == existingType)
			{
				return GetRotation(buildType, trackToBuild.Rotation) == GetRotation(existingType, track.Rotation);
			}
		}
		return false;
	}

	private RailType GetType(RailType type)
	{
		if (type == RailType.StraightCap)
		{
			return RailType.Straight;
		}
		if (type == RailType.DiagonalCap)
		{
			return RailType.Diagonal;
		}
		return type;
	}

	private BuildingRotation GetRotation(RailType type, BuildingRotation rotation)
	{
		switch (type)
		{
		case RailType.Straight:
		case RailType.Diagonal:
			// For straight and diagonal pieces, two rotations that Simplify maps to the same value
			// count as equal.
			return rotation.Simplify();
		default:
			return rotation;
		}
	}

	protected override void Rebuild(List<Rail> tracksToBuild, List<Rail> tracksToRemove)
	{
		LazyManager<RailRebuilder>.Current.Rebuild(tracksToBuild, tracksToRemove);
	}
}
