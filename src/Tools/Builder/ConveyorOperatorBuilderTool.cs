/*
 * Builder tool for conveyor operators, which keep the track connections where their conveyors
 * spawn. For each recipe conveyor that has a spawn connection, the tool looks up the connection on
 * the track that ConveyorHandler returns for it. The collected connections are stored in the
 * ghost's SpawnConnections, both when the ghost is built and after each validation.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Tools.Builder;

public class ConveyorOperatorBuilderTool : BuilderTool
{
	protected new ConveyorOperator Ghost
	{
		get
		{
			return (ConveyorOperator)base.Ghost;
		}
		set
		{
			base.Ghost = value;
		}
	}

	protected new ConveyorOperatorRecipe Recipe
	{
		get
		{
			return (ConveyorOperatorRecipe)base.Recipe;
		}
		set
		{
			base.Recipe = value;
		}
	}

	public ConveyorOperatorBuilderTool(ConveyorOperatorRecipe recipe)
		: base(recipe)
	{
	}

	protected override void BuildGhost()
	{
		base.BuildGhost();
		List<TrackConnection> list = new List<TrackConnection>();
		foreach (ConveyorOperatorConveyor conveyor in Recipe.Conveyors)
		{
			if (conveyor.SpawnConnection.HasValue)
			{
				list.Add(ConveyorHandler.GetTrack(conveyor).GetConnection(conveyor.SpawnConnection.Value));
			}
		}
		Ghost.SpawnConnections = list.ToArray();
	}

	protected override void OnValidated(bool valid)
	{
		base.OnValidated(valid);
		// When there is no ghost, there is nothing to assign the connections to.
		if (!(Ghost == null))
		{
			PooledList<TrackConnection> pooledList = PooledList<TrackConnection>.Take();
			foreach (ConveyorOperatorConveyor conveyor in Recipe.Conveyors)
			{
				if (conveyor.SpawnConnection.HasValue)
				{
					pooledList.Add(ConveyorHandler.GetTrack(conveyor).GetConnection(conveyor.SpawnConnection.Value));
				}
			}
			Ghost.SpawnConnections = pooledList.ToArray();
		}
	}
}
