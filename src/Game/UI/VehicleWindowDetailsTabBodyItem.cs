/*
 * Fills one row of a vehicle's details tab for a single unit: its number, rendered thumbnail,
 * uppercase name, a cargo button, a wear indicator and a line of sub-items separated by bullet
 * items. Initialize wires these parts and subscribes to the unit's StorageChanged event, whose
 * handler rebuilds the cargo button and sub-items through Invalidate; OnDeselect and OnRemove
 * detach that handler. Update refreshes the cargo tooltip and wear indicator under a TimeHelper
 * throttle. An open storage picker is tracked so OnDestroy can close it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.Game.UI.VehicleWear;

namespace QuateRel.Game.UI {
	public class VehicleWindowDetailsTabBodyItem : MonoBehaviour, IWindowTabDeselectHandler {
		private Button _cargoButton;
		private TooltipTarget _cargoTooltipTarget;
		private GridPickerEx _picker;
		private Transform _subItemsContainer;
		private VehicleUnit _vehicleUnit;
		private VehicleWearIndicator _wearIndicator;

		/// <summary>
		/// index is zero-based, and the label adds one, so index 0 shows "#1".
		/// </summary>
		public void Initialize(int index, VehicleUnit vehicleUnit) {
			_vehicleUnit = vehicleUnit;
			transform.Find<Text>($"Number").text = $"#{index + 1}";
			SetupThumb();
			transform.Find("ContentWrapper/Content/NameWrapper/Name").GetComponent<Text>().text = vehicleUnit.SharedData.DisplayName.ToUpper();
			_subItemsContainer = transform.Find("ContentWrapper/Content/SubItems");

			_cargoButton = transform.Find<Button>("Cargo");
			// The listener keeps the picker in _picker and clears it when the picker closes, so
			// OnDestroy only closes a picker that is still open; a storage choice raises the
			// vehicle-edited event on VehicleManager.
			_cargoButton.onClick.AddListener(() => {
				_picker = GridPickerHelper.PickStorage(_vehicleUnit, () => LazyManager<VehicleManager>.Current.RaiseEditedEvent(vehicleUnit.Vehicle));
				_picker.Closed += () => _picker = null;
			});
			_cargoTooltipTarget = _cargoButton.GetComponent<TooltipTarget>();
			_vehicleUnit.StorageChanged += OnStorageChanged;

			_wearIndicator = transform.Find<VehicleWearIndicator>("Wear");
			_wearIndicator.Initialize();
			_wearIndicator.Set(_vehicleUnit);
			// The wear indicator is hidden for units whose shared data has no Reliability value.
			_wearIndicator.SetActive(_vehicleUnit.SharedData.Reliability != null);

			Invalidate();

			// Cheat menu entries are added only if the Cheats setting is on when Initialize runs.
			if (Manager<Settings>.Current.Cheats) {
				SetupCheatsContextMenu();
			}
		}

		public void OnDeselect() {
			_vehicleUnit.StorageChanged -= OnStorageChanged;
		}

		public void OnRemove() {
			_vehicleUnit.StorageChanged -= OnStorageChanged;
		}

		/// <summary>
		/// Closes a still-open storage picker so it does not outlive this row.
		/// </summary>
		protected void OnDestroy() {
			if (_picker != null) {
				_picker.Close();
				_picker = null;
			}
		}

		protected void Update() {
			// Refreshes are throttled by TimeHelper.OncePerTime(1) instead of running every frame.
			if (TimeHelper.OncePerTime(1)) {
				_cargoTooltipTarget.InvalidateTooltip();
				_wearIndicator.Set(_vehicleUnit);
			}
		}

		private VehicleWindowDetailsTabBodySubItem AddSubItem() => Instantiate(R.Game.UI.VehicleWindow.DetailsTab.VehicleWindowDetailsTabBodySubItem, _subItemsContainer);

		/// <summary>
		/// Uses the storage's own tooltip, and falls back to the refitable-storage text when there
		/// is no storage or its tooltip is null.
		/// </summary>
		private string GetStorageTooltip(Storage storage) => storage?.GetTooltip() ?? StringHelper.FormatRefitableStorageString(_vehicleUnit);

		/// <summary>
		/// Rebuilds the sub-item row from scratch, so repeated StorageChanged events do not stack
		/// duplicate entries.
		/// </summary>
		private void Invalidate() {
			_subItemsContainer.Clear(true);

			var hasStorages = _vehicleUnit.HasStorages();
			_cargoButton.SetActive(hasStorages);

			var thumb = _cargoButton.transform.Find("Thumb");
			var auto = _cargoButton.transform.Find("Auto");

			// A chosen storage shows its item icon and a live count/capacity sub-item. If storages
			// exist but none is chosen, the "Auto" marker replaces the thumbnail. With no storages
			// the cargo button is hidden and its children are left unchanged.
			if (_vehicleUnit.Storage != null) {
				thumb.SetActive(true);
				auto.SetActive(false);
				thumb.GetComponent<RawImage>().SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(_vehicleUnit.Storage.Item));
				SetupTooltip(() => GetStorageTooltip(_vehicleUnit.Storage));
				AddSubItem().Initialize(() => S.VehicleWindowDetailsUnitStorageCount.Format(_vehicleUnit.Storage.Count, _vehicleUnit.Storage.Capacity));
			} else if (hasStorages) {
				SetupTooltip(() => S.StorageAuto);
				thumb.SetActive(false);
				auto.SetActive(true);
			}

			if (_vehicleUnit.SharedData.Power != null) {
				AddSubItem().Initialize(() => UIFormat.Power.FormatPower(_vehicleUnit.SharedData.Power.Value) + " " + UIFormat.Power.PowerUnits);
			}

			// This must come after every real sub-item has been added, because it counts the
			// container's children.
			SplitItems();
		}

		private void OnStorageChanged(object sender, Storage oldValue, Storage newValue) => Invalidate();

		private void SetupCheatsContextMenu() {
			var storage = _vehicleUnit.Storage;
			if (storage is ItemStorage itemStorage) {
				QuateRel.UI.ContextMenu.For(transform, menu => {
					menu.AddItem("Fill", () => itemStorage.SetCount(_vehicleUnit.Storage.Capacity));
					// The upper bound is capacity + 1 because integer Random.Range excludes its
					// maximum, so the fill ranges from 1 to the full capacity.
					menu.AddItem("Fill randomly", () => itemStorage.SetCount(UnityEngine.Random.Range(1, _vehicleUnit.Storage.Capacity + 1)));
					menu.AddItem("Empty", () => itemStorage.SetCount(0));
				});
			}
		}

		/// <summary>
		/// The sprite's pixel height is multiplied by largestZ from the icon renderer to give the
		/// thumbnail's target height.
		/// </summary>
		private void SetupThumb() {
			var thumb = transform.Find<RawImage>($"ThumbWrapper/Thumb");
			var sprite = LazyManager<IconRenderer>.Current.GetRawVehicleUnitIcon(new IconRenderer.VehicleUnitIconKey {
				AssetId = _vehicleUnit.SharedData.AssetId,
				Flipped = _vehicleUnit.Flipped,
				Livery = _vehicleUnit.LiveryName
			}, 10, 28, out float largestZ);
			thumb.SetSpriteAndResize(sprite, sprite.PixelRect.height * largestZ);
		}

		private void SetupTooltip(Func<string> textProvider) {
			// The refit hint is added in subtle color after the storage text, and the max width is
			// cleared so the tooltip width is not capped.
			_cargoTooltipTarget.DynamicText = () => textProvider() + "\n\n" + S.VehicleWindowDetailsClickToRefit.ToString().Colorify(UIColors.Popup.SubtleText);
			_cargoTooltipTarget.MaxTooltipWidth = null;
		}

		/// <summary>
		/// Inserts a bullet between each pair of existing items. With 3 items, i takes the values 1
		/// and 3 (the loop stops below 4), which gives item, •, item, •, item. With 0 or 1 items no
		/// bullet is added.
		/// </summary>
		private void SplitItems() {
			var count = _subItemsContainer.childCount;
			for (int i = 1; i < (count * 2) - 2; i += 2) {
				var item = AddSubItem();
				item.transform.SetSiblingIndex(i);
				item.Initialize(() => "•");
			}
		}
	}
}
