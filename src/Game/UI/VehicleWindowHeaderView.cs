/*
 * Drives the header strip of a vehicle window: after Initialize binds it to the window's vehicle,
 * Update runs every frame and copies the vehicle's name, status line, speed and button states into
 * the UI. The public handlers send button presses on to the vehicle, its schedule or the camera.
 * Update switches between a default view and a wrecked view. SetStateText picks a single status
 * line by a fixed priority order, and InvalidateVehicleStats throttles the speed text and picks a
 * velocity-limit or power-limit tooltip. The units-setting subscription made in Initialize is
 * undone when the window closes.
 */
using System.Collections.Generic;
using UIFormat;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Cameras;
using QuateRel.Localization;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Tasks;
using static QuateRel.Game.UI.VehicleTaskAppearances;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI {
  public class VehicleWindowHeaderView : MonoBehaviour, IVehicleDepotContextMenuParent {
    public Transform DefaultView;
    public Button FollowButton;
    public ButtonColorOverride FollowButtonColorOverride;
    public Button GoHomeButton;
    public ButtonColorOverride GoHomeButtonColorOverride;
    public Button HornButton;
    public Transform HornButtonContainer;
    public Button IgnoreSignalsButton;
    public ButtonColorOverride IgnoreSignalsButtonColorOverride;
    public Transform IgnoreSignalsButtonContainer;
    public Button MuteButton;
    public ButtonColorOverride MuteButtonColorOverride;
    public VehicleEnabledToggle OnOffToggle;
    public Button RideYourTrainButton;
    public ButtonColorOverride RideYourTrainButtonColorOverride;
    public Button SkipTaskButton;
    public Text SpeedIndicator;
    public TooltipTarget SpeedIndicatorTooltip;
    public Text SpeedText;
    public Text SpeedUnitsText;
    public Text StateDestination;
    public Transform StateProgress;
    public Graphic StateProgressBg;
    public Image StateProgressIndicator;
    public Text StateText;
    public TooltipTarget StateWarningTooltip;
    public Text TitleText;
    public Button TurnAroundButton;
    public ButtonColorOverride TurnAroundButtonColorOverride;
    public Transform TurnAroundButtonContainer;
    public Transform WreckedView;

    /// <summary>
    /// Shared by the "turning around" status text and its progress bar, so both show the same blue
    /// while the vehicle flips.
    /// </summary>
    private readonly Color _flippingColor = ColorHelper.FromHexString("00a3ff");
    private ContextMenuTarget _goHomeContextMenu;
    /// <summary>
    /// These two fields cache the value the speed tooltip was last built from, and -1 means none
    /// yet. Writing one kind of tooltip resets the other field to -1, so switching back to that
    /// kind always rebuilds its text.
    /// </summary>
    private float _allowedVelocity = -1;
    private float _availablePower = -1;
    /// <summary>
    /// Holds the last Time.time at which the vehicle reported AllowedVelocityLimited; the limit
    /// indicator stays lit for 0.5 s after that moment.
    /// </summary>
    private float _isVelocityLimitedTime;
    /// <summary>
    /// Starts true so the first Update writes the speed at once instead of waiting for the 0.3 s
    /// throttle.
    /// </summary>
    private bool _important = true;
    private Text _turnAroundButtonText;
    private Vehicle _vehicle;
    private VehicleWindow _window;

    /// <summary>
    /// While this is non-null the go-home button is highlighted, and clicking the button clears the
    /// tool instead of changing the schedule.
    /// </summary>
    public ITool Tool { get; set; }

    /// <summary>
    /// Appends only this header's vehicle and leaves the caller's existing list entries in place.
    /// </summary>
    public void GetVehicles(List<Vehicle> vehicles) {
      vehicles.Add(_vehicle);
    }

    public void Horn() {
      _vehicle.Horn(true);
    }

    /// <summary>
    /// Must run before Update does anything, because Update returns early while _vehicle is null.
    /// </summary>
    public void Initialize(VehicleWindow window) {
      _window = window;
      _vehicle = window.Vehicle;
      Tooltip.For(TitleText.MakeTextEditable(() => _vehicle.Name, Rename), S.ClickToRename);
      Manager<Settings>.Current.Units.Subscribe(OnUnitsSettingChanged);
      // Ties the units subscription to the window's lifetime.
      window.Closed += () => Manager<Settings>.Current.Units.Unsubscribe(OnUnitsSettingChanged);
      OnOffToggle.Initialize(_vehicle);
      _turnAroundButtonText = TurnAroundButton.GetComponent<Text>();
      // Only trains get the ignore-signals button; the same flag picks the train or car horn
      // tooltip.
      var hasIgnoreSignalsButton = _vehicle is Train;
      IgnoreSignalsButtonContainer.SetActive(hasIgnoreSignalsButton);
      transform.Find<Text>("WreckedView/Container/RemoveButton/Remove").text = S.Remove.ToUpper();
      transform.Find<Text>("WreckedView/Container/Message").text = S.Wrecked;
      GoHomeButton.onClick.AddListener(TryCancelGoHome);
      // The menu is kept so Update can disable it while go-home is active, which leaves a click
      // free to cancel.
      _goHomeContextMenu = VehicleDepotHelper.AddContextMenu(this, GoHomeButton);
      TurnAroundButton.onClick.AddListener(ToggleFlip);
      Tooltip.For(FollowButton, S.FollowVehicle);
      Tooltip.For(RideYourTrainButton, S.FirstPersonView);
      Tooltip.For(SkipTaskButton, S.SkipCurrentOrder);
      Tooltip.For(GoHomeButton, VehicleLocalizationHelper.GetSendToDepotString(_vehicle.Type));
      Tooltip.For(TurnAroundButton, S.TurnAround);
      Tooltip.For(IgnoreSignalsButton, S.IgnoreClosestSignal);
      Tooltip.For(HornButton, hasIgnoreSignalsButton ? S.TrainHorn : S.CarHorn);
      Tooltip.For(MuteButton, S.VehicleWindowMuteUnprofitableNotifications);
    }

    public void OnWindowClose() {
      // Passing forceOff only stops the camera if it is already following this vehicle; it never
      // starts following and never jumps to the depot.
      ToggleFollow(true);
    }

    public void Remove() {
      _vehicle.Remove();
    }

    public void RideYourTrain() {
      ToggleRideYourTrain();
    }

    public void SkipTask() {
      _vehicle.Schedule.SkipTask();
    }

    public void ToggleFlip() {
      if (!_vehicle.IsFlipping) {
        _vehicle.Flip();
      } else {
        _vehicle.CancelFlip();
      }
    }

    /// <summary>
    /// With no forceOff, a vehicle in a depot moves the camera to the depot (distance 70) and opens
    /// the depot window. Otherwise the method compares the camera target with the first unit's
    /// transform: if they match it clears the target, and if not it starts following unless
    /// forceOff is set.
    /// </summary>
    public void ToggleFollow(bool forceOff = false) {
      if (_vehicle == null) {
        return;
      }

      // A vehicle with no units has no transform to follow or compare.
      if (_vehicle.Units.Count == 0) {
        return;
      }

      if (_vehicle.IsInDepot && !forceOff) {
        GameCameraViewHelper.TryGoTo(_vehicle.Depot, 70);
        LazyManager<BuildingUIManager>.Current.ShowWindow(_vehicle.Depot, true);
        return;
      }

      var vehicleTransform = _vehicle.Units[0].transform;
      if (CameraController.Current.View is GameCameraView view && view.TargetTransform == vehicleTransform) {
        view.TargetTransform = null;
      } else {
        if (!forceOff) {
          GameCameraViewHelper.TryFollowVehicle(_vehicle);
        }
      }
    }

    public void ToggleIgnoreSignals(bool toggleOff = false) {
      if (_vehicle is Train train) {
        // The new value is the inverse of the old one unless toggleOff is set, which forces false.
        // For example, true becomes false and false becomes true, while toggleOff gives false
        // either way.
        train.IgnoreSignals = !train.IgnoreSignals && !toggleOff;
      }
    }

    public void ToggleMute() {
      _vehicle.MuteUnprofitableNotification = !_vehicle.MuteUnprofitableNotification;
    }

    protected void Update() {
      if (_vehicle == null) {
        return;
      }

      TitleText.text = _vehicle.Name;
      if (!_vehicle.IsWrecked) {
        DefaultView.SetActive(true);
        WreckedView.SetActive(false);

        SetStateText(_vehicle.CurrentTask);
        InvalidateVehicleStats();
        RideYourTrainButton.interactable = !_vehicle.IsInDepot;
        // Turns the skip-task icon by 180 degrees while the schedule runs in reverse order.
        SkipTaskButton.transform.localEulerAngles =
          new Vector3(0, 0, _vehicle.Schedule.TraverseOrderInversed ? 180 : 0);
        GoHomeButton.interactable = !_vehicle.IsInDepot && !_vehicle.IsWrecked;
        // The depot context menu works only while go-home is not highlighted. A click on a
        // highlighted button goes to TryCancelGoHome.
        _goHomeContextMenu.enabled = !IsGoHomeEnabled();
        TurnAroundButtonContainer.SetActive(_vehicle.CanFlip);
        TurnAroundButton.interactable = CanFlip();

        // The icon follows the vehicle's preferred flip behaviour: a rotate icon for turning
        // around and a switch icon otherwise.
        _turnAroundButtonText.text = _vehicle.PreferableFlipBehavior == VehicleFlipBehavior.TurnAround
          ? I.IcRotate
          : I.SwitchDirection;

        HornButton.interactable = !_vehicle.IsInDepot;

        FollowButtonColorOverride.ShouldOverride = IsFollowEnabled();
        RideYourTrainButtonColorOverride.ShouldOverride = IsRideYourTrainEnabled();
        GoHomeButtonColorOverride.ShouldOverride = IsGoHomeEnabled();
        TurnAroundButtonColorOverride.ShouldOverride = IsFlipEnabled();
        MuteButtonColorOverride.ShouldOverride = IsMuted();

        // Guarded because IsIgnoreSignalsEnabled casts to Train.
        if (_vehicle is Train) {
          IgnoreSignalsButtonColorOverride.ShouldOverride = IsIgnoreSignalsEnabled();
        }
      } else {
        DefaultView.SetActive(false);
        WreckedView.SetActive(true);
        // Set on every frame the vehicle is wrecked.
        _window.HeaderBackground = UIColors.RichWindow.WarningHeaderBackground;
      }
    }

    private bool CanFlip() {
      return !_vehicle.IsInDepot && _vehicle.IsEnabled && !_vehicle.IsWrecked;
    }

    private void InvalidateVehicleStats() {
      // After the first call the speed text refreshes at most once every 0.3 s of unscaled time.
      if (_important || TimeHelper.OncePerUnscaledTime(0.3f)) {
        SpeedText.text = Units.FormatVelocity(_vehicle.Velocity);
        _important = false;
      }

      if (_vehicle.AllowedVelocityLimited) {
        _isVelocityLimitedTime = Time.time;
      }

      var powerLimitReason = _vehicle.GetPowerLimitReason();
      // Counts as limited only while the vehicle is moving and a limit was flagged less than 0.5 s
      // ago. For example, flagged at t=10.0 it still shows at 10.4 and is gone from 10.5.
      var isVelocityLimited = _vehicle.Velocity > 0 && Time.time - _isVelocityLimitedTime < 0.5f;
      var isPowerLimited = powerLimitReason != VehiclePowerLimitReason.None;
      SpeedIndicator.gameObject.SetActive(isPowerLimited || isVelocityLimited);

      // The velocity tooltip wins over the power tooltip, and it is rebuilt only when the allowed
      // velocity changes, not on every frame.
      if (isVelocityLimited && _allowedVelocity != _vehicle.AllowedVelocity) {
        if (_vehicle.AllowedVelocityLimitedReason != null) {
          // The reason is used as a format string, and its placeholder receives the bold formatted
          // velocity followed by the units.
          SpeedIndicatorTooltip.Text = string.Format(_vehicle.AllowedVelocityLimitedReason,
            $"<b>{Units.FormatVelocity(_vehicle.AllowedVelocity)}</b> {Units.VelocityUnits}");
        }

        _allowedVelocity = _vehicle.AllowedVelocity;
        _availablePower = -1;
      } else if (isPowerLimited && !isVelocityLimited && _availablePower != _vehicle.AvailablePower) {
        SpeedIndicatorTooltip.Text = string.Format(
          powerLimitReason == VehiclePowerLimitReason.LackOfElectrification
            ? S.PowerIsLimited
            : S.PowerIsLimitedDueToWear, $"<b>{_vehicle.Power.FormatPower()}</b> {Power.PowerUnits}");
        _availablePower = _vehicle.AvailablePower;
        _allowedVelocity = -1;
      }
    }

    private bool IsFlipEnabled() {
      return _vehicle.IsFlipping;
    }

    /// <summary>
    /// Uses the same camera-target test as ToggleFollow, but reports false while the vehicle is in
    /// a depot.
    /// </summary>
    private bool IsFollowEnabled() {
      if (_vehicle.Units.Count == 0) {
        return false;
      }

      if (_vehicle.IsInDepot) {
        return false;
      }

      var vehicleTransform = _vehicle.Units[0].transform;
      return CameraController.Current.View is GameCameraView view && view.TargetTransform == vehicleTransform;
    }

    /// <summary>
    /// True while a tool is active or a drive-to-depot override is scheduled; this drives both the
    /// highlight and the context-menu switch.
    /// </summary>
    private bool IsGoHomeEnabled() {
      return Tool != null || _vehicle.Schedule.OverrideTask is DriveToDepotOverrideTask;
    }

    private bool IsIgnoreSignalsEnabled() {
      // Callers must make sure the vehicle is a Train, since the cast throws otherwise.
      return ((Train) _vehicle).IgnoreSignals;
    }

    private bool IsMuted() {
      return _vehicle.MuteUnprofitableNotification;
    }

    private bool IsRideYourTrainEnabled() {
      // A view that is not a ride view yields null, which does not equal the vehicle, so the
      // result is false.
      return (CameraController.Current.View as RideYourTrainCameraView)?.Vehicle == _vehicle;
    }

    /// <summary>
    /// Ignores the argument and reads the label from Units.VelocityUnits.
    /// </summary>
    private void OnUnitsSettingChanged(UIUnitsFormat value) {
      SpeedUnitsText.text = Units.VelocityUnits;
    }

    private void Rename(string newName) {
      // Blank or whitespace-only input keeps the old name.
      if (!string.IsNullOrWhiteSpace(newName)) {
        _vehicle.Name = newName;
      }
    }

    /// <summary>
    /// The first matching branch wins, in this order: depot, switched off, no power, flipping, lost
    /// by signal, lost, waiting for signal, no task, heading to a destination, then the task's own
    /// status. A task whose appearance is high priority skips every state branch and goes straight
    /// to its own status.
    /// </summary>
    private void SetStateText(VehicleTask task) {
      var appearance = default(VehicleTaskAppearance?);
      if ((task != null) &&
          VehicleTaskAppearances.GetAll().TryGetValue(task?.GetType(), out var foundAppearance)) {
        appearance = foundAppearance;
      }

      var isHighPriority = appearance?.HighPriority ?? false;

      if (!isHighPriority && _vehicle.IsInDepot) {
        StateText.text = S.InDepot;
        StateText.color = Color.white.WithAlpha(0.6f);
        StateDestination.SetActive(false);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && !_vehicle.IsEnabled) {
        StateText.text = S.SwitchedOff;
        StateText.color = Color.white.WithAlpha(0.6f);
        StateDestination.SetActive(false);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && !_vehicle.IsPowered) {
        StateText.text = S.NoPower;
        StateText.color = GameColors.WarningColor;
        StateDestination.SetActive(false);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && _vehicle.IsFlipping) {
        StateText.text = S.TurningAround;
        StateText.color = _flippingColor;
        StateDestination.SetActive(false);
        // The flip progress bar is shown and coloured only when FlipProgress has a value.
        if (StateProgress.SetActive(_vehicle.FlipProgress != null)) {
          StateProgressBg.color = _flippingColor.WithAlpha(StateProgressBg.color.a);
          StateProgressIndicator.color = _flippingColor;
          StateProgressIndicator.fillAmount = _vehicle.FlipProgress.Value;
        }

        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && _vehicle is Train {IsLostBySignal: true}) {
        StateText.text = S.ImLostBySignal;
        StateText.color = GameColors.WarningColor;
        StateDestination.SetActive(false);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && _vehicle.IsLost) {
        StateText.text = S.ImLost;
        StateText.color = GameColors.WarningColor;
        StateDestination.SetActive(false);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && _vehicle.IsWaitingForOpenSignal) {
        StateText.text = S.WaitingForOpenSignal;
        StateText.color = Color.white;
        StateDestination.SetActive(false);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && task == null) {
        StateText.text = S.LookingForTrouble;
        StateText.color = Color.white.WithAlpha(0.6f);
        StateDestination.SetActive(false);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else if (!isHighPriority && task is IDestinationTask destinationTask) {
        StateText.text = S.HeadingTo;
        StateText.color = Color.white;
        StateDestination.color = Company.Current.Color;
        // Shows "?" when the destination task has no destination.
        StateDestination.text = destinationTask.Destination != null ? destinationTask.Destination.Name : "?";
        StateDestination.SetActive(true);
        StateProgress.SetActive(false);
        StateWarningTooltip.SetActive(false);
      } else {
        // The task cannot be null here, since high priority needs a found appearance (and so a
        // task), and the no-task case is handled above.
        if (task.Progress != null) {
          var color = appearance?.Color ?? Color.white;
          StateProgressBg.color = color.WithAlpha(StateProgressBg.color.a);
          StateProgressIndicator.color = color;
          StateProgressIndicator.fillAmount = task.Progress.Value;
          StateProgress.SetActive(true);
        } else {
          StateProgress.SetActive(false);
        }

        StateText.text = task.Status;
        StateText.color = appearance?.Color ?? Color.white;
        StateDestination.SetActive(false);
        if (task.Warning != null) {
          StateWarningTooltip.SetActive(true);
          StateWarningTooltip.Text = task.Warning;
        } else {
          StateWarningTooltip.SetActive(false);
        }
      }
    }

    /// <summary>
    /// When already riding, leaving means moving the camera to the head position (the origin if
    /// there is none) at distance 70. Otherwise the method enters ride view unless toggleOff is
    /// set.
    /// </summary>
    private void ToggleRideYourTrain(bool toggleOff = false) {
      if (_vehicle == null) {
        return;
      }

      if (IsRideYourTrainEnabled()) {
        GameCameraViewHelper.TryGoToImmediate(_vehicle.HeadPosition ?? new Vector3(), 70);
      } else {
        if (!toggleOff) {
          CameraController.Current.View = new RideYourTrainCameraView(_vehicle);
        }
      }
    }

    /// <summary>
    /// Clears an active tool first. Otherwise it removes only a drive-to-depot override; any other
    /// override is left alone.
    /// </summary>
    private void TryCancelGoHome() {
      if (Tool != null) {
        UIManager.Current.SetTool(null);
      } else {
        if (_vehicle.Schedule.OverrideTask is DriveToDepotOverrideTask) {
          _vehicle.Schedule.RemoveOverrideTask();
        }
      }
    }
  }
}
