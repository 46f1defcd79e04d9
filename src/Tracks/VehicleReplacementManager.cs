/*
 * Keeps the vehicle replacement recipes, each mapping a source consist on a set of routes to a
 * target consist, and answers per-vehicle questions about which recipe applies and whether it is
 * due. Recipes live in RecipeCollection, an ordered list plus a dictionary keyed by units hash,
 * optional storages hash and route, so each key maps to at most one recipe. Creating, removing and
 * replacing, and route or vehicle events, mark a vehicle type dirty. The late update then retires
 * completed recipes of dirty types and raises Changed once per dirty type. Per-type money
 * thresholds and wear defaults are saved and loaded with the recipes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Notifications;
using QuateRel.Serialization;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Tracks
{
	[SchemaVersion(2)]
	public class VehicleReplacementManager : LazyManager<VehicleReplacementManager>, IStateSerializable
	{
		public event Action<VehicleType> Changed;

		public void Create(VehicleConsist from, VehicleConsist to, List<VehicleRoute> routes, float? wearThreshold, bool ignoreStorages)
		{
			// Overlapping routes must be stripped first, because RecipeCollection.Add uses
			// Dictionary.Add and would throw on a key an existing recipe already holds.
			RemoveOverlappingRoutes(from, routes, ignoreStorages);
			CreateInternal(from, to, routes, wearThreshold, ignoreStorages);
		}

		public ImmutableList<VehicleReplacementRecipe> GetAll()
		{
			return _recipes.GetInternalList().ToImmutableList();
		}

		public float GetMoneyThreshold(VehicleType vehicleType)
		{
			return _settings[vehicleType].MoneyThreshold;
		}

		public double GetReplacePrice(VehicleReplacementRecipe recipe, Vehicle vehicle, bool withThreshold)
		{
			// The money threshold acts as a price multiplier: a base price of 1000 with the
			// default threshold 1.5 gives 1500.
			var num = withThreshold ? GetMoneyThreshold(vehicle.Type) : 1;
			return recipe.GetReplacePrice(vehicle) * num;
		}

		public bool IsPendingReplace(Vehicle vehicle, out VehicleReplacementRecipe recipe)
		{
			// Unlike TryGetRecipe, this lookup does not check the vehicle's buy time.
			if (!_recipes.TryGetRecipe(vehicle, out recipe) || recipe.IsPaused)
				return false;

			float wearThreshold;
			// A null wear threshold means the vehicle is due regardless of wear. Otherwise one
			// worn unit is enough: with a threshold of 0.8 and unit wear values of 0.5 and 0.85,
			// the second unit makes this return true.
			if (recipe.WearThreshold != null)
				wearThreshold = recipe.WearThreshold.GetValueOrDefault();
			else return true;

			var units = vehicle.Units;
			for (var i = 0; i < units.Count; i++)
				if (units[i].Wear >= wearThreshold)
					return true;

			return false;
		}

		public void Read(StateBinaryReader reader)
		{
			var schemaVersion = SchemaVersion<VehicleReplacementManager>.Get();
			// Below version 1 nothing is read, so the stream is left untouched and the default
			// settings stay.
			if (schemaVersion < 1)
				return;

			reader.ReadArray(r =>
			{
				var vehicleReplacementRecipe = new VehicleReplacementRecipe(r);
				// Recipes written before recipe schema 5 may overlap. A routeless one is dropped
				// by returning from the lambda before Add. Otherwise its routes are removed from
				// recipes loaded earlier, so the later recipe keeps any shared route.
				if (SchemaVersion<VehicleReplacementRecipe>.Get() < 5)
				{
					if (vehicleReplacementRecipe.Routes.Count == 0)
						return;
					RemoveOverlappingRoutes(vehicleReplacementRecipe.From, vehicleReplacementRecipe.Routes.ToList(), vehicleReplacementRecipe.IgnoreStorages);
				}

				_recipes.Add(vehicleReplacementRecipe);
			});
			_settings[VehicleType.Car].MoneyThreshold = reader.ReadFloat();
			_settings[VehicleType.Train].MoneyThreshold = reader.ReadFloat();
			// The wear defaults exist only from manager schema 2 on.
			if (schemaVersion < 2)
				return;
			Defaults.WearThreshold = reader.ReadFloat();
			Defaults.WearThresholdToggled = reader.ReadBool();
		}

		public void Remove(VehicleReplacementRecipe recipe)
		{
			if (recipe == null)
				return;
			// The type is marked dirty only if the recipe was actually held, so removing an
			// unknown recipe raises no Changed event.
			if (RemoveInternal(recipe))
				MarkDirty(recipe.VehicleType);
		}

		public Vehicle Replace(VehicleReplacementRecipe recipe, Vehicle vehicle)
		{
			MarkDirty(recipe.VehicleType);
			return recipe.Replace(vehicle);
		}

		public void SetMoneyThreshold(VehicleType vehicleType, float value)
		{
			// Negative thresholds are clamped to 0. Only Car and Train have settings entries, so
			// any other type makes the indexer throw KeyNotFoundException.
			_settings[vehicleType].MoneyThreshold = Mathf.Max(0f, value);
		}

		public bool TryGetRecipe(Vehicle vehicle, out VehicleReplacementRecipe recipe)
		{
			// A recipe applies only to vehicles bought no later than its BuyTimeThreshold.
			return _recipes.TryGetRecipe(vehicle, out recipe) && vehicle.BuyTime <= recipe.BuyTimeThreshold;
		}

		public void Write(StateBinaryWriter writer)
		{
			// Fields are always written in the order Read expects at the current schema.
			writer.WriteArray(_recipes.ToList());
			writer.WriteFloat(_settings[VehicleType.Car].MoneyThreshold);
			writer.WriteFloat(_settings[VehicleType.Train].MoneyThreshold);
			writer.WriteFloat(Defaults.WearThreshold);
			writer.WriteBool(Defaults.WearThresholdToggled);
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Vehicle and route changes can complete a recipe, so they only mark the type dirty
			// and leave the check to the late update.
			VehicleManager.Current.Changed += OnVehiclesChanged;
			VehicleRouteManager.Current.RouteSet += OnRouteSet;
			VehicleRouteManager.Current.RouteRemoved += OnRouteRemoved;
		}

		protected override void OnLateUpdate()
		{
			var internalList = _recipes.GetInternalList();
			// Completed recipes are collected first and removed afterwards, because RemoveInternal
			// changes the list being enumerated. RemoveInternal does not mark dirty, so _dirty is
			// not changed while it is enumerated below.
			using (var pooledList = PooledList<VehicleReplacementRecipe>.Take())
			{
				foreach (var vehicleReplacementRecipe in internalList)
					if (_dirty.Contains(vehicleReplacementRecipe.VehicleType) && vehicleReplacementRecipe.IsCompleted())
						pooledList.Add(vehicleReplacementRecipe);
				foreach (var vehicleReplacementRecipe2 in pooledList)
				{
					PushReplacementCompletedNotification(vehicleReplacementRecipe2);
					RemoveInternal(vehicleReplacementRecipe2);
				}

				foreach (var vehicleType in _dirty)
					Changed?.Invoke(vehicleType);
				_dirty.Clear();
			}
		}

		private void CreateInternal(VehicleConsist from, VehicleConsist to, List<VehicleRoute> routes, float? wearThreshold, bool ignoreStorages)
		{
			// Without ignoreStorages the storage contents are cloned too, so the recipe's consists
			// keep the storage hash that goes into its map keys.
			var cloneOptions = ignoreStorages ? VehicleUnit.CloneOptions.None : VehicleUnit.CloneOptions.Storage;
			var vehicleReplacementRecipe = new VehicleReplacementRecipe(
				new VehicleConsist(from, cloneOptions),
				new VehicleConsist(to, cloneOptions),
				routes,
				wearThreshold,
				ignoreStorages);
			_recipes.Add(vehicleReplacementRecipe);
			MarkDirty(vehicleReplacementRecipe.VehicleType);
		}

		private void MarkDirty(VehicleType vehicleType)
		{
			_dirty.Add(vehicleType);
		}

		private void OnRouteRemoved(VehicleRoute route)
		{
			var routes = new List<VehicleRoute> { route };
			// The matches are copied into a list because RemoveRoutes may remove a recipe from the
			// internal list during the loop.
			var list = _recipes.GetInternalList().Where(x => x.VehicleType == route.VehicleType).Where(x => x.Routes.Contains(route)).ToList();
			foreach (var recipe in list)
				RemoveRoutes(recipe, routes);
		}

		private void OnRouteSet(Vehicle vehicle, VehicleRoute route)
		{
			MarkDirty(vehicle.Type);
		}

		private void OnVehiclesChanged(Vehicle vehicle, VehicleManagerChangedEventType eventType)
		{
			MarkDirty(vehicle.Type);
		}

		private void PushReplacementCompletedNotification(VehicleReplacementRecipe recipe)
		{
			Manager<NotificationManager>.Current.Push(S.VehicleReplacementColmpletedNotificationTitle, S.VehicleReplacementColmpletedNotificationMessage.Format(recipe.VehiclesReplacedCurrent), new VehicleReplacementCompletedNotificationAction(recipe.VehicleType), FontIcon.FaSolid("\uf2f1"));
		}

		private bool RemoveInternal(VehicleReplacementRecipe recipe)
		{
			if (_recipes.Remove(recipe))
			{
				recipe.Destroy();
				return true;
			}

			return false;
		}

		private void RemoveOverlappingRoutes(VehicleConsist from, List<VehicleRoute> routes, bool ignoreStorages)
		{
			// Only recipes with the same units hash can share a key. They are skipped when both
			// sides compare storages and the storage hashes differ, since then their keys stay
			// distinct.
			var list = _recipes.ToList().Where(x => from.Hash.Units == x.From.Hash.Units).ToList();
			foreach (var recipe in list)
			{
				if (!ignoreStorages && !recipe.IgnoreStorages && recipe.From.Hash.Storages != from.Hash.Storages)
					continue;
				var removeRoutes = recipe.Routes.ToList().Intersect(routes).ToList();
				RemoveRoutes(recipe, removeRoutes);
			}
		}

		private void RemoveRoutes(VehicleReplacementRecipe recipe, List<VehicleRoute> removeRoutes)
		{
			// The map entry is removed before the route leaves the recipe. A recipe left with no
			// routes is removed entirely. The type is marked dirty even when nothing matched.
			foreach (var route in removeRoutes)
				if (_recipes.RemoveRoute(recipe, route))
					recipe.RoutesInternalCollection.Remove(route);
			if (recipe.Routes.Count == 0)
				Remove(recipe);

			MarkDirty(recipe.VehicleType);
		}

		private readonly HashSet<VehicleType> _dirty = new HashSet<VehicleType>();
		private readonly RecipeCollection _recipes = new RecipeCollection();

		private readonly Dictionary<VehicleType, PerVehicleTypeSettings> _settings = new Dictionary<VehicleType, PerVehicleTypeSettings>
		{
			{
				VehicleType.Car,
				new PerVehicleTypeSettings
				{
					MoneyThreshold = 1.5f
				}
			},
			{
				VehicleType.Train,
				new PerVehicleTypeSettings
				{
					MoneyThreshold = 1.5f
				}
			}
		};

		public ReplacementDefaults Defaults { get; } = new ReplacementDefaults();

		public class ReplacementDefaults
		{
			/// <summary>
			/// Read live from a debug setting; it is not saved with the rest of the defaults.
			/// </summary>
			public bool GroupByStorages => DebugSettings.VehicleReplacementGroupByStorages;

			public float WearThreshold { get; set; } = 1f;

			public bool WearThresholdToggled { get; set; }
		}

		private class PerVehicleTypeSettings
		{
			public float MoneyThreshold;
		}

		private class RecipeCollection
		{
			/// <summary>
			/// Each route adds one map entry. A key already present throws, after the recipe has
			/// already been appended to the list.
			/// </summary>
			public void Add(VehicleReplacementRecipe recipe)
			{
				_list.Add(recipe);
				for (var i = 0; i < recipe.Routes.Count; i++)
				{
					var route = recipe.Routes[i];
					_map.Add(new RecipeMapKey(recipe, route), recipe);
				}
			}

			public bool Remove(VehicleReplacementRecipe recipe)
			{
				if (_list.Remove(recipe))
				{
					for (var i = 0; i < recipe.Routes.Count; i++)
					{
						var route = recipe.Routes[i];
						_map.Remove(new RecipeMapKey(recipe, route));
					}

					return true;
				}

				return false;
			}

			public bool RemoveRoute(VehicleReplacementRecipe recipe, VehicleRoute route)
			{
				return _map.Remove(new RecipeMapKey(recipe, route));
			}

			public List<VehicleReplacementRecipe> ToList()
			{
				return new List<VehicleReplacementRecipe>(_list);
			}

			public bool TryGetRecipe(Vehicle vehicle, out VehicleReplacementRecipe recipe)
			{
				var unitsHash = vehicle.Consist.Hash.Units;
				var route = vehicle.Route;
				// The storage-agnostic key is tried first, so a recipe that ignores storages wins
				// over one matching the vehicle's exact storage hash.
				var key = new RecipeMapKey(unitsHash, null, route);
				var key2 = new RecipeMapKey(unitsHash, vehicle.Consist.Hash.Storages, route);
				return _map.TryGetValue(key, out recipe) || _map.TryGetValue(key2, out recipe);
			}

			/// <summary>
			/// Returns the live list, so callers that enumerate it must not add or remove recipes
			/// meanwhile.
			/// </summary>
			internal List<VehicleReplacementRecipe> GetInternalList()
			{
				return _list;
			}

			private readonly List<VehicleReplacementRecipe> _list = new List<VehicleReplacementRecipe>();
			private readonly Dictionary<RecipeMapKey, VehicleReplacementRecipe> _map = new Dictionary<RecipeMapKey, VehicleReplacementRecipe>();

			private readonly struct RecipeMapKey : IEquatable<RecipeMapKey>
			{
				public RecipeMapKey(int unitsHash, int? storagesHash, VehicleRoute route)
				{
					_unitsHash = unitsHash;
					_storagesHash = storagesHash;
					_route = route;
				}

				public RecipeMapKey(VehicleReplacementRecipe recipe, VehicleRoute route)
				{
					var hash = recipe.From.Hash;
					_unitsHash = hash.Units;
					// Recipes that ignore storages store a null storages hash, which is the first
					// key TryGetRecipe builds for a vehicle.
					_storagesHash = recipe.IgnoreStorages ? null : hash.Storages;
					_route = route;
				}

				public bool Equals(RecipeMapKey other)
				{
					return _unitsHash == other._unitsHash && _storagesHash == other._storagesHash && Equals(_route, other._route);
				}

				public override bool Equals(object obj)
				{
					return obj is RecipeMapKey && Equals((RecipeMapKey)obj);
				}

				public override int GetHashCode()
				{
					return HashCode.Combine(_unitsHash, _storagesHash, _route);
				}

				private readonly VehicleRoute _route;

				private readonly int? _storagesHash;

				private readonly int _unitsHash;
			}
		}
	}
}
