/*
 * Builder tool for conveyor connectors, which must sit beside a storage network building on a
 * connectable layer. Each ghost placement searches the cells around the ghost's footprint for such
 * a building. It tints the found building as the target and returns the previous one to the subtle
 * tint. Validation fails with a hint when no building is found. On build, the connector is
 * registered with that building before the base build runs, and the building is added to the
 * selection when valid.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Tools.Builder;

public class ConveyorConnectorBuilderTool : ConveyorOperatorBuilderTool
{
	/// <summary>
	/// The storage building found by the last PlaceGhost, or null when none is adjacent.
	/// </summary>
	private StorageNetworkBuilding _storageBuilding;

	public override bool WhiteModeRequired => true;

	protected new ConveyorConnector Ghost
	{
		get
		{
			return (ConveyorConnector)base.Ghost;
		}
		set
		{
			base.Ghost = value;
		}
	}

	protected new ConveyorConnectorRecipe Recipe
	{
		get
		{
			return (ConveyorConnectorRecipe)base.Recipe;
		}
		set
		{
			base.Recipe = value;
		}
	}

	public ConveyorConnectorBuilderTool(ConveyorConnectorRecipe recipe)
		: base(recipe)
	{
	}

	protected override void BuildGhost()
	{
		// Uses the building found by the last PlaceGhost. ValidateGhost rejects the placement when
		// it is null.
		_storageBuilding.RegisterConnector(Ghost);
		base.BuildGhost();
	}

	protected override void GetBuildingsToSetDefaultTint(List<Building> result)
	{
		// Every storage building whose layer can connect to the ghost's layer is listed, marking
		// all possible targets.
		ImmutableList<StorageNetworkBuilding> all = LazyManager<StorageBuildingManager>.Current.GetAll();
		for (int i = 0; i < all.Count; i++)
		{
			StorageNetworkBuilding storageNetworkBuilding = all[i];
			if (IsTarget(storageNetworkBuilding))
			{
				result.Add(storageNetworkBuilding);
			}
		}
	}

	protected override void GetBuildingToSelect(List<Building> buildingsToSelect, bool valid)
	{
		base.GetBuildingToSelect(buildingsToSelect, valid);
		if (valid)
		{
			buildingsToSelect.Add(_storageBuilding);
		}
	}

	protected override void PlaceGhost(Xyz position)
	{
		base.PlaceGhost(position);
		if (_storageBuilding != null)
		{
			_storageBuilding.SetTint(GameColors.WhiteModeSubtleCompanyTintColor);
		}
		_storageBuilding = FindStorageBuilding();
		if (_storageBuilding != null)
		{
			_storageBuilding.SetTint(GameColors.WhiteModeCompanyTintColor);
		}
	}

	protected override bool ValidateGhost(bool canBuild, double price, Vector3 hintPosition)
	{
		if (_storageBuilding == null)
		{
			LazyManager<ToolHintManager>.Current.ShowError(hintPosition, price, (string)S.ShouldBeAttachedToStorage);
			return false;
		}
		return base.ValidateGhost(canBuild, price, hintPosition);
	}

	private StorageNetworkBuilding FindStorageBuilding()
	{
		int x = Ghost.Size.X;
		int z = Ghost.Size.Z;
		// Scans the footprint plus a one-cell border, from -1 to size in each axis, and skips the
		// four corner cells. For example, a 1x1 ghost checks its own cell and its four edge
		// neighbours.
		for (int i = -1; i < x + 1; i++)
		{
			for (int j = -1; j < z + 1; j++)
			{
				if (i != -1 || j != -1)
				{
					if (i == x && j == z)
					{
						continue;
					}
					if (i == -1 && j == z)
					{
						continue;
					}
					if (j == -1 && i == x)
					{
						continue;
					}
					// The first connectable building in scan order wins.
					StorageNetworkBuilding building = BuildingHelper.GetBuilding<StorageNetworkBuilding>(Manager<WorldManager>.Current.GetSurface(new Xz(Ghost.Position.X + i, Ghost.Position.Z + j)).Above);
					if (building != null && IsTarget(building))
					{
						return building;
					}
				}
			}
		}
		return null;
	}

	private bool IsTarget(StorageNetworkBuilding storageBuilding)
	{
		return LazyManager<StorageNetworkLayerManager>.Current.IsConnectable(Ghost.Layer, storageBuilding.Layer);
	}
}
