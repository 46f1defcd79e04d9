/*
 * Tracks world regions on a grid of region indices and maps each claimed world cell to the region
 * that owns it. Regions come from CreateRegionByIndex or Read. UnlockRegion creates single-cell
 * neighbours and hands out the surrounding world through FillArea's noise-distorted
 * nearest-subregion test. It then promotes region states and rebuilds the 2D collider of unlocked
 * areas that ClampPosition uses. OnWorldSettingsInitialized must run before any sizes are used.
 * Each loaded frame refreshes border opacity and the region under the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel
{
	public class RegionManager : Manager<RegionManager>, IStateSerializable
	{
		private bool _bordersVisibility;

		/// <summary>
		/// Maps a world cell to its region and is filled only by FillArea and Read, so GetRegion
		/// returns null for cells never filled.
		/// </summary>
		private readonly Dictionary<Xz, Region> _area = new Dictionary<Xz, Region>();

		private CircleCollider2D _circleCollider;

		/// <summary>
		/// The indexer in FindById throws KeyNotFoundException for an id that was never registered.
		/// </summary>
		private readonly Dictionary<int, Region> _idToRegion = new Dictionary<int, Region>();

		/// <summary>
		/// Maps a region-grid index to its region; Register adds every index in the region's
		/// MinIndex..MaxIndex rectangle.
		/// </summary>
		private readonly Dictionary<Xz, Region> _indexToRegion = new Dictionary<Xz, Region>();

		/// <summary>
		/// Holds the highest id handed out; ids start at 1 because it is pre-incremented, and it is
		/// saved so that loaded games keep their numbering.
		/// </summary>
		private int _lastId;

		/// <summary>
		/// These noise fields displace FillArea's sample points before the nearest-region test, so
		/// borders between regions are irregular rather than straight.
		/// </summary>
		private PerlinNoise _regionDistortionX;

		private PerlinNoise _regionDistortionZ;

		/// <summary>
		/// The region side length in world cells, equal to the subregion size times
		/// RegionResolution.
		/// </summary>
		private int _regionSize;

		private readonly List<Region> _regions = new List<Region>();

		private int _subregionSize;

		/// <summary>
		/// The union of each unlocked region's ColliderPath, in 2D with world X,Z used as x,y.
		/// </summary>
		private PolygonCollider2D _unlockedAreaCollider;

		public event Action<Region> RegionStateChanged;

		public bool BordersVisible
		{
			get => _bordersVisibility;
			set
			{
				if (_bordersVisibility != value)
				{
					_bordersVisibility = value;
					foreach (var region in _regions)
						region.InvalidateBorderVisibility();
				}
			}
		}

		public bool HighlightAllRegions { get; set; }

		/// <summary>
		/// The first registered region, which is the first one created or read.
		/// </summary>
		public Region HomeRegion => _regions.Count > 0 ? _regions[0] : null;

		public ImmutableList<Region> Regions => new ImmutableList<Region>(_regions);

		public Region SelectedRegion { get; private set; }

		/// <summary>
		/// Returns the position unchanged when its rounded cell lies in an unlocked region.
		/// Otherwise it moves the position to the nearest point of the unlocked-area collider and
		/// keeps the original height.
		/// </summary>
		public Vector3 ClampPosition(Vector3 position)
		{
			var region = GetRegion((Xz)Xyz.Round(position));
			if ((region != null) && (region.State == RegionState.Unlocked))
				return position;

			// The 2D colliders live in the XZ plane mapped to x,y, so world z goes into the y
			// component.
			_circleCollider.transform.position = new Vector3(position.x, position.z);
			var distance = _circleCollider.Distance(_unlockedAreaCollider);
			var closest = new Vector3(distance.pointB.x, position.y, distance.pointB.y);
			// If the probe circle still overlaps the unlocked area, the position is kept as it is.
			if (!distance.isOverlapped)
				return closest;

			return position;
		}

		/// <summary>
		/// Returns the region already registered at minIndex; maxIndex is used only when a new
		/// region is made. Example centre: min and max (2,3) with region size 100 gives (5,7)*100/2
		/// = (250,350), the middle of that cell. Tier is the home region's distance to minIndex, or
		/// 0 before any region exists.
		/// </summary>
		public Region CreateRegionByIndex(Xz minIndex, Xz maxIndex)
		{
			if (!_indexToRegion.TryGetValue(minIndex, out var result))
			{
				var id = ++_lastId;
				var center = (minIndex + maxIndex + new Xz(1, 1)) * _regionSize / 2;
				var tier = HomeRegion?.GetDistance(minIndex) ?? 0;
				result = new Region(id, minIndex, maxIndex, center, tier, _subregionSize);
				Register(result);
			}

			return result;
		}

		public Region FindById(int id)
		{
			return _idToRegion[id];
		}

		public void GenerateChunks()
		{
			foreach (var region in _regions)
				if (region.State != RegionState.Locked)
					foreach (var xz in region.Area)
						WorldManager.Current.MarkVoxelDirty(xz);
		}

		/// <summary>
		/// Finds the nearest city by squared distance among the cities of the region that holds xz,
		/// and returns null if that region has none. xz must lie in a filled cell.
		/// </summary>
		public City GetClosestCity(Xz xz)
		{
			City result = null;
			var closestSquaredDistance = float.MaxValue;
			var cities = GetRegion(xz).Cities;
			for (var i = 0; i < cities.Count; i++)
			{
				var city = cities[i];
				var squaredDistance = Xz.SquaredDistance(xz, city.Position);
				if (squaredDistance < closestSquaredDistance)
				{
					closestSquaredDistance = squaredDistance;
					result = city;
				}
			}

			return result;
		}

		public Region GetRegion(Xz xz)
		{
			_area.TryGetValue(xz, out var result);
			return result;
		}

		/// <summary>
		/// Example: region size 100 and xz (-30,150) give index (-1,1). With no region there, the
		/// fallback centre is (-100+50, 100+50) = (-50,150).
		/// </summary>
		public Xz GetRegionCenter(Xz xz)
		{
			var index = GetRegionIndex(xz);
			if (_indexToRegion.TryGetValue(index, out var region))
				return region.Center;

			return GetRegionIndex(xz) * _regionSize + new Xz(_regionSize / 2);
		}

		public bool IsUnlocked(Xz xz)
		{
			if (DebugSettings.IgnoreRegions)
				return true;

			var region = GetRegion(xz);
			return (region != null) && (region.State == RegionState.Unlocked);
		}

		/// <summary>
		/// Sets every size and noise field used by the index and fill maths. Example: subregion
		/// size 16 with multiplier 1.5 rounds to 24, and resolution 4 then gives a region size of
		/// 96.
		/// </summary>
		public void OnWorldSettingsInitialized()
		{
			_regionDistortionX = WorldSettings.Current.RegionDistortionX;
			_regionDistortionZ = WorldSettings.Current.RegionDistortionZ;
			_subregionSize = Mathf.RoundToInt(WorldSettings.Current.SubregionSize * WorldSettings.Current.RegionSizeMultiplier);
			_regionSize = _subregionSize * WorldSettings.Current.RegionResolution;
		}

		/// <summary>
		/// Must mirror Write's order. Each region is re-registered and its saved Area refills the
		/// cell map before the collider is rebuilt.
		/// </summary>
		public void Read(StateBinaryReader reader)
		{
			_lastId = reader.ReadInt();
			var count = reader.ReadInt();
			for (var i = 0; i < count; i++)
			{
				var region = new Region(reader);
				Register(region);
				foreach (var minIndex in region.Area)
					_area.Add(minIndex, region);
			}

			InvalidateUnlockedAreaCollider();
		}

		/// <summary>
		/// Scans a 3-index margin around the region and creates missing single-cell regions. Locked
		/// regions closer than 3 are gathered, the target included, and their area is filled in one
		/// pass.
		/// </summary>
		public void UnlockRegion(Region region)
		{
			if (region.State == RegionState.Unlocked)
				throw new InvalidOperationException();

			var unlockedRegions = new UniqueList<Region>();
			var visibleRegions = new List<Region>();
			for (var x = region.MinIndex.X - 3; x <= region.MaxIndex.X + 3; x++)
			for (var z = region.MinIndex.Z - 3; z <= region.MaxIndex.Z + 3; z++)
			{
				var minIndex = new Xz(x, z);
				var newRegion = CreateRegionByIndex(minIndex, minIndex);
				// The order of the && terms matters: Add runs only for near, locked regions and
				// rejects duplicates. The target itself is filled but is not made Visible.
				if ((region.GetDistance(minIndex) < 3) && (newRegion.State == RegionState.Locked) && unlockedRegions.Add(newRegion) && (newRegion != region))
					visibleRegions.Add(newRegion);
			}

			FillArea(unlockedRegions);
			SetRegionState(region, RegionState.Unlocked);
			// Seeding by the region centre makes the tie order among equal tiers repeat for the
			// same world seed and region.
			var random = new QuickRandom(WorldSettings.Current.Seed, 9);
			random.SetSeed(region.Center);
			visibleRegions = visibleRegions.OrderBy(x => x.Tier).ThenBy(x => random.UnitFloat()).ToList();
			for (var i = 0; i < visibleRegions.Count; i++)
				SetRegionState(visibleRegions[i], RegionState.Visible);

			InvalidateUnlockedAreaCollider();
			LazyManager<StorageNetworkManager>.Current.MarkDirty();
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteInt(_lastId);
			writer.WriteInt(_regions.Count);
			foreach (var region in _regions)
				region.Write(writer);
		}

		protected override void OnDrawGizmos()
		{
			for (var i = 0; i < _regions.Count; i++)
				_regions[i].OnDrawGizmos();
		}

		/// <summary>
		/// Creates a probe circle of radius 0.5 for ClampPosition and an empty polygon that
		/// InvalidateUnlockedAreaCollider fills.
		/// </summary>
		protected override void OnInitialize()
		{
			_circleCollider = new GameObject("RegionManagerCollider").AddComponent<CircleCollider2D>();
			_circleCollider.radius = 0.5f;
			_unlockedAreaCollider = new GameObject("RegionManagerUnlockedAreaCollider").AddComponent<PolygonCollider2D>();
		}

		protected override void OnUpdate()
		{
			if (!SceneController.Current.Loaded)
				return;

			for (var i = 0; i < _regions.Count; i++)
				_regions[i].InvalidateBorderOpacity();
			UpdateSelectedRegion();
		}

		/// <summary>
		/// Takes the combined index bounds of the regions, widens them by half a region per side,
		/// and samples that area on a 5-cell grid. Each sample that lands nearest to one of these
		/// regions gives it the whole 5x5 block. Example: size 100 with bounds (0,0)-(1,1) spans
		/// (-50,-50) to (250,250).
		/// </summary>
		private void FillArea(UniqueList<Region> regions)
		{
			var regionsMinIndex = default(Xz);
			var regionsMaxIndex = default(Xz);
			for (var i = 0; i < regions.Count; i++)
			{
				var region = regions[i];
				regionsMinIndex = (i > 0) ? Xz.Min(regionsMinIndex, region.MinIndex) : region.MinIndex;
				regionsMaxIndex = (i > 0) ? Xz.Max(regionsMaxIndex, region.MaxIndex) : region.MaxIndex;
			}

			var center = new Xz(_regionSize) / 2;
			var from = regionsMinIndex * _regionSize - center;
			var to = (regionsMaxIndex + new Xz(1, 1)) * _regionSize + center;
			var size = 5;
			for (var x = from.X; x < to.X; x += size)
			for (var z = from.Z; z < to.Z; z += size)
			{
				var worldPosition = new Xz(x, z);
				worldPosition.X += (int)_regionDistortionX.GetFloat(x, z);
				worldPosition.Z += (int)_regionDistortionZ.GetFloat(x, z);
				var region = FindClosestRegion(worldPosition);
				if (regions.Contains(region))
					for (var xi = 0; xi < size; xi++)
						for (var zi = 0; zi < size; zi++)
						{
							var minIndex = new Xz(x + xi, z + zi);
							region.Area.Add(minIndex);
							_area.Add(minIndex, region);
						}
			}
		}

		/// <summary>
		/// Searches the 3x3 index cells around xz and returns the region owning the closest
		/// subregion point, or null when none of those cells is registered.
		/// </summary>
		private Region FindClosestRegion(Xz xz)
		{
			var index = GetRegionIndex(xz);
			Region result = null;
			var closestDistance = int.MaxValue;
			for (var dx = -1; dx <= 1; dx++)
			for (var dz = -1; dz <= 1; dz++)
				if (_indexToRegion.TryGetValue(index + new Xz(dx, dz), out var region))
					foreach (var subregion in region.Subregions)
					{
						var distance = Xz.SquaredDistance(xz, subregion);
						if (distance < closestDistance)
						{
							closestDistance = distance;
							result = region;
						}
					}

			return result;
		}

		private Xz GetRegionIndex(Xz worldPosition)
		{
			// Floor rather than truncation sends negative coordinates to the lower cell, so X=-1
			// with size 100 gives -1, not 0.
			return new Xz(Mathf.FloorToInt((float)worldPosition.X / _regionSize), Mathf.FloorToInt((float)worldPosition.Z / _regionSize));
		}

		private void InvalidateUnlockedAreaCollider()
		{
			using (var pooled = PooledList<Vector2[]>.Take())
			{
				foreach (var region in _regions)
					if (region.State == RegionState.Unlocked)
						pooled.Add(region.ColliderPath);

				_unlockedAreaCollider.pathCount = pooled.Count;
				for (var i = 0; i < pooled.Count; i++)
					_unlockedAreaCollider.SetPath(i, pooled[i]);
			}
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate id or grid index.
		/// </summary>
		private void Register(Region region)
		{
			_regions.Add(region);
			_idToRegion.Add(region.Id, region);
			for (var x = region.MinIndex.X; x <= region.MaxIndex.X; x++)
			for (var z = region.MinIndex.Z; z <= region.MaxIndex.Z; z++)
				_indexToRegion.Add(new Xz(x, z), region);
		}

		/// <summary>
		/// Routing every state change through here makes each one raise RegionStateChanged.
		/// </summary>
		private void SetRegionState(Region region, RegionState state)
		{
			region.SetState(state);
			RegionStateChanged?.Invoke(region);
		}

		/// <summary>
		/// Selects a Visible region under the camera's voxel position. The selection is cleared
		/// outside the game camera view, over UI, or while a vehicle or building is under the
		/// cursor.
		/// </summary>
		private void UpdateSelectedRegion()
		{
			if (!(CameraController.Current.View is GameCameraView cameraView))
			{
				SelectedRegion = null;
				return;
			}

			if (InputHelper.OverUI)
			{
				SelectedRegion = null;
				return;
			}

			if (GameUI.Current != null)
			{
				var gameUi = GameUI.Current;
				if ((gameUi.VehicleUnderCursor != null) || (gameUi.BuildingUnderCursor != null))
				{
					SelectedRegion = null;
					return;
				}
			}

			var region = GetRegion((Xz)cameraView.GetVoxelPosition());
			if ((region != null) && (region.State == RegionState.Visible))
			{
				SelectedRegion = region;
				if (!InputHelper.OverUI && (region.State == RegionState.Visible))
					Manager<CursorManager>.Current.SetCursor(Cursors.RegionLocked);
			}
			else
			{
				SelectedRegion = null;
			}
		}
	}
}
