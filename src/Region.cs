using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using QuateRel.Cities;
using QuateRel.Deposits;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel
{
	/// <summary>
	/// Defines the <see cref="Region" />
	/// </summary>
	public class Region
	{
		/// <summary>
		/// Defines the _biome
		/// </summary>
		private Biome _biome;

		/// <summary>
		/// Defines the _borderSelection
		/// </summary>
		private BorderedVoxelSelection _borderSelection;

		/// <summary>
		/// Defines the _border
		/// </summary>
		private readonly List<Xz> _border = new List<Xz>();

		/// <summary>
		/// Defines the _borderNodes
		/// </summary>
		private readonly List<Xz> _borderNodes = new List<Xz>();

		/// <summary>
		/// Defines the _cities
		/// </summary>
		private readonly List<City> _cities = new List<City>();

		/// <summary>
		/// Defines the _deposits
		/// </summary>
		private readonly List<Deposit> _deposits = new List<Deposit>();

		/// <summary>
		/// Gets the Area
		/// </summary>
		public HashSet<Xz> Area { get; private set; } = new HashSet<Xz>();

		/// <summary>
		/// Gets or sets the Subregions
		/// </summary>
		public List<Xz> Subregions { get; private set; } = new List<Xz>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Region"/> class.
		/// </summary>
		/// <param name="id">The id<see cref="int"/></param>
		/// <param name="minIndex">The minIndex<see cref="Xz"/></param>
		/// <param name="maxIndex">The maxIndex<see cref="Xz"/></param>
		/// <param name="center">The center<see cref="Xz"/></param>
		/// <param name="tier">The tier<see cref="int"/></param>
		/// <param name="subregionSize">The subregionSize<see cref="int"/></param>
		public Region(int id, Xz minIndex, Xz maxIndex, Xz center, int tier, int subregionSize)
		{
			Id = id;
			MinIndex = minIndex;
			MaxIndex = maxIndex;
			Center = center;
			Tier = tier;
			GenerateSubregions(subregionSize);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Region"/> class.
		/// </summary>
		/// <param name="reader">The reader<see cref="StateBinaryReader"/></param>
		public Region(StateBinaryReader reader)
		{
			Read(reader);
		}

		/// <summary>
		/// Gets the Biome
		/// </summary>
		public Biome Biome => _biome ?? (_biome = Manager<WorldManager>.Current.GetBiome(Center));

		/// <summary>
		/// Gets the Center
		/// </summary>
		public Xz Center { get; private set; }

		/// <summary>
		/// Gets the Cities
		/// </summary>
		public ImmutableList<City> Cities => _cities.ToImmutableList();

		/// <summary>
		/// Gets the ColliderPath
		/// </summary>
		public Vector2[] ColliderPath { get; private set; }

		/// <summary>
		/// Gets the Deposits
		/// </summary>
		public ImmutableList<Deposit> Deposits => _deposits.ToImmutableList();

		/// <summary>
		/// Gets the Id
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets the MaxIndex
		/// </summary>
		public Xz MaxIndex { get; private set; }

		/// <summary>
		/// Gets the MinIndex
		/// </summary>
		public Xz MinIndex { get; private set; }

		/// <summary>
		/// Gets or sets the Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets the Price
		/// </summary>
		public double Price => LazyManager<InflationManager>.Current.InflateExpenses(Helper.LevelToValue((Area?.Count ?? 0) * 16, 1.55f, Tier));

		/// <summary>
		/// Gets the State
		/// </summary>
		public RegionState State { get; private set; }

		/// <summary>
		/// Gets the Tier
		/// </summary>
		public int Tier { get; private set; }

		/// <summary>
		/// The GetDistance
		/// </summary>
		/// <param name="regionIndex">The regionIndex<see cref="Xz"/></param>
		/// <returns>The <see cref="int"/></returns>
		public int GetDistance(Xz regionIndex)
		{
			int xDistance = GetDistance(MinIndex.X, MaxIndex.X, regionIndex.X), zDistance = GetDistance(MinIndex.Z, MaxIndex.Z, regionIndex.Z);
			// This is a Chebyshev distance to the index rectangle, and it is 0 inside it.
			return Mathf.Max(xDistance, zDistance);
		}

		/// <summary>
		/// The InvalidateBorderOpacity
		/// </summary>
		public void InvalidateBorderOpacity()
		{
			if (_borderSelection is null)
				return;
			Color borderColor;
			float opacity;
			// The selected region is drawn brighter, at 0.7 opacity against 0.25 for the others.
			if (Manager<RegionManager>.Current.SelectedRegion == this)
			{
				borderColor = GameColors.LockedRegionCanUnlockBorderColor;
				opacity = 0.7f;
			}
			else
			{
				borderColor = GameColors.LockedRegionBorderColor;
				opacity = 0.25f;
			}
			// This is a frame-rate independent ease toward the target: each frame it covers 10
			// times the unscaled delta of the remaining gap. It ignores pause and time scale.
			_borderSelection.ColorOverride = Color.Lerp(_borderSelection.ColorOverride.Value, borderColor, 1f * (10f * Time.unscaledDeltaTime));
			_borderSelection.Opacity = Mathf.Lerp(_borderSelection.Opacity, opacity, 1f * (10f * Time.unscaledDeltaTime));
		}

		/// <summary>
		/// The InvalidateBorderVisibility
		/// </summary>
		public void InvalidateBorderVisibility()
		{
			if (_borderSelection is null)
				return;
			_borderSelection.Enabled = Manager<RegionManager>.Current.BordersVisible;
		}

		/// <summary>
		/// The OnDrawGizmos
		/// </summary>
		public void OnDrawGizmos()
		{
		}

		/// <summary>
		/// The RegisterDeposit
		/// </summary>
		/// <param name="deposit">The deposit<see cref="Deposit"/></param>
		public void RegisterDeposit(Deposit deposit)
		{
			_deposits.Add(deposit);
		}

		/// <summary>
		/// The SetState
		/// </summary>
		/// <param name="state">The state<see cref="RegionState"/></param>
		public void SetState(RegionState state)
		{
			// State only ever moves forward. Setting an equal or earlier state does nothing, so
			// spawning after leaving Locked runs at most once per region.
			if (State >= state)
				return;
			var oldState = State;
			State = state;
			// The region reacts first (border, spawning), so deposits and cities created by
			// spawning are then notified too.
			OnStateChanged(oldState, State);
			foreach (var deposit in _deposits)
				deposit.OnRegionStateChanged();
			foreach (var city in _cities)
				city.OnRegionStateChanged();
		}

		/// <summary>
		/// The UnregisterDeposit
		/// </summary>
		/// <param name="deposit">The deposit<see cref="Deposit"/></param>
		public void UnregisterDeposit(Deposit deposit)
		{
			_deposits.Remove(deposit);
		}

		/// <summary>
		/// The Write
		/// </summary>
		/// <param name="writer">The writer<see cref="StateBinaryWriter"/></param>
		public void Write(StateBinaryWriter writer)
		{
			writer.WriteInt(Id);
			writer.WriteXz(MinIndex);
			writer.WriteXz(MaxIndex);
			writer.WriteXz(Center);
			writer.WriteInt(Tier);
			writer.WriteNullableString(Name);
			writer.WriteXzArray(Subregions.ToArray());
			writer.WriteIntArray(_deposits.Select(x => x.Id).ToArray());
			writer.WriteIntArray(_cities.Select(x => x.Id).ToArray());
			writer.WriteByte((byte)State);
			// Area is written last. Read rebuilds the border from it only after all fields are
			// known.
			writer.WriteXzArray(Area.ToArray());
		}

		/// <summary>
		/// The GenerateBorder
		/// </summary>
		private void GenerateBorder()
		{
			_border.Clear();
			foreach (var xz in Area)
			{
				bool l = Area.Contains(new Xz(xz.X - 1, xz.Z));
				bool r = Area.Contains(new Xz(xz.X + 1, xz.Z));
				bool t = Area.Contains(new Xz(xz.X, xz.Z + 1));
				bool b = Area.Contains(new Xz(xz.X, xz.Z - 1));
				// A cell is on the border unless it has exactly one neighbour in the area or is
				// fully surrounded on all eight sides. A cell with four side neighbours but a
				// missing diagonal still counts, so inner corners are kept.
				if (l.ToInt() + r.ToInt() + t.ToInt() + b.ToInt() != 1 && (!(l && r && t && b) || !Area.Contains(new Xz(xz.X - 1, xz.Z - 1)) || !Area.Contains(new Xz(xz.X + 1, xz.Z + 1)) || !Area.Contains(new Xz(xz.X - 1, xz.Z + 1)) || !Area.Contains(new Xz(xz.X + 1, xz.Z - 1))))
					_border.Add(xz);
			}
		}

		/// <summary>
		/// The GenerateBorderNodes
		/// </summary>
		/// <param name="step">The step<see cref="int"/></param>
		/// <param name="result">The result<see cref="List{Xz}"/></param>
		private void GenerateBorderNodes(int step, List<Xz> result)
		{
			int iterations = 0;
			var unvisited = new HashSet<Xz>(_border);
			var directions = new Xz[] { new Xz(-1, 0), new Xz(1, 0), new Xz(0, 1), new Xz(0, -1) };
			// This throws if the border is empty, so the area must hold at least one cell that
			// passes the border test.
			var current = _border[0];
			while (unvisited.Count > 0)
			{
				unvisited.Remove(current);
				bool isNeighborFound = false;
				for (int i = 0; i < directions.Length; i++)
				{
					var candidate = current + directions[i];
					if (unvisited.Contains(candidate))
					{
						// Only every step-th cell of the walk becomes a node. With step 10, the
						// walk's cells 0, 10, 20 and so on are kept.
						if (iterations % step == 0)
							result.Add(current);
						current = candidate;
						iterations++;
						isNeighborFound = true;
						break;
					}
				}
				// At a dead end the walk jumps to an arbitrary unvisited cell, so separate border
				// loops are all covered, but the node order can break between them.
				if (!isNeighborFound && unvisited.Count > 0)
					current = unvisited.First();
			}
		}

		/// <summary>
		/// The GenerateSubregions
		/// </summary>
		/// <param name="subregionSize">The subregionSize<see cref="int"/></param>
		private void GenerateSubregions(int subregionSize)
		{
			var random = new QuickRandom(WorldSettings.Current.Seed, 20);
			// Seeding from the center makes the layout repeat for the same world seed.
			random.SetSeed(Center);
			int resolution = WorldSettings.Current.RegionResolution;
			float padding = WorldSettings.Current.SubregionPadding;
			var subregionIndices = new List<Xz>();
			for (int x = MinIndex.X; x <= MaxIndex.X; x++)
				for (int z = MinIndex.Z; z <= MaxIndex.Z; z++)
					GenerateSubregions(random, new Xz(x, z), resolution, subregionIndices);
			for (int i = 0; i < subregionIndices.Count; i++)
				Subregions.Add(GetSubregionPosition(random, subregionIndices[i], subregionSize, padding));
		}

		/// <summary>
		/// The GenerateSubregions
		/// </summary>
		/// <param name="random">The random<see cref="QuickRandom"/></param>
		/// <param name="regionIndex">The regionIndex<see cref="Xz"/></param>
		/// <param name="resolution">The resolution<see cref="int"/></param>
		/// <param name="results">The results<see cref="List{Xz}"/></param>
		private void GenerateSubregions(QuickRandom random, Xz regionIndex, int resolution, List<Xz> results)
		{
			var indices = new UniqueList<Xz>();
			for (int x = 0; x < resolution; x++)
				for (int z = 0; z < resolution; z++)
					indices.Add(regionIndex * resolution + new Xz(x, z));
			// A quarter of each region cell's subcells is dropped at random. With resolution 4, 16
			// subcells become 12.
			int removeCount = indices.Count / 4;
			for (int i = 0; i < removeCount; i++)
				indices.PopRandom(random);
			for (int i = 0; i < indices.Count; i++)
				results.Add(indices[i]);
		}

		/// <summary>
		/// The GetDepositCount
		/// </summary>
		/// <param name="item">The item<see cref="Item"/></param>
		/// <returns>The <see cref="int"/></returns>
		private int GetDepositCount(Item item)
		{
			var result = 0;
			var deposits = Manager<DepositManager>.Current.GetAll();
			for (var i = 0; i < deposits.Count; i++)
			{
				if (deposits[i].Item == item)
					result++;
			}
			return result;
		}

		/// <summary>
		/// The GetDepositRecipe
		/// </summary>
		/// <param name="random">The random<see cref="QuickRandom"/></param>
		/// <param name="depositRecipes">The depositRecipes<see cref="List{DepositRecipe}"/></param>
		/// <returns>The <see cref="DepositRecipe"/></returns>
		private DepositRecipe GetDepositRecipe(QuickRandom random, List<DepositRecipe> depositRecipes)
		{
			// This draw is discarded, but it still advances the shared generator, so later spawn
			// choices depend on it.
			random.UnitFloat();
			return GetDepositRecipeInternal(depositRecipes);
		}

		/// <summary>
		/// The GetDepositRecipeInternal
		/// </summary>
		/// <param name="depositRecipes">The depositRecipes<see cref="List{DepositRecipe}"/></param>
		/// <returns>The <see cref="DepositRecipe"/></returns>
		private DepositRecipe GetDepositRecipeInternal(List<DepositRecipe> depositRecipes)
		{
			var random = new QuickRandom(WorldSettings.Current.Seed, 23);
			random.SetSeed(RegionHelper.GetTier(MinIndex));
			var recipes = new DepositRecipe[RegionHelper.GetRingLength(MinIndex)];
			for (var i = 0; i < recipes.Length; i++)
				recipes[i] = depositRecipes[i % depositRecipes.Count];
			// This shuffle uses its own seed from the tier, so every region in the same ring sees
			// the same order. Each then picks its own slot by ring index, which spreads the
			// recipes around the ring.
			recipes = recipes.OrderBy(_ => random.UnitFloat()).ToArray();
			return recipes[RegionHelper.GetRingIndex(MinIndex)];
		}

		/// <summary>
		/// The GetDepositRecipes
		/// </summary>
		/// <returns>The <see cref="List{DepositRecipe}"/></returns>
		private List<DepositRecipe> GetDepositRecipes()
		{
			var result = new List<DepositRecipe>();
			var recipes = Manager<DepositManager>.Current.GetAllRecipes();
			for (var i = 0; i < recipes.Count; i++)
			{
				var recipe = recipes[i];
				if (recipe.Tier <= Tier)
					result.Add(recipe);
			}
			return result;
		}

		/// <summary>
		/// The GetDistance
		/// </summary>
		/// <param name="min">The min<see cref="int"/></param>
		/// <param name="max">The max<see cref="int"/></param>
		/// <param name="value">The value<see cref="int"/></param>
		/// <returns>The <see cref="int"/></returns>
		private int GetDistance(int min, int max, int value)
		{
			if (value < min)
				return min - value;
			if (value > max)
				return value - max;
			return 0;
		}

		/// <summary>
		/// The GetSpawnPoints
		/// </summary>
		/// <param name="count">The count<see cref="int"/></param>
		/// <returns>The <see cref="UniqueList{Xz}"/></returns>
		private UniqueList<Xz> GetSpawnPoints(int count)
		{
			int SpawnGridSize = 10;
			int relaxIterationCount = 1000;
			var result = new UniqueList<Xz>();
			var random = new QuickRandom(WorldSettings.Current.Seed, 22);
			random.SetSeed(Center);
			var obstacles = new List<Vector3>();
			var points = new List<Vector3>();
			foreach (var xz in _borderNodes)
				obstacles.Add((Xyz)xz);
			foreach (var xz in Area)
				if (xz.X == Mathf.FloorToInt(xz.X / (float)SpawnGridSize) * SpawnGridSize && xz.Z == Mathf.FloorToInt(xz.Z / (float)SpawnGridSize) * SpawnGridSize && !IsValid(xz))
					obstacles.Add((Xyz)xz);
			for (int i = 0; i < count; i++)
				points.Add((Xyz)Area.Random(random));
			for (int i = 0; i < relaxIterationCount; i++)
			{
				for (int j = 0; j < points.Count; j++)
				{
					var current = points[j];
					var target = default(Vector3);
					var minDistance = float.MaxValue;
					foreach (var neighbor in new List<Vector3>[] { obstacles, points })
					{
						for (int k = 0; k < neighbor.Count; k++)
						{
							if (neighbor == points && j == k)
								continue;
							var p = neighbor[k];
							var d = Vector3.Distance(current, p);
							// Obstacle distances are doubled, so a point is pushed by an obstacle
							// only when the obstacle is less than half as far away as the nearest
							// other point.
							if (neighbor == obstacles)
								d *= 2f;
							if (d < minDistance)
							{
								target = p;
								minDistance = d;
							}
						}
					}
					// Pushing away from a point at the same spot would normalize a zero vector, so
					// the target is first jittered.
					if (target == current)
						target += new Vector3(random.RangeFloat(-1f, 1f), 0f, random.RangeFloat(-1f, 1f));
					// Each pass moves the point one unit away from its nearest neighbour, plus a
					// 0.1 unit random nudge.
					current = current + (current - target).normalized * 1f + new Vector3(random.RangeFloat(-1f, 1f), 0f, random.RangeFloat(-1f, 1f)).normalized * 0.1f;
					var resultIndex = (Xz)Xyz.Round(current);
					// A point that leaves the area, lands on invalid ground, or sits closer than
					// one grid step to its nearest neighbour is retried at up to 10 random area
					// cells. If all 10 fail, it keeps its moved position.
					if (!Area.Contains(resultIndex) || !IsValid(resultIndex) || minDistance < SpawnGridSize)
						for (int k = 0; k < 10; k++)
						{
							resultIndex = Area.Random(random);
							if (IsValid(resultIndex))
							{
								current = (Xyz)resultIndex;
								break;
							}
						}
					points[j] = current;
				}
			}
			// Points are checked once more, and points that round to the same cell collapse in the
			// unique list, so fewer than count points may come back.
			for (int i = 0; i < points.Count; i++)
			{
				var xz = (Xz)Xyz.Round(points[i]);
				if (IsValid(xz))
					result.Add(xz);
			}
			obstacles.Clear();
			points.Clear();
			return result;
		}

		/// <summary>
		/// The GetSubregionPosition
		/// </summary>
		/// <param name="random">The random<see cref="QuickRandom"/></param>
		/// <param name="subregionIndex">The subregionIndex<see cref="Xz"/></param>
		/// <param name="subregionSize">The subregionSize<see cref="int"/></param>
		/// <param name="subregionPadding">The subregionPadding<see cref="float"/></param>
		/// <returns>The <see cref="Xz"/></returns>
		private Xz GetSubregionPosition(QuickRandom random, Xz subregionIndex, int subregionSize, float subregionPadding)
		{
			// Padding keeps each subregion point away from its cell edges. With padding 0.2 and
			// size 10, cell 3 yields x in 32 to 38.
			int x = Mathf.RoundToInt(((float)subregionIndex.X + random.RangeFloat(subregionPadding, 1 - subregionPadding)) * subregionSize);
			int z = Mathf.RoundToInt(((float)subregionIndex.Z + random.RangeFloat(subregionPadding, 1 - subregionPadding)) * subregionSize);
			return new Xz(x, z);
		}

		/// <summary>
		/// The InitializeBorder
		/// </summary>
		private void InitializeBorder()
		{
			// Locked regions keep no border or collider path, so ColliderPath stays null until the
			// state advances.
			if (State == RegionState.Locked)
				return;
			GenerateBorder();
			GenerateBorderNodes(10, _borderNodes);
			ColliderPath = _borderNodes.Select(x => new Vector2(x.X + 0.5f, x.Z + 0.5f)).ToArray();
		}

		/// <summary>
		/// The InvalidateBorderSelection
		/// </summary>
		private void InvalidateBorderSelection()
		{
			if (State == RegionState.Visible)
			{
				int maxDistance = 30;
				var areaArray = Area.ToArray();
				var borderArray = new List<Xz>();
				GenerateBorderNodes(maxDistance, borderArray);
				var job = new CalculateDistancesToBorderJob
				{
					SquaredRange = maxDistance * maxDistance,
					Area = new NativeArray<Xz>(areaArray, Allocator.TempJob),
					Border = new NativeArray<Xz>(borderArray.ToArray(), Allocator.TempJob),
					Alphas = new NativeArray<float>(areaArray.Length, Allocator.TempJob, NativeArrayOptions.UninitializedMemory)
				};
				var jobHandle = job.Schedule(areaArray.Length, 256);
				// The job is completed at once, so the native arrays can be read and disposed
				// below on the same frame.
				jobHandle.Complete();
				var area = new List<Xz>();
				var alphas = new List<Color>();
				for (int i = 0; i < job.Alphas.Length; i++)
				{
					var alpha = job.Alphas[i];
					if (alpha > 0)
					{
						area.Add(areaArray[i]);
						alphas.Add(new Color(0, 0, 0, alpha));
					}
				}
				job.Area.Dispose();
				job.Border.Dispose();
				job.Alphas.Dispose();
				_borderSelection = new BorderedVoxelSelection(new Material(R.Materials.RegionSelection))
				{
					ColorOverride = Color.black
				};
				_borderSelection.SelectAreaSurface(area, new HashSet<Xz>(area), alphas);
				InvalidateBorderVisibility();
			}
			else if (State == RegionState.Unlocked && _borderSelection is not null)
			{
				_borderSelection.Destroy();
				_borderSelection = null;
			}
		}

		/// <summary>
		/// The IsValid
		/// </summary>
		/// <param name="xz">The xz<see cref="Xz"/></param>
		/// <returns>The <see cref="bool"/></returns>
		private bool IsValid(Xz xz)
		{
			return Manager<WorldManager>.Current.IsPlain(xz) && !Manager<WorldManager>.Current.GetVoxel(Manager<WorldManager>.Current.GetSurface(xz)).IsLiquid;
		}

		/// <summary>
		/// The OnStateChanged
		/// </summary>
		/// <param name="oldState">The oldState<see cref="RegionState"/></param>
		/// <param name="newState">The newState<see cref="RegionState"/></param>
		private void OnStateChanged(RegionState oldState, RegionState newState)
		{
			// Leaving Locked generates the border and spawns content. This relies on Area being
			// filled by then, because spawning samples from it.
			if (oldState == RegionState.Locked)
			{
				InitializeBorder();
				SpawnObjects();
			}
			InvalidateBorderSelection();
		}

		private struct CalculateDistancesToBorderJob : IJobParallelFor
		{
			[WriteOnly]
			public NativeArray<float> Alphas;

			[ReadOnly]
			public NativeArray<Xz> Area;

			[ReadOnly]
			public NativeArray<Xz> Border;

			[ReadOnly]
			public float SquaredRange;

			public void Execute(int i)
			{
				var xz = Area[i];
				var minDistance = int.MaxValue;
				for (int k = 0; k < Border.Length; k++)
					minDistance = Math.Min(minDistance, Xz.SquaredDistance(xz, Border[k]));
				// Alpha falls off linearly with squared distance. A cell 15 from the nearest node
				// gets 1 - 225/900 = 0.75, and cells 30 or farther away get 0.
				Alphas[i] = Mathf.Clamp01(1 - minDistance / SquaredRange);
			}
		}

		/// <summary>
		/// The Read
		/// </summary>
		/// <param name="reader">The reader<see cref="StateBinaryReader"/></param>
		private void Read(StateBinaryReader reader)
		{
			Id = reader.ReadInt();
			MinIndex = reader.ReadXz();
			MaxIndex = reader.ReadXz();
			Center = reader.ReadXz();
			Tier = reader.ReadInt();
			Name = reader.ReadNullableString();
			Subregions = reader.ReadXzArray().ToList();
			// Deposits are not added to the list here. They are expected to register themselves
			// through their Region setter.
			var deposits = reader.ReadIntArray().Select(x => Manager<DepositManager>.Current.FindById(x)).ToList();
			_cities.AddRange(reader.ReadIntArray().Select(x => Manager<CityManager>.Current.FindById(x)).ToList());
			// The read order must match Write field for field.
			State = (RegionState)reader.ReadByte();
			Area = new HashSet<Xz>(reader.ReadXzArray());
			foreach (var deposit in deposits)
				deposit.Region = this;
			foreach (var city in _cities)
				city.Region = this;
			// After loading, the border is rebuilt from the saved area, but no objects are
			// spawned. Deposits and cities come from their saved ids instead.
			InitializeBorder();
			InvalidateBorderSelection();
		}

		/// <summary>
		/// The SpawnObjects
		/// </summary>
		private void SpawnObjects()
		{
			var random = new QuickRandom(WorldSettings.Current.Seed, 21);
			random.SetSeed(Center);
			bool homeRegion = Manager<RegionManager>.Current.HomeRegion == this;
			var recipes = GetDepositRecipes();
			// The home region gets 3 or more cities and one deposit per allowed recipe. Other
			// regions get one of each.
			int cityCount = homeRegion ? random.RangeInt(3, 5) : 1;
			int depositCount = homeRegion ? recipes.Count : 1;
			var points = GetSpawnPoints(cityCount + depositCount);
			var recipeIndex = random.RangeInt(0, recipes.Count);
			// Deposits are placed before cities, so when spawn points run short, cities lose out
			// first.
			for (int i = 0; i < depositCount && points.Count > 0; i++)
				new Deposit(homeRegion ? recipes[recipeIndex++ % recipes.Count] : GetDepositRecipe(random, recipes), this, Manager<WorldManager>.Current.GetSurface(points.PopRandom(random)), random.RangeFloat(0.9f, 1.1f));
			var cityTypeIndex = random.RangeInt(0, 3);
			for (int i = 0; i < cityCount && points.Count > 0; i++)
			{
				var city = new City(this, points.PopRandom(random), (CityType)(cityTypeIndex++ % 3), 1);
				if (homeRegion && _cities.Count == 0 && WorldSettings.Current.SeedString.StartsWith("PIXELFAN"))
				{
					city.Name = "Hill Valley";
					city.Mayor = new Person
					{
						Name = "PIXELFAN", Type = PersonType.Tier6Supporter
					};
				}
				_cities.Add(city);
			}
			// Cities are ordered by falling population, so the region takes the name of its
			// largest city.
			_cities.Sort((x, y) => Comparer<int>.Default.Compare(x.Population, y.Population) * -1);
			// With no city spawned, a generated city name is used.
			Name = _cities.Count > 0 ? _cities[0].Name : LazyManager<NamesProvider>.Current.GetCityName();
		}
	}
}
