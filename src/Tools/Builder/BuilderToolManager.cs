/*
 * Maps building recipes to the builder tool that handles them. Register stores a factory per
 * recipe type. GetTool sorts the entries by type depth when needed, then returns the tool from the
 * first entry whose type the recipe's runtime type can be assigned to. OnInitialize registers the
 * known recipe types, with plain BuildingRecipe as the catch-all.
 */
using System;
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Builder;

public class BuilderToolManager : LazyManager<BuilderToolManager>
{
	/// <summary>
	/// Each entry pairs a recipe type with a factory that casts the recipe back to that type.
	/// Lookup order follows this list.
	/// </summary>
	private readonly List<(Type, Func<BuildingRecipe, BuilderTool>)> _items = new List<(Type, Func<BuildingRecipe, BuilderTool>)>();

	/// <summary>
	/// Register sets this flag, so the sort runs once on the next lookup rather than after every
	/// registration.
	/// </summary>
	private bool _dirty;

	public BuilderTool GetTool(BuildingRecipe recipe)
	{
		if (recipe == null)
		{
			throw new ArgumentNullException("recipe");
		}
		if (_dirty)
		{
			// Sorts in descending order of Helper.GetDepth, so types with a larger depth are tried
			// before broader ones such as BuildingRecipe.
			_items.Sort(((Type, Func<BuildingRecipe, BuilderTool>) x, (Type, Func<BuildingRecipe, BuilderTool>) y) => Helper.GetDepth(y.Item1).CompareTo(Helper.GetDepth(x.Item1)));
			_dirty = false;
		}
		Type type = recipe.GetType();
		foreach (var (itemType, func) in _items)
		{
			if (itemType.IsAssignableFrom(type))
			{
				return func(recipe);
			}
		}
		// Once OnInitialize has registered BuildingRecipe, any non-null recipe matches that entry,
		// so this is reached only when no entry fits.
		return null;
	}

	public void Register<TRecipe>(Func<TRecipe, BuilderTool> toolFactory) where TRecipe : BuildingRecipe
	{
		// The cast to TRecipe runs only after IsAssignableFrom has confirmed the recipe's type.
		_items.Add((typeof(TRecipe), (BuildingRecipe x) => toolFactory((TRecipe)x)));
		_dirty = true;
	}

	protected override void OnInitialize()
	{
		Register((HeadquartersRecipe x) => new HeadquartersBuilderTool(x));
		Register((MineRecipe x) => new MineBuilderTool(x));
		Register((ConveyorConnectorRecipe x) => new ConveyorConnectorBuilderTool(x));
		Register((ConveyorOperatorRecipe x) => new ConveyorOperatorBuilderTool(x));
		Register((RoadStationRecipe x) => new RoadStationBuilderTool(x));
		Register((RoadDepotRecipe x) => new RoadDepotBuilderTool(x));
		Register((RailDepotRecipe x) => new RailDepotBuilderTool(x));
		Register((RailStationRecipe x) => new RailStationBuilderTool((RailStation)x.Building));
		Register((StorageNetworkBuildingRecipe x) => new StorageNetworkBuildingBuilderTool(x));
		Register((DecorationRecipe x) => new DecorationBuilderTool(x));
		Register((BuildingRecipe x) => new BuilderTool(x));
	}
}
