/*
 * Drives the on-screen controls while riding a vehicle through the current
 * RideYourTrainCameraView. Initialize must run first: it casts the active camera view, looks up
 * toolbar children by path, wires the buttons to view calls and does one instant refresh. After
 * that, Update refreshes every frame. The unit and spot labels are rebuilt only when the view's
 * UnitAndSpotState changes, and the speed text at most every 0.3 unscaled seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class RideYourVehicleUIContent : MonoBehaviour
	{
		private Text _speedText;

		private Text _speedUnitsText;

		private Text _switchSpotIcon;

		private Button _switchSpotNextButton;

		private Text _switchSpotNextIcon;

		private Button _switchSpotPrevButton;

		private Text _switchSpotPrevIcon;

		private Text _switchSpotText;

		private Text _switchUnitText;

		/// <summary>
		/// The last state read from the view, compared each frame to decide whether the unit and
		/// spot labels need rebuilding.
		/// </summary>
		private RideYourTrainCameraView.UnitAndSpotState _unitAndSpotState;

		private ToggleSwitchGraphic _vehicleEnabledSwitch;

		private RideYourTrainCameraView _view;

		public void Initialize()
		{
			// The cast throws if the active view is not a RideYourTrainCameraView.
			_view = (RideYourTrainCameraView)CameraController.Current.View;
			_vehicleEnabledSwitch = transform.Find<ToggleSwitchGraphic>("EnabledToolbar/Container/Group/Switch");
			_speedText = transform.Find<Text>("EnabledToolbar/Container/Group/Group/Speed");
			_speedUnitsText = transform.Find<Text>("EnabledToolbar/Container/Group/Group/Units");
			transform.Find<Button>("EnabledToolbar/Container/Button").onClick.AddListener(ToggleVehicleEnabled);
			// Unit toolbar visibility is decided once here, shown only when there is more than one
			// unit, and later updates do not revisit it.
			transform.Find("CenterToolbars/SwitchUnitToolbar").SetActive(_view.GetUnitAndSpotState().UnitCount > 1);

			transform.Find<Button>("CenterToolbars/SwitchUnitToolbar/Prev/Button").onClick.AddListener(SwitchToPreviousUnit);
			transform.Find<Button>("CenterToolbars/SwitchUnitToolbar/Next/Button").onClick.AddListener(SwitchToNextUnit);
			_switchUnitText = transform.Find<Text>("CenterToolbars/SwitchUnitToolbar/Icon/Text");
			_switchSpotPrevButton = transform.Find<Button>("CenterToolbars/SwitchSpotToolbar/Prev/Button");
			_switchSpotNextButton = transform.Find<Button>("CenterToolbars/SwitchSpotToolbar/Next/Button");
			_switchSpotPrevIcon = transform.Find<Text>("CenterToolbars/SwitchSpotToolbar/Prev/Icon");
			_switchSpotNextIcon = transform.Find<Text>("CenterToolbars/SwitchSpotToolbar/Next/Icon");
			_switchSpotPrevButton.onClick.AddListener(SwitchToPreviousSpot);
			_switchSpotNextButton.onClick.AddListener(SwitchToNextSpot);
			_switchSpotText = transform.Find<Text>("CenterToolbars/SwitchSpotToolbar/Icon/Text");
			_switchSpotIcon = transform.Find<Text>("CenterToolbars/SwitchSpotToolbar/Icon/Icon");
			transform.Find<Button>("CenterToolbars/HornToolbar/Horn/Button").onClick.AddListener(Horn);
			transform.Find<Button>("ExitButton/Container/Button").onClick.AddListener(Exit);
			UpdateInternal(instant: true);
		}

		private void Exit()
		{
			_view.Exit();
		}

		private static string FormatIndexOfCount(int index, int count)
		{
			Color color = Color.white.WithAlpha(0.8f);
			// The index is zero-based and shown one-based with the index part tinted, so index 0
			// of 3 reads 1 / 3.
			return StringHelper.Format("{0} / {1}", StringHelper.Colorify((index + 1).ToString(), color), count);
		}

		private void Horn()
		{
			_view.Horn();
		}

		private void SwitchToNextSpot()
		{
			_view.SwitchSpot(inverse: false);
		}

		private void SwitchToNextUnit()
		{
			_view.SwitchUnit(inverse: false);
		}

		private void SwitchToPreviousSpot()
		{
			_view.SwitchSpot(inverse: true);
		}

		private void SwitchToPreviousUnit()
		{
			_view.SwitchUnit(inverse: true);
		}

		private void ToggleVehicleEnabled()
		{
			// Flips the enabled flag of the ridden vehicle, passing HornMode.Local.
			_view.Vehicle.SetIsEnabled(!_view.Vehicle.IsEnabled, HornMode.Local);
		}

		private void Update()
		{
			UpdateInternal(instant: false);
		}

		private void UpdateInternal(bool instant)
		{
			UpdateVehicleEnabledSwitch(instant);
			// Helper.Set receives the field by ref along with the fresh state; the labels are
			// redrawn only when it returns true.
			if (Helper.Set(ref _unitAndSpotState, _view.GetUnitAndSpotState()))
			{
				UpdateUnitAndSpot();
			}
			// instant forces a speed refresh on the first call; otherwise the speed refreshes at
			// most once per 0.3 seconds of unscaled time.
			if (instant || TimeHelper.OncePerUnscaledTime(0.3))
			{
				UpdateSpeed();
			}
		}

		private void UpdateSpeed()
		{
			_speedText.text = UIFormat.Units.FormatVelocity(_view.Vehicle.Velocity, false);
			_speedUnitsText.text = UIFormat.Units.VelocityUnits;
		}

		private void UpdateUnitAndSpot()
		{
			RideYourTrainCameraView.UnitAndSpotState unitAndSpotState = _unitAndSpotState;
			_switchUnitText.text = FormatIndexOfCount(unitAndSpotState.UnitIndex, unitAndSpotState.UnitCount);
			_switchSpotText.text = FormatIndexOfCount(unitAndSpotState.SpotIndex, unitAndSpotState.SpotCount);
			// With a single spot, both spot buttons are disabled and their icons are dimmed from
			// alpha 0.8 to 0.3.
			bool hasSeveralSpots = unitAndSpotState.SpotCount > 1;
			Color color = Color.white.WithAlpha((hasSeveralSpots ? 0.8f : 0.3f));
			_switchSpotPrevIcon.color = color;
			_switchSpotNextIcon.color = color;
			_switchSpotPrevButton.interactable = hasSeveralSpots;
			_switchSpotNextButton.interactable = hasSeveralSpots;
			// Lock icon when the state is Locked, video icon otherwise.
			_switchSpotIcon.text = (unitAndSpotState.Locked ? Fa.Solid.Lock.Symbol : Fa.Solid.Video.Symbol);
		}

		private void UpdateVehicleEnabledSwitch(bool instant)
		{
			bool isEnabled = _view.Vehicle.IsEnabled;
			_vehicleEnabledSwitch.IsOn = isEnabled;
			_vehicleEnabledSwitch.color = (isEnabled ? UIColors.Solid.Switch.On : UIColors.Solid.Switch.Off);
			// Only the initial refresh calls InvalidateInstant; per-frame updates just set IsOn
			// and the colour.
			if (instant)
			{
				_vehicleEnabledSwitch.InvalidateInstant();
			}
		}
	}
}
