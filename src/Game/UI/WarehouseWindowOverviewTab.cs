/*
 * Overview tab of the warehouse window: it shows the stored item in a progress view, or a
 * placeholder with a highlighted button, depending on IsConfigured. Initialize looks up the
 * prefab's children by path and must run before the tab is selected, because OnSelect uses
 * _warehouse. While selected, the tab listens to StorageChanged and RefitableChanged, which only
 * mark it dirty; LateUpdate then rebuilds once, however many events came in that frame. Update
 * separately pushes the current count every frame.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class WarehouseWindowOverviewTab : MonoBehaviour, IWindowTabSelectHandler, IWindowTabDeselectHandler
    {
        private GridPickerEx _storagePicker;
        private ProgressResourceView _progressResourceView;

        private Transform _placeholder;
        private Transform _body;
        private UnityEngine.UI.Graphic _separator;
        private Button _primaryButton;
        private Text _primaryButtonText;

        private Warehouse _warehouse;

        public void Initialize(Warehouse warehouse)
        {
            _warehouse = warehouse;

            // Find
            _placeholder = transform.Find("Container/Placeholder");
            _body = transform.Find("Container/Body");

            var inStorageContainer = _body.Find<ScrollRect>("InStorage/ScrollView").content;

            // The progress view is created once here and reinitialized by InvalidateStorage on
            // each rebuild.
            _progressResourceView = Instantiate(R.Game.UI.ProgressResourceView, inStorageContainer);

            _primaryButton = transform.Find<Button>("Container/SelectCapacityButton");
            _primaryButton.onClick.AddListener(OnSelectStorageButtonClicked);
            _separator = transform.Find<UnityEngine.UI.Graphic>("Container/Separator");

            _primaryButtonText = _primaryButton.transform.Find<Text>("Text");

            // Texts
            transform.Find<Text>("Container/Placeholder/Text").text = S.WarehouseWindowOverviewPlaceholder;
            transform.Find<Text>("Container/Body/InStorage/Label").text = S.InStorage.ToUpper();
            transform.Find<Text>("Container/SelectCapacityButton/Text").text = S.WarehouseWindowOverviewPrimaryButton;

            AddCheats();
        }

        /// <summary>
        /// Unsubscribes so a deselected tab stops reacting to warehouse events, and closes any
        /// storage picker opened from this tab; _storagePicker is null when none is open.
        /// </summary>
        public void OnDeselect()
        {
            _warehouse.StorageChanged -= OnStorageChanged;
            _warehouse.RefitableChanged -= OnRefitableChanged;

            _storagePicker?.Close();
        }

        /// <summary>
        /// Subscribes and then refreshes at once, because changes made while the tab was deselected
        /// raised no events here.
        /// </summary>
        public void OnSelect()
        {
            _warehouse.StorageChanged += OnStorageChanged;
            _warehouse.RefitableChanged += OnRefitableChanged;

            InvalidateStorage();
        }

        private void AddCheats()
        {
            // Cheat menu items are added only when cheats are enabled and the warehouse holds an
            // ItemStorage at Initialize time. The lambdas capture that storage object, so they
            // keep acting on it even if the warehouse later gets another storage.
            if (!Manager<Settings>.Current.Cheats || !(_warehouse.Storage is ItemStorage storage))
            {
                return;
            }

            QuateRel.UI.ContextMenu.For(_primaryButton, menu =>
            {
                menu.AddItem("Fill", () => storage.SetCount(storage.Capacity));
                menu.AddItem("Fill one", () => storage.SetCount(storage.Count + 1));
                // The int overload of Random.Range excludes its maximum, so with a capacity of 10
                // this sets a count from 1 to 10.
                menu.AddItem("Fill randomly", () => storage.SetCount(Random.Range(1, storage.Capacity + 1)));
                menu.AddItem("Empty", () => storage.SetCount(0));
            });
        }

        private void InvalidatePrimaryButton()
        {
            // configured holds !IsConfigured. When it is true, the button takes the positive
            // action colors and the separator blends into the content background; otherwise the
            // button is drawn muted.
            var configured = !_warehouse.IsConfigured;
            _separator.color = configured ? UIColors.Solid.ContentBackground : UIColors.Solid.Separator;
            _primaryButton.targetGraphic.color = configured ? UIColors.Solid.PrimaryActionButton.Positive.Background : UIColors.Solid.ContentBackground.Color;

            _primaryButtonText.color = configured ? UIColors.Solid.PrimaryActionButton.Positive.Foreground : UIColors.Solid.PartiallyTransparentText;
        }

        private void InvalidateStorage()
        {
            // As in InvalidatePrimaryButton, configured holds !IsConfigured, so the placeholder is
            // shown and the body hidden while IsConfigured is false.
            var configured = !_warehouse.IsConfigured;
            var storage = _warehouse.Storage;
            if (storage != null)
            {
                _progressResourceView.Initialize(storage.Item, storage.Count, storage.Capacity);
            }
            else
            {
                // With no storage, the view shows a fixed icon, a count and capacity of zero, and
                // the StorageAuto caption.
                _progressResourceView.Initialize(FontIcon.FaSolid("\uf0d0"), 0, 0, S.StorageAuto);
            }

            _placeholder.SetActive(configured);
            _body.SetActive(!configured);

            InvalidatePrimaryButton();

            // Clearing _dirty here also covers the direct call from OnSelect, so LateUpdate does
            // not repeat that rebuild.
            _dirty = false;
        }

        private bool _dirty;

        private void LateUpdate()
        {
            if (_dirty)
            {
                InvalidateStorage();
            }
        }

        private void OnRefitableChanged(object sender, bool oldValue, bool newValue) => _dirty = true;

        private void OnSelectStorageButtonClicked()
        {
            GridPickerEx picker = GridPickerHelper.PickStorage(_warehouse);
            // The Closed handler clears the field, so OnDeselect never closes a picker that has
            // already closed itself.
            picker.Closed += delegate
            {
                _storagePicker = null;
            };
            _storagePicker = picker;
        }

        private void OnStorageChanged(object sender, Storage oldValue, Storage newValue) => _dirty = true;

        private void Update()
        {
            // Polling keeps the shown count current between rebuilds; the null check skips
            // warehouses that have no storage.
            if (_warehouse.Storage != null)
            {
                _progressResourceView.Value = _warehouse.Storage.Count;
            }
        }
    }
}
