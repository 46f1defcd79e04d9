/*
 * Shows item counts for a virtual warehouse as a world-space indicator placed over its vehicle
 * station. For builds it from a prefab, and Initialize subscribes to the warehouse's count changes
 * and to station removal, creates one count view per virtual storage and registers with the
 * indicator manager. Count events update just the matching view, and OnRemove removes both
 * subscriptions. The indicator is visible when visibility is forced, when storage indicators are
 * turned on in the settings, or briefly after the cursor hovers the station.
 */
using System.Collections.Generic;
using UIFormat;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Localization;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI {
  public class VirtualWarehouseIndicator : WorldIndicator {
    /// <summary>
    /// Maps each storage to its view so a count event touches only one view; _views keeps the same
    /// views in creation order for the alpha animation.
    /// </summary>
    private readonly Dictionary<IStorage, StorageIndicatorView> _storageToView =
      new Dictionary<IStorage, StorageIndicatorView>();
    private readonly List<StorageIndicatorView> _views = new List<StorageIndicatorView>();
    private CanvasGroup _canvasGroup;
    private float _underCursorResetTime;
    private VehicleStation _vehicleStation;
    private VirtualWarehouse _warehouse;

    public override ForceIndicatorVisibilityLayer ForceVisibilityLayer => ForceIndicatorVisibilityLayer.StorageIndicators;
    public override bool IsVisible => GetIsVisible();
    protected override AnimationDuration IsVisibleAnimationDuration => new AnimationDuration(0.1f, 0.05f);

    /// <summary>
    /// Creates the indicator from the prefab and initializes it, which also registers it with the
    /// indicator manager.
    /// </summary>
    public static VirtualWarehouseIndicator For(VirtualWarehouse target) {
      var indicator = Instantiate(R.Game.UI.VirtualWarehouseIndicator);
      indicator.Initialize(target);
      return indicator;
    }

    /// <summary>
    /// Removes both subscriptions that Initialize added.
    /// </summary>
    protected internal override void OnRemove() {
      base.OnRemove();
      _vehicleStation.Removing -= OnBuildingRemoving;
      _warehouse.StorageCountChanged -= OnStorageCountChanged;
    }

    /// <summary>
    /// Applies the animation value t as the alpha of every storage view.
    /// </summary>
    protected override void ApplyRangeAnimation(float t) {
      for (var i = 0; i < _views.Count; i++) {
        _views[i].SetAlpha(t);
      }
    }

    protected override Vector2 GetScreenOffset() {
      var screenOffset = 0f;
      if (_warehouse.VehicleStation != null &&
          _warehouse.VehicleStation.PrimaryIndicator is VehicleDestinationLocationIndicator destinationIndicator) {
        // Offsets the indicator by 28 on the y axis only while the station's destination indicator
        // is visible.
        screenOffset = destinationIndicator.IsVisible ? 28 : 0;
      }

      return new Vector2(0, screenOffset);
    }

    protected override Vector3 GetWorldPosition() {
      // Uses the location's hint position when there is one and falls back to the station centre.
      return _vehicleStation.Location?.HintPosition ?? _vehicleStation.Center;
    }

    private StorageIndicatorView CreateView(IVirtualStorage storage) {
      var view = Instantiate(R.Game.UI.StorageIndicatorView, transform);
      Item item = storage.Item;
      // Uses the post-processed item colour as background and a contrasting foreground derived
      // from it.
      var color = LazyManager<ColorCorrectionHelper>.Current.GetPostProcessedColor(item.Color);
      var foregroundColor = ColorHelper.GetContrastForegroundColor(color, 0.3f);
      view.Initialize();
      view.SetColors(foregroundColor, color);
      view.SetThumb(LazyManager<IconRenderer>.Current.GetRawItemIcon(item));
      view.SetCount(storage.Count);
      return view;
    }

    private bool GetIsVisible() {
      if (LazyManager<ForceIndicatorVisibilityManager>.Current.IsForced(this, out var value)) {
        return value;
      }

      if (IsUnderCursor()) {
        // Each hovered frame moves the reset time 0.1 s past now. For example, if hovering stops
        // at t=5.00, the indicator stays visible until t=5.10.
        _underCursorResetTime = Time.unscaledTime + 0.1f;
      }

      var visibility = VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.StorageIndicators);
      var onCursor = _underCursorResetTime > Time.unscaledTime;
      return visibility || onCursor;
    }

    private void Initialize(VirtualWarehouse warehouse) {
      _warehouse = warehouse;
      _vehicleStation = warehouse.VehicleStation;
      _warehouse.StorageCountChanged += OnStorageCountChanged;
      _vehicleStation.Removing += OnBuildingRemoving;
      name = "VirtualWarehouseIndicator";
      // The content is refreshed at most once every 0.3 s.
      InvalidateContentInterval = 0.3f;
      InitializeStorageIndicators();
      _canvasGroup = GetComponent<CanvasGroup>();
      // Registration comes last, after every view exists.
      Manager<IndicatorManager>.Current.AddIndicator(this, Manager<IndicatorHelper>.Current.StoragesAndDevicesLayer);
    }

    private void InitializeStorageIndicators() {
      var storages = _warehouse.VirtualStorages;
      for (var i = 0; i < storages.Count; i++) {
        var storage = storages[i];
        var view = CreateView(storage);
        _storageToView[storage] = view;
        _views.Add(view);
      }
    }

    private bool IsUnderCursor() {
      if (GameUI.Current.BuildingUnderCursor == _vehicleStation) {
        return true;
      }

      // Hovering the station's destination indicator counts as hovering the station.
      if (_warehouse.VehicleStation != null &&
          _warehouse.VehicleStation.PrimaryIndicator is VehicleDestinationLocationIndicator destinationIndicator &&
          destinationIndicator.UnderCursor) {
        return true;
      }

      return false;
    }

    private void OnBuildingRemoving(Building building) {
      // Any removal of the station takes this indicator out of the manager.
      Manager<IndicatorManager>.Current.RemoveIndicator(this);
    }

    private void OnStorageCountChanged(IVirtualStorage storage, int count) {
      // The storage must be one that existed at Initialize, because the dictionary indexer throws
      // for an unknown key.
      _storageToView[storage].SetCount(count);
    }
  }
}
