/*
 * Keeps a registry of vehicle recipes indexed three ways: in registration order, by asset id, and
 * by the type argument given to Register. A lookup by id that misses falls back once to the id
 * that AssetLibrary maps it to, and Get turns a final miss into an exception. OnInitialize sets
 * the per-type list factory that Register and the typed GetAll rely on. OnWorldSettingsInitialized
 * initializes every registered recipe in registration order.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.Tracks
{
	public class VehicleRecipeManager : LazyManager<VehicleRecipeManager>
	{
		public VehicleRecipe Get(int assetId)
		{
			VehicleRecipe vehicleRecipe;			
			bool condition = TryGet(assetId, out vehicleRecipe);
			
			if (condition)
			{
				return vehicleRecipe;
			}
			
			string text;
			
			// The bool result is ignored; if text stays null, the message falls back to the
			// numeric asset id.
			Manager<AssetLibrary>.Current.TryResolveMissingAssetUri(assetId, out text);
			
			throw new InvalidOperationException("Unknown vehicle recipe asset: " + (text ?? assetId.ToString()) + ".");
		}

		public ImmutableList<VehicleRecipe> GetAll<T>() where T : VehicleRecipe
		{
			return GetAll(typeof(T));
		}

		public ImmutableList<VehicleRecipe> GetAll(Type vehicleRecipeType)
		{
			return _typeToRecipes[vehicleRecipeType].ToImmutableList();
		}

		public ImmutableList<VehicleRecipe> GetAll()
		{
			return _recipes.ToImmutableList();
		}

		public void OnWorldSettingsInitialized()
		{
			foreach (VehicleRecipe recipe in _recipes)
			{
				recipe.Initialize();
			}
		}

		public void Register<TVehicleRecipe>(TVehicleRecipe recipe) where TVehicleRecipe : VehicleRecipe
		{
			_recipes.Add(recipe);
			
			// A duplicate asset id makes Dictionary.Add throw an ArgumentException.
			_assetIdToRecipe.Add(recipe.AssetId, recipe);
			
			// Keyed by the static type argument, not recipe.GetType(), so a recipe registered
			// through its base type is listed only under that base type.
			_typeToRecipes[typeof(TVehicleRecipe)].Add(recipe);
		}

		public bool TryGet(int assetId, out VehicleRecipe recipe)
		{
			bool condition = _assetIdToRecipe.TryGetValue(assetId, out recipe);
			
			bool condition2 = condition;
			
			if (condition2)
			{
				return true;
			}
			
			int newAssetId;
			// Only one remapping step is tried; if the new id is also unregistered, the lookup
			// fails.
			if (Manager<AssetLibrary>.Current.TryGetNewAssetId(assetId, out newAssetId))
			{
				condition = _assetIdToRecipe.TryGetValue(newAssetId, out recipe);
				
				bool condition3 = condition;
				
				if (condition3)
				{
					return true;
				}
			}
			
			recipe = null;
			
			return false;
		}

		protected override void OnInitialize()
		{
			_typeToRecipes.ValueFactory = ((Type type) => new List<VehicleRecipe>());
		}

		private readonly Dictionary<int, VehicleRecipe> _assetIdToRecipe = new Dictionary<int, VehicleRecipe>();

		private readonly List<VehicleRecipe> _recipes = new List<VehicleRecipe>();

		private readonly LazyDictionary<Type, List<VehicleRecipe>> _typeToRecipes = new LazyDictionary<Type, List<VehicleRecipe>>();
	}
}
