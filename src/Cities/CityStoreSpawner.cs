/*
 * Chooses which store recipe a city should get next. It filters recipes by the region biome's
 * tags, by items the city does not yet demand and by tiers holding fewer than two demands. It
 * weights tiers from how well the city's current demands are served, draws a tier, then draws a
 * recipe in it. That draw favours items few cities demand and items whose ingredients come from
 * unlocked regions. All working lists are fields that are reused and cleared in a finally block,
 * so calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Deposits;

namespace QuateRel.Cities
{
	public class CityStoreSpawner : LazyManager<CityStoreSpawner>
	{
		/// <summary>
		/// Weight per entry of _tiers. Every weight starts at 0, so sorting _tiers afterwards keeps
		/// the two lists aligned.
		/// </summary>
		private readonly List<float> _probabilities = new List<float>();
		private readonly List<ValueProbability<CityStoreSpawnInfo>> _recipeProbabilities = new List<ValueProbability<CityStoreSpawnInfo>>();
		private readonly List<CityStoreSpawnInfo> _spawnableRecipes = new List<CityStoreSpawnInfo>();
		private readonly List<ValueProbability<int>> _tierProbabilities = new List<ValueProbability<int>>();
		private readonly UniqueList<int> _tiers = new UniqueList<int>();
		private readonly Dictionary<int, int> _tierToDemandsCount = new Dictionary<int, int>();
		private readonly UniqueList<Item> _unlockedRegionItems = new UniqueList<Item>();
		private readonly List<Region> _unlockedRegions = new List<Region>();

		public CityStoreSpawnInfo GetSpawnInfo(City city, QuickRandom random)
		{
			try
			{
				var demands = city.Demands;
				var spawnInfos = CityStoreSpawnInfoManager.Current.GetAll();
				// Deposit items of unlocked regions, later used to test whether a recipe's
				// ingredients are available.
				RegionHelper.GetUnlockedRegions(_unlockedRegions);
				foreach (var region in _unlockedRegions)
				{
					for (int j = 0; j < region.Deposits.Count; ++j)
						_unlockedRegionItems.Add(region.Deposits[j].Item);
				}

				// Counts current demands per tier. A tier with two or more demands gets no new
				// store.
				for (int i = 0; i < demands.Count; i++)
				{
					var tier = demands[i].Tier;
					if (!_tierToDemandsCount.ContainsKey(tier))
						_tierToDemandsCount.Add(tier, 0);
					_tierToDemandsCount[tier]++;
				}

				for (int i = 0; i < spawnInfos.Count; i++)
				{
					var spawnInfo = spawnInfos[i];
					var tags = city.Region.Biome.Tags;
					if (!tags.Contains(spawnInfo.Tag))
						continue;
					if (demands.GetOrDefault(spawnInfo.Item) != null)
						continue;
					if (_tierToDemandsCount.TryGetValue(spawnInfo.Tier, out var value2) && (value2 >= 2))
						continue;

					_spawnableRecipes.Add(spawnInfo);
				}

				if (_spawnableRecipes.Count == 0)
					return null;

				// Tiers come from all recipes, not only the spawnable ones.
				for (int i = 0; i < spawnInfos.Count; i++)
				{
					if (_tiers.Add(spawnInfos[i].Tier))
						_probabilities.Add(0f);
				}

				_tiers.Sort(Comparer<int>.Default);

				var demand = false;
				// Each demand that has had deliveries and rates above Meh adds weight to its tier
				// and every lower tier, halving per step down, plus 0.1 to the next tier up. For
				// tiers 1, 2, 3 and one such tier-2 demand, the weights are 0.5, 1 and 0.1.
				for (int i = 0; i < demands.Count; i++)
				{
					var cityDemand = demands[i];
					if (cityDemand.DeliveredCounter.Lifetime <= 0)
						continue;

					if (cityDemand.SatisfactionGrade <= DemandSatisfactionGrade.Meh)
						continue;

					demand = true;
					var num3 = _tiers.IndexOf(cityDemand.Tier);
					for (var j = num3; j >= 0; j--)
					{
						_probabilities[j] += 1f / Mathf.Pow(2f, num3 - j);
					}

					if (num3 < (_tiers.Count - 1))
					{
						_probabilities[num3 + 1] += 0.1f;
					}
				}

				// With no such demand, tier indices 0 through the region's tier each get weight 1.
				// A region tier of 1 therefore enables the two lowest tiers, counted by index
				// rather than tier value.
				if (!demand)
				{
					for (int i = city.Region.Tier, j = 0; (j < _tiers.Count) && (j <= i); ++j)
						_probabilities[j] = 1f;
				}

				// Only tiers with weight and at least one spawnable recipe enter the draw.
				for (int i = 0; i < _tiers.Count; i++)
				{
					var tier = _tiers[i];
					var probability = _probabilities[i];
					if ((probability > 0f) && (GetSpawnableRecipesCount(tier) > 0))
					{
						_tierProbabilities.Add(new ValueProbability<int>(tier, probability));
					}
				}

				if (_tierProbabilities.Count == 0)
					return null;

				// The drawn tier limits the recipe draw to spawnable recipes of that tier.
				var tierValue = RandomHelper.FromProbability(random, _tierProbabilities);
				foreach (var spawnInfo in _spawnableRecipes)
				{
					if (spawnInfo.Tier == tierValue)
						_recipeProbabilities.Add(new ValueProbability<CityStoreSpawnInfo>(spawnInfo, GetSpawnableRecipeProbability(spawnInfo)));
				}

				if (DebugSettings.LogCityDemandRecipeProbabilities && city.Debug)
				{
					LogRecipeProbabilities();
				}

				if (_recipeProbabilities.Count == 0)
					return null;

				return RandomHelper.FromProbability(random, _recipeProbabilities);
			}
			finally
			{
				// Runs on every exit, including the early null returns, so the next call starts
				// empty.
				_unlockedRegions.Clear();
				_unlockedRegionItems.Clear();
				_tierToDemandsCount.Clear();
				_spawnableRecipes.Clear();
				_tiers.Clear();
				_probabilities.Clear();
				_tierProbabilities.Clear();
				_recipeProbabilities.Clear();
			}
		}

		public bool TryGetSpawnInfo(City city, QuickRandom random, out CityStoreSpawnInfo spawnInfo)
		{
			spawnInfo = GetSpawnInfo(city, random);
			return (spawnInfo != null);
		}

		/// <summary>
		/// Counts the item's demands across all cities of the unlocked regions. That list is still
		/// filled because GetSpawnInfo has not yet reached its finally block.
		/// </summary>
		private int GetDemandsCount(Item item)
		{
			int num = 0;
			for (int i = 0; i < _unlockedRegions.Count; i++)
			{
				var cities = _unlockedRegions[i].Cities;
				for (int j = 0; j < cities.Count; j++)
				{
					var demands = cities[j].Demands;
					for (int k = 0; k < demands.Count; k++)
					{
						if (demands[k].Item == item)
							num++;
					}
				}
			}
			return num;
		}

		private float GetSpawnableRecipeProbability(CityStoreSpawnInfo recipe)
		{
			// With n existing demands the weight is 1 over (2n + 1) squared: 1 for none, 1/9 for
			// one, 1/25 for two. It drops to a tenth if any ingredient is outside the unlocked
			// deposits.
			float num = 1f / Mathf.Pow(GetDemandsCount(recipe.Item) * 2 + 1, 2f);
			if (!IsIngredientsUnlocked(recipe.Item))
				num /= 10f;
			return num;
		}

		private int GetSpawnableRecipesCount(int tier)
		{
			var num = 0;
			for (int i = 0; i < _spawnableRecipes.Count; i++)
			{
				if (_spawnableRecipes[i].Tier == tier)
					num++;
			}
			return num;
		}

		/// <summary>
		/// An item with no ingredients counts as unlocked.
		/// </summary>
		private bool IsIngredientsUnlocked(Item item)
		{
			var ingredients = Manager<RecipeManager>.Current.GetIngredients(item);
			for (int i = 0; i < ingredients.Count; i++)
			{
				if (!_unlockedRegionItems.Contains(ingredients[i]))
					return false;
			}
			return true;
		}

		private void LogRecipeProbabilities()
		{
			Debug.Log(string.Join(Environment.NewLine, _recipeProbabilities.Select(x => $"{x.Value.Tier} {x.Value.Item.DisplayName}: {x.Probability}").ToList()));
		}

		private void LogTierProbabilities()
		{
			Debug.Log(string.Join(Environment.NewLine, _tierProbabilities.Select(x => $"{x.Value}: {x.Probability}").ToList()));
		}
	}

	/// <summary>
	/// A store recipe: the store building and livery to place, its item, tier, demand and price,
	/// the biome tag it needs, and an optional parent recipe.
	/// </summary>
	public class CityStoreSpawnInfo
	{
		public const string DefaultTag = "default_stores";

		public int AssetId { get; set; }

		public int Demand { get; set; }

		public Item Item { get; set; }

		public CityStoreSpawnInfo Parent { get; set; }

		public double Price { get; set; }

		public Buildings.Store Store { get; set; }

		public string StoreLiveryName { get; set; }

		public string Tag { get; set; }

		public int Tier { get; set; }
	}

	public class CityStoreSpawnInfoManager : LazyManager<CityStoreSpawnInfoManager>
	{
		/// <summary>
		/// Filled during import and read in OnAssetsLoaded, which resolves parent URIs and then
		/// clears the map.
		/// </summary>
		private readonly Dictionary<int, AssetLoading.CityStoreSpawnInfoAssetSurrogate> _assetIdToSurrogate = new Dictionary<int, AssetLoading.CityStoreSpawnInfoAssetSurrogate>();

		private readonly List<CityStoreSpawnInfo> _recipes = new List<CityStoreSpawnInfo>();

		/// <summary>
		/// Values come from the ValueFactory set in OnInitialize, which selects the recipes of the
		/// requested tier from _recipes.
		/// </summary>
		private readonly LazyDictionary<int, List<CityStoreSpawnInfo>> _tierToRecipes = new LazyDictionary<int, List<CityStoreSpawnInfo>>();

		public int MinTier { get; private set; }

		public ImmutableList<CityStoreSpawnInfo> GetAll() => _recipes.ToImmutableList();

		public ImmutableList<CityStoreSpawnInfo> GetAll(int tier) => _tierToRecipes[tier].ToImmutableList();

		/// <summary>
		/// Must run after every store spawn file is imported, because a recipe without a registered
		/// surrogate makes the dictionary lookup throw.
		/// </summary>
		public void OnAssetsLoaded()
		{
			_recipes.AddRange(Manager<AssetLibrary>.Current.GetAll<CityStoreSpawnInfo>());
			foreach (var spawnInfo in _recipes)
			{
				var surrogate = _assetIdToSurrogate[spawnInfo.AssetId];
				spawnInfo.Parent = (surrogate.ParentUri == null) ? null : Manager<AssetLibrary>.Current.Get<CityStoreSpawnInfo>(surrogate.ParentUri);
			}
			_assetIdToSurrogate.Clear();

			MinTier = GetMinTier();
		}

		public void RegisterSurrogate(int assetId, AssetLoading.CityStoreSpawnInfoAssetSurrogate surrogate)
		{
			_assetIdToSurrogate[assetId] = surrogate;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_tierToRecipes.ValueFactory = tier => _recipes.Where(x => x.Tier == tier).ToList();
		}

		/// <summary>
		/// With no recipes the result stays int.MaxValue.
		/// </summary>
		private int GetMinTier()
		{
			var num = int.MaxValue;
			foreach (var spawnInfo in _recipes)
				num = Mathf.Min(num, spawnInfo.Tier);
			return num;
		}
	}
}
