/*
 * Builds and drives the in-game HUD frame: it copies the game UI prefab under itself, wires its
 * buttons, and tracks each frame which vehicle or building is under the cursor. InitializeFrame
 * creates the layout, publishes Current and hooks research completion. OnLocalizationReady then
 * wires the buttons that need localized tooltips, and it must run before OnUpdate because OnUpdate
 * reads the camera indicators it finds. Every frame, OnUpdate runs cursor tracking, which also
 * turns clicks into windows or camera actions. It then updates the region tooltip, the
 * remover-tool border and the indicator states.
 */
using System;
using System.Linq;
using Kino;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Game.UI.ModernUI;
using QuateRel.Game.UI.Notifications;
using QuateRel.Localization;
using QuateRel.Researches;
using QuateRel.SceneControl;
using QuateRel.Tools.Remover;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Windows;
using QuateRel.Xmas;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Game
{
	public class GameUI : Frame
	{
		public static GameUI Current { get; private set; }

		/// <summary>
		/// Set only by GenerateCursorEvents and holds the root building, not the part that was hit;
		/// ProcessRightClick reads it to open the alternate window.
		/// </summary>
		public Building BuildingUnderCursor {get; private set;}

		public NotificationLog NotificationLog {get; private set;}

		public Vehicle VehicleUnderCursor{get; private set;}

		private const float RightClickThreshold = 5f;

		private bool _alt;

		private Graphic _border;

		private Graphic _borderGlow;

		private Transform _freeCameraButtonIndicator;

		private InGameMenuPopup _inGameMenuPopup;

		/// <summary>
		/// Records the last single click on a vehicle, so that a second click within half a second
		/// can be treated as a double click.
		/// </summary>
		private LastVehicleClickData _lastVehicleClickData;

		private Transform _orthographicCameraButtonIndicator;

		private RegionTooltip _regionTooltip;

		private float _regionTooltipCooldown;

		/// <summary>
		/// Holds the mouse position at right-button press until release; null means no press is
		/// pending.
		/// </summary>
		private Vector2? _rightClickOrigin;

		private Transform _toggleHolidayCheerButtonIndicator;

		private Graphic _visibilityAltIndicator;

		private Graphic _visibilityIndicator;

		private VisibilitySettingsPopup _visibilitySettingsPopup;

		/// <summary>
		/// Lets the building raycast skip Plant buildings, so the cursor reaches whatever lies
		/// behind a plant; any other component, building or not, passes.
		/// </summary>
		private Func<Component, bool> BuildingRaycastPredicate { get; set; } = delegate(Component x)
		{
			Building building = x as Building;
			return (building == null || !(building is Plant));
		};

		public void OnDestroy()
		{
			GameUI.Current = null;
		}

		internal void OnLocalizationReady()
		{
			_visibilitySettingsPopup = VisibilitySettingsPopup.Create();
			Button button = base.transform.Find<Button>("ModernGameUI/Visibility/Container/Button");
			button.onClick.AddListener(delegate
			{
				_visibilitySettingsPopup.Show();
			});
			// The hotkey name is read once here, so the tooltip keeps the key that was bound when
			// it was built.
			string arg = string.Format("{0}: {1}", S.ToggleAltModeHotkey, StringHelper.Boldify(Manager<Settings>.Current.ToggleAltModeKey.ToString()));
			Tooltip.For(button, string.Format("{0}\n{1}", S.VisibilitySettings, StringHelper.Colorify(arg, UIColors.Popup.SubtleText)), null);
			_visibilityIndicator = base.transform.Find<Graphic>("ModernGameUI/Visibility/Container/Text");
			_visibilityAltIndicator = base.transform.Find<Graphic>("ModernGameUI/Visibility/Container/Alt");
			UpdateVisibilityIndicatorState();
			Button button2 = base.transform.Find<Button>("ModernGameUI/Camera/Container/Button");
			button2.onClick.AddListener(SceneController.Current.As<GameController>().ToggleOrthographicCamera);
			Tooltip.For(button2, ((string)S.ToggleOrthographicCameraHotkey).FormatWithHotkeyString(Manager<Settings>.Current.ToggleOrthographicKey), null);
			_orthographicCameraButtonIndicator = base.transform.Find("ModernGameUI/Camera/Container/Indicator");
			Button button3 = base.transform.Find<Button>("ModernGameUI/Camera/Container2/Button");
			button3.onClick.AddListener(SceneController.Current.As<GameController>().ToggleFreeCamera);
			Tooltip.For(button3, ((string)S.FreeCamera).FormatWithHotkeyString(Manager<Settings>.Current.ToggleFreeCameraKey), null);
			_freeCameraButtonIndicator = base.transform.Find("ModernGameUI/Camera/Container2/Indicator");
			Button button4 = base.transform.Find<Button>("ModernGameUI/DayNight/Container/Button");
			// ShowOnAnyButton makes the day/night picker open on any mouse button, not only the
			// right one.
			ContextMenu.For(button4, SetupDayNightPicker).ShowOnAnyButton = true;
			Tooltip.For(button4, S.SettingDayNightCycle, null);
			// The holiday toggle is set up only in the holiday period; rounding just the left
			// corners of the day/night button lets it sit flush against the holiday button.
			if (Manager<XmasManager>.Current.ItsTime)
			{
				base.transform.Find<Panel>("ModernGameUI/DayNight/Container/Button").EnabledCorners = PanelCorners.Left;
				base.transform.Find("ModernGameUI/DayNight/Container2").SetActive(value: true);
				Button button5 = base.transform.Find<Button>("ModernGameUI/DayNight/Container2/Button");
				button5.onClick.AddListener(OnToggleHolidayCheerButtonClick);
				Tooltip.For(button5, S.XmasHolidayCheer, null);
				_toggleHolidayCheerButtonIndicator = base.transform.Find("ModernGameUI/DayNight/Container2/Indicator");
			}
			_inGameMenuPopup = InGameMenuPopup.Create();
			Button button6 = base.transform.Find<Button>("ModernGameUI/InGameMenu/Container/Button");
			button6.onClick.AddListener(delegate
			{
				_inGameMenuPopup.Show();
			});
			Tooltip.For(button6, S.InGameMenu, null);
		}

		protected internal override void InitializeFrame()
		{
			// The prefab is instantiated as a wrapper, its children are moved directly under this
			// frame, and the empty wrapper is destroyed, which leaves a flat layout that fills the
			// frame.
			Transform transform = UnityEngine.Object.Instantiate(R.Views.Game.GameUI, base.transform).transform;
			while (transform.childCount > 0)
			{
				// The loop always takes child 0 because reparenting removes it from the wrapper;
				// childCount then drops by one each pass and the loop ends.
				Transform child = transform.GetChild(0);
				child.SetParent(base.transform, worldPositionStays: false);
				child.Stretch();
			}
			UnityEngine.Object.Destroy(transform.gameObject);
			_regionTooltip = base.transform.Find("Common/RegionTooltip").GetComponent<RegionTooltip>();
			NotificationLog = base.transform.Find<NotificationLog>("ModernGameUI/NotificationLog");
			LazyManager<InputManager>.Current.PushInputHandler(NotificationLog);
			LazyManager<ResearchManager>.Current.ResearchCompleted += OnExactResearchCompleted;
			_border = base.transform.Find<Graphic>("ModernGameUI/Border");
			_borderGlow = base.transform.Find<Graphic>("ModernGameUI/Border/Glow");
			base.transform.Find<Button>("ModernGameUI/BottomRight/Global/Geo/Container/DefaultButton").onClick.AddListener(ShowComingSoonMessage);
			BreakBatch = BatchBreakBehavior.BreakBefore;
			GameUI.Current = this;
		}

		protected override void OnShow()
		{
			// On bankruptcy the game is force-paused and autosave is suppressed, so the losing
			// state is not saved, and closing the losing window returns to the main menu.
			Company.Current.Bankrupted += delegate
			{
				LazyManager<TimeManager>.Current.ForcedPause = true;
				SceneController.Current.As<GameController>().SuppressAutosave = true;
				LoosingWindow.Spawn().Closed += Helper.GoToMainMenu;
			};
			base.OnShow();
		}

		protected override void OnUpdate()
		{
			GenerateCursorEvents();
			UpdateRegionTooltip();
			UpdateBorder();
			// The indicator is refreshed only when the alt flag changes, rather than on every
			// frame.
			if (_alt != LazyManager<VisibilitySettings>.Current.Alt)
			{
				_alt = LazyManager<VisibilitySettings>.Current.Alt;
				UpdateVisibilityIndicatorState();
			}
			if (Manager<XmasManager>.Current.ItsTime)
			{
				_toggleHolidayCheerButtonIndicator.SetActive(Manager<Settings>.Current.Xmas.Value);
			}
			Transform orthographicCameraButtonIndicator = _orthographicCameraButtonIndicator;
			orthographicCameraButtonIndicator.SetActive(CameraController.Current.View is GameCameraView gameCameraView && gameCameraView.IsOrthographic);
			_freeCameraButtonIndicator.SetActive(CameraController.Current.View is FreeCameraView);
		}

		private void GenerateCursorEvents()
		{
			// Hover and click tracking runs only with no active tool, the pointer off the UI and a
			// game camera view present; otherwise both hovered objects are released.
			if (UIManager.Current.Tool == null && !InputHelper.OverUI && GameCameraView.Current != null)
			{
				VehicleUnit vehicleUnit = ObjectRaycaster.Get<VehicleUnit>();
				// Comparison is by Vehicle, not VehicleUnit, so moving across units of the same
				// vehicle raises no leave or enter.
				if (VehicleUnderCursor != null && (vehicleUnit == null || VehicleUnderCursor != vehicleUnit.Vehicle))
				{
					OnVehicleCursorLeave(VehicleUnderCursor);
					VehicleUnderCursor = null;
				}
				if (vehicleUnit != null)
				{
					Vehicle vehicle = vehicleUnit.Vehicle;
					if (vehicle != VehicleUnderCursor)
					{
						OnVehicleCursorEnter(vehicle);
					}
					OnVehicleCursorOver(vehicle);
					// A vehicle takes precedence over a building, so any hovered building is
					// released while a vehicle is under the cursor.
					if (BuildingUnderCursor != null)
					{
						OnBuildingCursorLeave(BuildingUnderCursor);
						BuildingUnderCursor = null;
					}
					if (InputHelper.MouseDown)
					{
						// Example: a click at t=10.0 and another on the same vehicle at t=10.3
						// gives 0.3 < 0.5, so the camera follows it; at t=10.6 it counts as a new
						// single click. The follow branch leaves the record unchanged, so a third
						// quick click also follows.
						if (Time.unscaledTime - _lastVehicleClickData.Time < 0.5f && _lastVehicleClickData.VehicleId == vehicle.Id)
						{
							GameCameraViewHelper.TryFollowVehicle(vehicle);
						}
						else
						{
							_lastVehicleClickData = new LastVehicleClickData
							{
								Time = Time.unscaledTime,
								VehicleId = vehicle.Id
							};
							// While riding a train, a single click switches the ride to the
							// clicked vehicle instead of opening its window.
							if (CameraController.Current.View is RideYourTrainCameraView rideYourTrainCameraView)
							{
								if (rideYourTrainCameraView.Vehicle != vehicle)
								{
									CameraController.Current.View = new RideYourTrainCameraView(vehicle);
								}
							}
							else
							{
								VehicleWindow.ShowFor(vehicle);
							}
							Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);
						}
					}
					// Stored after the enter check so that on the next frame the same vehicle
					// counts as still hovered and not as newly entered.
					VehicleUnderCursor = vehicle;
					Manager<CursorManager>.Current.SetCursor(Cursors.Pointer);
				}
				else
				{
					if (VehicleUnderCursor != null)
					{
						OnVehicleCursorLeave(VehicleUnderCursor);
						VehicleUnderCursor = null;
					}
					Building building = ObjectRaycaster.Get<Building>(BuildingRaycastPredicate);
					if (building != null)
					{
						// Normalizing to Root makes every part of a building count as one hover
						// target.
						building = building.Root;
					}
					if (BuildingUnderCursor != null && BuildingUnderCursor != building)
					{
						OnBuildingCursorLeave(BuildingUnderCursor);
						BuildingUnderCursor = null;
					}
					if (building != null)
					{
						if (building != BuildingUnderCursor)
						{
							OnBuildingCursorEnter(building);
						}
						OnBuildingCursorOver(building);
						if (LazyManager<BuildingUIManager>.Current.CanShowWindow(BuildingUnderCursor))
						{
							Manager<CursorManager>.Current.SetCursor(Cursors.Pointer);
						}
						if (InputHelper.MouseDown)
						{
							LazyManager<BuildingUIManager>.Current.ShowWindow(building);
						}
					}
					// Stored even when null, so leaving all buildings clears the hover state.
					BuildingUnderCursor = building;
				}
			}
			else
			{
				if (VehicleUnderCursor != null)
				{
					OnVehicleCursorLeave(VehicleUnderCursor);
					VehicleUnderCursor = null;
				}
				if (BuildingUnderCursor != null)
				{
					OnBuildingCursorLeave(BuildingUnderCursor);
					BuildingUnderCursor = null;
				}
			}
			// Right clicks are processed every frame, in both branches, so a pending press is
			// always resolved on release.
			ProcessRightClick();
		}

		private void OnBuildingCursorEnter(Building building)
		{
			building.OnCursorEnter();
		}

		private void OnBuildingCursorLeave(Building building)
		{
			building.OnCursorLeave();
		}

		private void OnBuildingCursorOver(Building building)
		{
			building.OnCursorOver();
		}

		private void OnExactResearchCompleted(Research research)
		{
			// Only research that has a goal opens a goal window; the game is paused while it is
			// open and resumed on close if it is still paused then.
			if (research.Goal != null)
			{
				ResearchGoalWindow researchGoalWindow = ResearchGoalWindow.ShowFor(research.Goal);
				if (!LazyManager<TimeManager>.Current.Paused)
				{
					TimeControls.Current.TogglePause();
				}
				researchGoalWindow.Closed += delegate
				{
					if (LazyManager<TimeManager>.Current.Paused)
					{
						TimeControls.Current.TogglePause();
					}
				};
			}
		}

		private void OnToggleHolidayCheerButtonClick()
		{
			Setting<bool> xmas = Manager<Settings>.Current.Xmas;
			xmas.Value = !xmas.Value;
			// Switched on, the holiday intro tells of the decorations; closing it opens the holiday tool.
			if (xmas.Value)
			{
				UIManager.Current.CreateFrame<Xmas.UI.XmasIntroWindow>(Anchoring.Center).Show();
			}
		}

		private void OnVehicleCursorEnter(Vehicle vehicle)
		{
		}

		private void OnVehicleCursorLeave(Vehicle vehicle)
		{
		}

		private void OnVehicleCursorOver(Vehicle vehicle)
		{
		}

		private void ProcessRightClick()
		{
			if (InputHelper.RightMouseDown)
			{
				_rightClickOrigin = UnityEngine.Input.mousePosition;
			}
			else if (InputHelper.RightMouseUp)
			{
				// A release counts as a click only when the mouse moved less than 5 pixels since
				// the press. Example: press at (100,100) and release at (103,104) is a distance of
				// 5, so no window opens.
				if (_rightClickOrigin.HasValue && Vector2.Distance(_rightClickOrigin.Value, UnityEngine.Input.mousePosition) < RightClickThreshold && BuildingUnderCursor != null)
				{
					LazyManager<BuildingUIManager>.Current.ShowAltWindow(BuildingUnderCursor);
				}
				_rightClickOrigin = null;
			}
		}

		private void SetupDayNightPicker(ContextMenu menu)
		{
			ContextMenu.ContextMenuStyle style = ContextMenu.ContextMenuStyle.Dark;
			style.Background = new PanelColor(ColorHelper.FromHexString("000000"), 0.5f);
			menu.ApplyStyle(style);
			// Adds one menu entry per enum value; the current preference is drawn in the toggled
			// color, and each entry's handler captures its own item.
			foreach (DayNightCyclePreference item in typeof(DayNightCyclePreference).GetEnumValues().Cast<DayNightCyclePreference>().ToList())
			{
				menu.AddItem(item.GetDisplayName(), delegate
				{
					Manager<Settings>.Current.DayNightCycle.Value = item;
				}, (Manager<Settings>.Current.DayNightCycle.Value != item) ? null : ContextMenu.ContextMenuStyle.Dark.ToggledColor);
			}
		}

		private void ShowComingSoonMessage()
		{
			Dialog.ShowPositiveMessage("Coming soon™");
		}

		private void UpdateBorder()
		{
			// The red border fades in over 0.1 s of unscaled time while the object remover tool is
			// active and fades out otherwise, so it still animates when the game is paused.
			bool flag = UIManager.Current.Tool is ObjectRemoverTool;
			Color red = Color.red;
			_border.color = red;
			_borderGlow.color = red.WithAlpha(0.3f);
			_border.CrossFadeAlpha(flag ? 1 : 0, 0.1f, ignoreTimeScale: true);
			_borderGlow.CrossFadeAlpha(flag ? 1 : 0, 0.1f, ignoreTimeScale: true);
		}

		private void UpdateRegionTooltip()
		{
			// Dividing by the UI scale turns screen pixels into canvas units, so the tooltip
			// follows the mouse at any scale.
			_regionTooltip.GetComponent<RectTransform>().anchoredPosition = UnityEngine.Input.mousePosition / UIManager.Scale;
			if (UIManager.Current.Tool != null)
			{
				_regionTooltip.Close();
				return;
			}
			Region selectedRegion = Manager<RegionManager>.Current.SelectedRegion;
			if (selectedRegion != null && selectedRegion.State == RegionState.Visible)
			{
				_regionTooltip.SetRegion(selectedRegion);
				// The cooldown is reset on every frame without a visible selected region, so the
				// tooltip appears only after a region has been hovered for 0.3 s; a region first
				// hovered at t=5.0 shows it after t=5.3.
				if (!_regionTooltip.Visible && Time.unscaledTime > _regionTooltipCooldown + 0.3f)
				{
					_regionTooltip.Show();
				}
				GameCameraView current = GameCameraView.Current;
				if (InputHelper.WorldMouseDown && current != null)
				{
					Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);
					RegionDetailsWindow.ShowUnique(selectedRegion);
				}
			}
			else
			{
				_regionTooltipCooldown = Time.unscaledTime;
				_regionTooltip.Close();
			}
		}

		private void UpdateVisibilityIndicatorState()
		{
			// Alt mode dims the main label to 30% opacity and shows the alt marker; normal mode
			// does the reverse.
			_visibilityIndicator.CrossFadeAlpha(_alt ? 0.3f : 1f, 0.1f, ignoreTimeScale: true);
			_visibilityAltIndicator.CrossFadeAlpha(_alt ? 1f : 0f, 0.1f, ignoreTimeScale: true);
		}

		private struct LastVehicleClickData
		{
			public float Time;

			public int VehicleId;
		}
	}
}
