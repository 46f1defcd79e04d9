/*
 * Drives the toolbar of a builder window: search field, pack filter picker, view toggle and
 * sorting picker. Its settings live in a BuilderWindowToolbarState fetched from
 * BuilderWindowToolbarManager by the window's type, so every window of the same type shares them.
 * User actions update that state and call back into the window through OnFiltersChanged,
 * OnToolbarSortingChanged and OnToolbarViewChanged. The window is expected to pull GetFilterArgs
 * during OnFiltersChanged and fill in the amounts. Initialize must run before Invalidate or any
 * handler, and Invalidate is what loads the pack list and sets button visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.AssetManagement;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class BuilderWindowToolbar : MonoBehaviour
    {
        private readonly FontIcon _sortingIconAscending = FontIcon.Fa6Solid("\uF885");
        private readonly FontIcon _sortingIconDescending = FontIcon.Fa6Solid("\uF160");
        private Text _counterText;
        private BuilderWindowFilterArgs _filterArgs;
        private InputField _inputField;
        private Button _modsButton;
        private Text _modsIcon;
        private Type _owner;
        /// <summary>
        /// Maps each pack to the usage count shown in the pack picker. It stays empty until
        /// InvalidateButtons replaces it with the window's data, so the picker lists nothing before
        /// the first Invalidate.
        /// </summary>
        private Dictionary<Pack, int> _packs = new Dictionary<Pack, int>();
        private Button _sortingButton;
        private Text _sortingIcon;
        private BuilderWindowToolbarState _state;
        private Button _viewButton;
        private Text _viewIcon;
        private BuilderWindowBase _window;

        public BuilderWindowToolbarState State => _state;

        public BuilderWindowFilterArgs GetFilterArgs()
        {
            // The new args are kept in _filterArgs so OnFilterChanged can read back the amounts
            // the window fills in. An empty pack selection is passed as null rather than an empty
            // set.
            return _filterArgs = new BuilderWindowFilterArgs(_inputField.text,
                _state.SelectedPacks.Count > 0 ? _state.SelectedPacks : null);
        }

        public void Initialize(BuilderWindowBase window,
            BuilderWindowSortingType builderWindowSortingTypes = BuilderWindowSortingType.All)
        {
            _window = window;
            // State is keyed by the concrete window type, so sort, view and pack choices carry
            // over between windows of the same type.
            _state = BuilderWindowToolbarManager.Current.Get(window.GetType());

            transform.Find<Text>("InputField/Placeholder").text = S.GameSettingsModsSearch;
            _inputField = transform.Find<InputField>("InputField");
            _inputField.onValueChanged.AddListener(_ => OnFilterChanged());

            _counterText = transform.Find<Text>("CounterText");

            _modsButton = transform.Find<ButtonEx>("Actions/Mods");
            // The picker gets its items and each item's count and selection through callbacks, so
            // it reflects _packs and SelectedPacks as they are when it asks.
            PackFilterPicker.For(_modsButton, true, PickerBehavior.Default,
                GetDataForPackPicker,
                GetStateForPackPicker, OnPackPickerItemSelected, OnPackPickerReset);
            _modsIcon = transform.Find<Text>("Actions/Mods/FilteredIcon");
            Tooltip.For(_modsButton, S.FilterByMod);

            _viewButton = transform.Find<ButtonEx>("Actions/View");
            _viewButton.onClick.AddListener(OnViewChanged);
            _viewIcon = transform.Find<Text>("Actions/View/Icon");
            _viewIcon.text = GetViewIcon();
            Tooltip.For(_viewButton, S.ToggleView);

            _sortingButton = transform.Find<ButtonEx>("Actions/Sorting");
            _sortingIcon = transform.Find<Text>("Actions/Sorting/Icon");
            // The allowed sorting types are handed to the picker, which reads the current choice
            // through GetSelectedSorting.
            BuilderWindowSortingPicker.For(_sortingButton, PickerBehavior.Default, builderWindowSortingTypes,
                GetSelectedSorting,
                OnSortPickerSelected);
            Tooltip.For(_sortingButton, S.SortBy);
        }

        public void Invalidate()
        {
            // Filter, sorting and view are pushed to the window first. The pack list and button
            // visibility are refreshed last, from the window's current data.
            OnFilterChanged();
            OnSortingChanged();
            _viewIcon.text = GetViewIcon();
            _window.OnToolbarViewChanged();

            InvalidateButtons();
        }

        private List<Pack> GetDataForPackPicker()
        {
            return new List<Pack>(_packs.Keys);
        }

        private (BuilderWindowSortingType, BuilderWindowSortingOrder) GetSelectedSorting()
        {
            return (_state.BuilderWindowSortingType, _state.BuilderWindowSortingOrder);
        }

        private BuilderWindowSortingArgs GetSortingArgs()
        {
            return new BuilderWindowSortingArgs(_state.BuilderWindowSortingType, _state.BuilderWindowSortingOrder);
        }

        private FontIcon GetSortingOrderIcon(BuilderWindowSortingOrder builderWindowSortingOrder)
        {
            return builderWindowSortingOrder == BuilderWindowSortingOrder.Ascending
                ? _sortingIconAscending
                : _sortingIconDescending;
        }

        private (int usageCount, bool isSelected) GetStateForPackPicker(Pack pack)
        {
            // The indexer throws if the pack is missing from _packs. Picker items come from
            // _packs' own keys, so they match unless InvalidateButtons replaces the dictionary
            // while the picker is open.
            var result = _packs[pack];
            var isSelected = _state.SelectedPacks.Contains(pack);

            return (result, isSelected);
        }

        private string GetViewIcon()
        {
            string icon;
            switch (_state.ViewType)
            {
                case BuilderWindowViewType.Compact:
                    icon = FontIcon.Ketizoloto("\uE971").Symbol;
                    break;
                case BuilderWindowViewType.Full:
                    icon = FontIcon.Ketizoloto("\uE970").Symbol;
                    break;
                default:
                    // Any view type other than Compact or Full throws here, including values cast
                    // from saved integers.
                    throw new ArgumentOutOfRangeException();
            }

            return icon;
        }

        private void InvalidateButtons()
        {
            _packs = _window.GetPacksForPackPicker();
            // The mods button appears only when the window reports at least two packs. With zero
            // or one pack it is hidden.
            _modsButton.SetActive(_packs.Count > 1);
            _modsIcon.SetActive(_state.SelectedPacks.Count > 0);
        }

        private void OnFilterChanged()
        {
            // _filterArgs is assigned only in GetFilterArgs, so the window must call it inside
            // OnFiltersChanged for the counter to show current amounts.
            _window.OnFiltersChanged();

            // The counter uses the amounts the window wrote into the args it was handed, e.g.
            // "12 / 40" with the total dimmed.
            SetCounters(_filterArgs.FilteredAmount, _filterArgs.TotalAmount);
        }

        private void OnPackPickerItemSelected(Pack pack)
        {
            // HashSet.Add returns false when the pack is already present, so a second pick of the
            // same pack removes it, making this a toggle.
            if (!_state.SelectedPacks.Add(pack))
            {
                _state.SelectedPacks.Remove(pack);
            }

            _modsIcon.SetActive(_state.SelectedPacks.Count > 0);
            OnFilterChanged();
        }

        private void OnPackPickerReset()
        {
            _state.SelectedPacks.Clear();
            _modsIcon.SetActive(false);
            OnFilterChanged();
        }

        private void OnSortingChanged()
        {
            // The toolbar icon shows only the order. The sorting type is visible inside the
            // picker.
            _sortingIcon.SetFontIcon(GetSortingOrderIcon(_state.BuilderWindowSortingOrder));
            _window.OnToolbarSortingChanged(GetSortingArgs());
        }

        private void OnSortPickerSelected(BuilderWindowSortingType builderWindowSortingType,
            BuilderWindowSortingOrder builderWindowSortingOrder)
        {
            _state.BuilderWindowSortingType = builderWindowSortingType;
            _state.BuilderWindowSortingOrder = builderWindowSortingOrder;

            OnSortingChanged();
        }

        private void OnViewChanged()
        {
            // Flips between Full and Compact; any other value becomes Full.
            _state.ViewType = _state.ViewType == BuilderWindowViewType.Full
                ? BuilderWindowViewType.Compact
                : BuilderWindowViewType.Full;
            _viewIcon.text = GetViewIcon();
            _window.OnToolbarViewChanged();
        }

        private void SetCounters(int filteredAmount, int totalAmount)
        {
            _counterText.text =
                $"{filteredAmount} / {StringHelper.Colorify(totalAmount.ToString(), new Color(0f, 0f, 0f, 0.5f))}";
        }
    }
}
