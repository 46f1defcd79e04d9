/*
 * Keeps a preview building, the ghost, under the cursor every frame, decides whether it can be
 * built and builds it on a world mouse click. Activate sets up the rotation, the selection, white
 * mode and the world grid when required, and the hotkey panel. Deactivate tears these down.
 * OnUpdate runs a fixed pipeline: place the ghost, gather footprint positions, find removable
 * obstacles and terrain to flatten, price and validate, then tint and select. On a click it
 * removes the obstacles, flattens the terrain and builds. The road, rail, conveyor and pipe
 * handlers are called at each stage through Handlers, so they can add positions, whitelist
 * entries, tinted buildings and validation of their own.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel.Tools.Builder
{
	public class BuilderTool : ITool
	{
		/// <summary>
		/// Handlers must be created before Recipe is assigned, because the Recipe setter calls
		/// OnRecipeChanged, which hands recipe parts to the four handler properties and would
		/// otherwise hit null handlers.
		/// </summary>
		public BuilderTool(BuildingRecipe recipe)
		{
			Handlers.Add(RoadHandler = new BuilderToolRoadHandler());
			Handlers.Add(RailHandler = new BuilderToolRailHandler());
			Handlers.Add(ConveyorHandler = new BuilderToolConveyorHandler());
			Handlers.Add(PipeHandler = new BuilderToolPipeHandler());

			Recipe = recipe;
		}

		public virtual bool ShowWorldGrid { get; } = true;

		public int Height
		{
			get => _height;
			set
			{
				// Clamping keeps the offset in -1..1, so extra presses saturate: ++Height at 1
				// stays 1. The caption update needs _heightHotkey, which SetupHotkeyPanel creates.
				_height = Mathf.Clamp(value, -1, 1);
				_heightHotkey.SetCaption(S.TrackBuilderToolCursorHeight.Format(Height));
			}
		}

		public BuildingRecipe Recipe
		{
			get => _recipe;
			protected set
			{
				_recipe = value;
				OnRecipeChanged();
			}
		}

		public BuildingRotation Rotation
		{
			get => _rotation;
			// Setting a rotation discards the current ghost and instantiates a new one in the new
			// orientation.
			set => SetRotation(value);
		}

		public virtual bool WhiteModeRequired { get; }

		protected BuilderToolConveyorHandler ConveyorHandler { get; private set; }

		protected Building Ghost { get; set; }

		protected BuilderToolPipeHandler PipeHandler { get; private set; }

		protected BuilderToolRailHandler RailHandler { get; private set; }

		protected BuilderToolRoadHandler RoadHandler { get; private set; }

		protected List<BuilderToolHandler> Handlers { get; } = new List<BuilderToolHandler>();

		protected OuterAreaSelection Selection { get; private set; }

		public virtual void Activate()
		{
			// The first ghost faces the direction derived from the camera rotation, not the
			// rotation from a previous activation.
			_rotation = ToolHelper.CameraRotationToBuildingRotation();
			Selection = new OuterAreaSelection();
			if (WhiteModeRequired)
			{
				LazyManager<WhiteMode>.Current.Request();
			}

			if (ShowWorldGrid)
			{
				LazyManager<WorldGridManager>.Current.IsActive = true;
			}

			SetupHotkeyPanel();
			// This assignment runs after SetupHotkeyPanel because the Height setter writes the
			// caption of _heightHotkey.
			Height = 0;
		}

		public virtual bool Deactivate(bool soft)
		{
			// Tints are cleared and hidden obstacles made visible again before the ghost is
			// removed, so nothing stays hidden or recoloured after the tool closes.
			ResetTint();
			ResetDefaultTint();
			ResetObstacles();
			RemoveGhost();
			Ghost = null;
			Selection.Destroy();

			if (WhiteModeRequired)
			{
				LazyManager<WhiteMode>.Current.Release();
			}

			if (ShowWorldGrid)
			{
				LazyManager<WorldGridManager>.Current.CursorHeight = null;
				LazyManager<WorldGridManager>.Current.IsActive = false;
			}

			LazyManager<ToolHintManager>.Current.Hide();
			LazyManager<HotkeyPanel>.Current.Clear();
			// This drops any terrain flattening preview left by InvalidateCanFlatten.
			Manager<WorldManager>.Current.ResetPreview();
			return true;
		}

		public bool OnUpdate()
		{
			// While the multiple-mode key is held, a build does not end the tool. Instead
			// _deactivate is set, and once the key is released every later call returns true at
			// this check.
			var isMultipleModeActive = MultipleModeSupported &&
				LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.MultipleModeKey);
			if (_deactivate && !isMultipleModeActive)
			{
				return true;
			}

			// After a build, Ghost is null, so a fresh ghost is created here on the next frame
			// with the current rotation and the default tint is applied again.
			InvalidateGhost();
			if (Ghost == null)
			{
				CreateGhost(_rotation);
				SetDefaultTint();
			}

			ProcessHotkeys();
			// The previous frame's tint is cleared before the ghost moves. SetTint below rebuilds
			// _tintedBuildings from scratch.
			ResetTint();
			PlaceGhost(GetPosition());
			// Positions depend on the ghost's new position, and the remove, flatten and build
			// checks all read _positions, so this call must follow PlaceGhost.
			InvalidatePositions();
			try
			{
				// The handlers' whitelist is gathered first. InvalidateCanRemove then adds each
				// removable obstacle to the same list before InvalidateCanFlatten runs, so
				// flattening ignores buildings about to be removed. The finally block empties the
				// shared list for the next frame.
				GetWhiteList(_tempWhiteList);
				InvalidateCanRemove(_tempWhiteList);
				InvalidateCanFlatten(_tempWhiteList);
			}
			finally
			{
				_tempWhiteList.Clear();
			}

			var canBuild = CanBuild();
			// The total cost covers the building, the obstacle removal and the flattening; for
			// example 100 + 20 + 5 gives 125.
			var price = GetPrice() + _removePrice + _flattenPrice;
			var hintPosition = GetHintPosition();
			var valid = ValidateGhost(canBuild, price, hintPosition);
			OnValidated(valid);
			SetTint(valid);
			Select(valid);
			InvalidateGrid();
			InvalidateCursor(valid);
			// A build happens only on a world mouse down that ToolHelper.Execute accepts, given
			// the validity, the total price, the budget item and the two sounds.
			if (InputHelper.WorldMouseDown &&
				ToolHelper.Execute(valid, price, BudgetItem.Buildings, hintPosition, Ghost.BuildSound,
					R.Audio.BuildBlocked.Value))
			{
				// The order matters: handlers are notified, tints are cleared, hidden obstacles
				// are removed for good, terrain is flattened for real (preview false), and only
				// then is the ghost built. Ghost is then nulled so the built building is no longer
				// treated as the preview.
				OnBuildingGhost();
				ResetTint();
				ResetDefaultTint();
				RemoveObstacles();
				Flatten(false);
				BuildGhost();
				Ghost = null;
				if (isMultipleModeActive)
				{
					_deactivate = true;
				}
				else
				{
					return true;
				}
			}

			return false;
		}

		public void Rotate()
		{
			SetRotation(_rotation.Add(BuildingRotation.Rotate90));
		}

		/// <summary>
		/// The ghost becomes a real building owned by the current company at its placed position,
		/// then each handler builds its attached parts.
		/// </summary>
		protected virtual void BuildGhost()
		{
			Ghost.Company = Company.Current;
			Ghost.Build(Ghost.Position);
			foreach (var handler in Handlers)
			{
				handler.BuildGhost(Ghost);
			}
		}

		protected virtual void CreateGhost(BuildingRotation rotation)
		{
			// Each ghost is a new Unity instance of the recipe's building.
			Ghost = Object.Instantiate(Recipe.Building);
			Ghost.SetRotation(rotation);
		}

		/// <summary>
		/// The base tool gives no buildings a default tint; subclasses fill the list.
		/// </summary>
		protected virtual void GetBuildingsToSetDefaultTint(List<Building> result)
		{
		}

		protected virtual void GetBuildingsToTint(List<Building> buildingsToTint, bool valid)
		{
			buildingsToTint.Add(Ghost);
			foreach (var handler in Handlers)
			{
				handler.GetBuildingsToTint(buildingsToTint);
			}
		}

		/// <summary>
		/// The selection covers the ghost and its direct children only.
		/// </summary>
		protected virtual void GetBuildingToSelect(List<Building> buildingsToSelect, bool valid)
		{
			buildingsToSelect.Add(Ghost);
			for (var i = 0; i < Ghost.ChildrenCount; i++)
			{
				buildingsToSelect.Add(Ghost.GetChild(i));
			}
		}

		protected virtual Color GetDefaultTintColor(Building building)
		{
			return GameColors.WhiteModeSubtleCompanyTintColor;
		}

		protected virtual Vector3 GetHintPosition()
		{
			return Ghost.HintPosition;
		}

		protected virtual double GetPrice()
		{
			return Ghost.Price;
		}

		/// <summary>
		/// A null message makes ShowToolHint show only the price, or hide the hint when the price
		/// is zero.
		/// </summary>
		protected virtual string GetValidGhostToolHintMessage(double price, Vector3 hintPosition)
		{
			return null;
		}

		protected virtual void GetWhiteList(UniqueList<Building> whiteList)
		{
			foreach (var handler in Handlers)
			{
				handler.GetWhiteList(whiteList);
			}
		}

		protected virtual void InvalidateGhost()
		{
		}

		protected virtual void OnBuildingGhost()
		{
			foreach (var handler in Handlers)
			{
				handler.OnBuildingGhost(Ghost);
			}
		}

		protected virtual void OnRecipeChanged()
		{
			// A null recipe gives every handler an empty array rather than null.
			RoadHandler.SetRecipes(Recipe?.Roads ?? System.Array.Empty<BuildingRecipeRoad>());
			RailHandler.SetRecipes(Recipe?.Rails ?? System.Array.Empty<BuildingRecipeRail>());
			ConveyorHandler.SetRecipes(Recipe?.Conveyors ?? System.Array.Empty<BuildingRecipeConveyor>());
			PipeHandler.SetRecipes(Recipe?.Pipes ?? System.Array.Empty<BuildingRecipePipe>());
		}

		protected virtual void OnValidated(bool valid)
		{
			foreach (var handler in Handlers)
			{
				handler.OnValidated(Ghost, valid);
			}
		}

		protected virtual void PlaceGhost(Xyz position)
		{
			Ghost.Place(position);
			foreach (var handler in Handlers)
			{
				handler.PlaceGhost(Ghost);
			}
		}

		/// <summary>
		/// When both height keys are down in one frame, the decrease runs first; at -1 the result
		/// is -1 then 0.
		/// </summary>
		protected virtual void ProcessHotkeys()
		{
			if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.RotateKey))
			{
				Rotate();
			}

			if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.DecreaseBuildingHeightKey))
			{
				--Height;
			}

			if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.IncreaseBuildingHeightKey))
			{
				++Height;
			}
		}

		protected virtual void RemoveGhost()
		{
			if (Ghost == null)
			{
				return;
			}

			foreach (var handler in Handlers)
			{
				handler.RemoveGhost(Ghost);
			}

			Ghost.Remove(true);
			Ghost = null;
		}

		protected virtual void SetupHotkeyPanel()
		{
			LazyManager<HotkeyPanel>.Current.Add(S.Rotate)
				.AddKey(Manager<Settings>.Current.RotateKey);
			if (MultipleModeSupported)
			{
				LazyManager<HotkeyPanel>.Current.Add(S.BuilderToolMultipleBuildMode)
					.AddKey(Manager<Settings>.Current.MultipleModeKey);
			}

			// The caption starts empty; the Height setter fills it in, starting with Activate
			// setting Height to 0.
			_heightHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty)
				.AddKey(Manager<Settings>.Current.DecreaseBuildingHeightKey)
				.AddKey(Manager<Settings>.Current.IncreaseBuildingHeightKey);
		}

		/// <summary>
		/// Checks run in order: placement, then money, then each handler. A handler that fails
		/// stops the loop, and no hint is shown from here.
		/// </summary>
		protected virtual bool ValidateGhost(bool canBuild, double price, Vector3 hintPosition)
		{
			if (!canBuild)
			{
				ShowToolHintError(hintPosition, price, S.CanNotBuildHere);
				return false;
			}

			if (!Company.Current.HasEnoughMoney(price))
			{
				ShowToolHintError(hintPosition, price, S.NotEnoughMoney);
				return false;
			}

			foreach (var handler in Handlers)
			{
				if (!handler.ValidateGhost(price, hintPosition))
				{
					return false;
				}
			}

			ShowToolHint(hintPosition, price, GetValidGhostToolHintMessage(price, hintPosition));
			return true;
		}

		/// <summary>
		/// Every target position must be in an unlocked region and must not hold a liquid voxel, on
		/// top of the remove and flatten results. When there are no positions, only the ghost's own
		/// position is checked for an unlocked region.
		/// </summary>
		private bool CanBuild()
		{
			var valid = _canRemove && _canFlatten;
			var positions = _positions.GetXzPositions();
			for (var i = 0; i < positions.Count; i++)
			{
				if (valid)
				{
					var position = _positions.GetTargetXyz(positions[i]);
					if (!Manager<RegionManager>.Current.IsUnlocked(position))
					{
						valid = false;
					}

					if (Manager<WorldManager>.Current.GetVoxel(position).IsLiquid)
					{
						valid = false;
					}
				}
			}

			if (positions.Count == 0 && !Manager<RegionManager>.Current.IsUnlocked(Ghost.Position))
			{
				return false;
			}

			return valid;
		}

		/// <summary>
		/// The previous preview is reset first, so flattening never stacks across frames. With
		/// preview true the world changes are flagged as preview only.
		/// </summary>
		private void Flatten(bool preview)
		{
			Manager<WorldManager>.Current.ResetPreview();
			var positions = _positions.GetXzPositions();
			for (var i = 0; i < positions.Count; i++)
			{
				Manager<WorldManager>.Current.FlattenHeight(_positions.GetTargetXyz(positions[i]), !preview, preview);
			}
		}

		private Xyz GetPosition()
		{
			var result = ToolHelper.GetBuildPosition(Ghost);
			// Y is the height from GetMostCommonHeight for the footprint plus the offset Height. A
			// result of 5 with Height -1 places the ghost at 4.
			result.Y = ToolHelper.GetMostCommonHeight(result, Ghost.Size, _tempHeightToCount) + Height;
			return result;
		}

		/// <summary>
		/// For each footprint column, the cost of moving the terrain from its current height to the
		/// target Y is added, and every column must be flattenable for _canFlatten to stay true. A
		/// preview of the result is then drawn.
		/// </summary>
		private void InvalidateCanFlatten(UniqueList<Building> whiteList)
		{
			_flattenPrice = 0;
			_canFlatten = true;
			var positions = _positions.GetXzPositions();
			for (var i = 0; i < positions.Count; i++)
			{
				var position1 = _positions.GetTargetXyz(positions[i]);
				var position = new Xyz(position1.X, Manager<WorldManager>.Current.GetHeight(position1), position1.Z);
				var height = position1.Y;
				_flattenPrice += ToolHelper.GetFlattenPrice(position, height);
				_canFlatten = _canFlatten && FlattenHelper.CanFlatten(position, height, whiteList);
			}

			Flatten(true);
		}

		/// <summary>
		/// Last frame's obstacles are made visible again before recounting. Plants, houses and
		/// decorations that belong to a city count as removable; any other building not on the
		/// whitelist sets _canRemove to false. A removable building is whitelisted so later
		/// positions skip it, and it is priced and hidden once, guarded by _obstacles.Add.
		/// </summary>
		private void InvalidateCanRemove(UniqueList<Building> whiteList)
		{
			ResetObstacles();
			_removePrice = 0;
			_canRemove = true;
			var positions = _positions.GetXyzPositions();
			for (var i = 0; i < positions.Count; i++)
			{
				using (var buildings = Manager<WorldManager>.Current.TakeBuildings(positions[i]))
				{
					foreach (var building1 in buildings)
					{
						if (whiteList.Contains(building1))
						{
							continue;
						}

						if (building1 is Plant || building1 is House)
						{
						}
						else if (building1 is Decoration decoration && decoration.City != null)
						{
						}
						else
						{
							_canRemove = false;
							continue;
						}

						whiteList.Add(building1);
						if (!_obstacles.Add(building1))
						{
							continue;
						}

						_removePrice += Remover.RemoveHelper.GetRemovePrice(building1.Company, building1.BuildTime,
							building1.Price);
						building1.ToggleVisibility(false);
					}
				}
			}
		}

		private void InvalidateCursor(bool valid)
		{
			if (!InputHelper.OverUI)
			{
				Manager<CursorManager>.Current.SetCursor(valid ? Cursors.Pointer : Cursors.Blocked);
			}
		}

		private void InvalidateGrid()
		{
			if (ShowWorldGrid)
			{
				// The grid is drawn one level below the ghost's Y.
				LazyManager<WorldGridManager>.Current.CursorHeight = Ghost.Position.Y - 1;
			}
		}

		private void InvalidatePositions()
		{
			// Positions start from the ghost's own footprint, then each handler adds the positions
			// its parts occupy.
			_positions.Clear();
			_positions.Add(Ghost.Position, Ghost.Size);
			foreach (var handler in Handlers)
			{
				handler.InvalidatePositions(_positions);
			}
		}

		/// <summary>
		/// Unlike ResetObstacles, which only shows them again, this deletes the hidden obstacles.
		/// </summary>
		private void RemoveObstacles()
		{
			for (var i = 0; i < _obstacles.Count; i++)
			{
				var obstacle = _obstacles[i];
				if (obstacle != null)
				{
					obstacle.Remove(true);
				}
			}

			_obstacles.Clear();
		}

		private void ResetDefaultTint()
		{
			foreach (var building in _defaultTintedBuildings)
			{
				LazyManager<BuildingTintManager>.Current.SetDefaultColor(building, null);
				if (building != null)
				{
					building.SetTint(null);
				}
			}

			_defaultTintedBuildings.Clear();
		}

		private void ResetObstacles()
		{
			for (var i = 0; i < _obstacles.Count; i++)
			{
				var obstacle = _obstacles[i];
				if (obstacle != null)
				{
					obstacle.ToggleVisibility(true);
				}
			}

			_obstacles.Clear();
		}

		private void ResetTint()
		{
			foreach (var building in _tintedBuildings)
			{
				if (building != null)
				{
					building.SetTint(null);
				}
			}

			_tintedBuildings.Clear();
		}

		private void Select(bool valid)
		{
			try
			{
				GetBuildingToSelect(_tempBuildingsToSelect, valid);
				if (valid)
				{
					// The same building list is passed as the first argument when valid and as the
					// second when not.
					Selection.SelectGhosts(_tempBuildingsToSelect);
				}
				else
				{
					Selection.SelectGhosts(null, _tempBuildingsToSelect);
				}
			}
			finally
			{
				_tempBuildingsToSelect.Clear();
			}
		}

		private void SetDefaultTint()
		{
			_defaultTintedBuildings.Clear();
			GetBuildingsToSetDefaultTint(_defaultTintedBuildings);
			foreach (var building in _defaultTintedBuildings)
			{
				if (building == null)
				{
					continue;
				}

				LazyManager<BuildingTintManager>.Current.SetDefaultColor(building, GetDefaultTintColor(building));
				building.SetTint(null);
			}
		}

		private void SetRotation(BuildingRotation rotation)
		{
			RemoveGhost();

			_rotation = rotation;
			CreateGhost(_rotation);
		}

		private void SetTint(bool valid)
		{
			GetBuildingsToTint(_tintedBuildings, valid);
			foreach (var building in _tintedBuildings)
			{
				if (building == null)
				{
					continue;
				}

				// In white mode a valid ghost has its tint cleared through the two-argument
				// overload. In every other case it gets a validity colour from the white-mode or
				// normal palette.
				if (WhiteModeRequired && valid)
				{
					building.SetTint(null, true);
				}
				else
				{
					building.SetTint(WhiteModeRequired
						? GameColors.GetWhiteModeBuildColor(valid)
						: GameColors.GetBuildTintColor(valid));
				}
			}
		}

		private void ShowToolHint(Vector3 hintPosition, double price, string message)
		{
			// A non-zero price is always shown with the message. At zero price only a non-null
			// message is shown; otherwise the hint is hidden.
			if (price != 0)
			{
				LazyManager<ToolHintManager>.Current.Show(hintPosition, price, message);
			}
			else if (message != null)
			{
				LazyManager<ToolHintManager>.Current.Show(hintPosition, message);
			}
			else
			{
				LazyManager<ToolHintManager>.Current.Hide();
			}
		}

		private void ShowToolHintError(Vector3 hintPosition, double price, string message)
		{
			if (price != 0)
			{
				LazyManager<ToolHintManager>.Current.ShowError(hintPosition, price, message);
			}
			else
			{
				LazyManager<ToolHintManager>.Current.ShowError(hintPosition, message);
			}
		}

		protected virtual bool MultipleModeSupported { get; } = true;

		private bool _canFlatten;

		private bool _canRemove;

		/// <summary>
		/// Set after a build in multiple mode; makes OnUpdate return true once the multiple-mode
		/// key is released.
		/// </summary>
		private bool _deactivate;

		private readonly List<Building> _defaultTintedBuildings = new List<Building>();

		private double _flattenPrice;

		private int _height;

		private HotkeyPanelItem _heightHotkey;

		/// <summary>
		/// Buildings hidden this frame as removable obstacles, later either shown again or removed.
		/// </summary>
		private readonly UniqueList<Building> _obstacles = new UniqueList<Building>();

		private readonly PositionCollection _positions = new PositionCollection();

		private BuildingRecipe _recipe;

		private double _removePrice;

		private BuildingRotation _rotation;

		private readonly List<Building> _tempBuildingsToSelect = new List<Building>();

		/// <summary>
		/// Scratch storage passed to GetMostCommonHeight on each frame.
		/// </summary>
		private readonly ListDictionary<int, int> _tempHeightToCount = new ListDictionary<int, int>();

		private readonly UniqueList<Building> _tempWhiteList = new UniqueList<Building>();

		private readonly List<Building> _tintedBuildings = new List<Building>();
	}
}
