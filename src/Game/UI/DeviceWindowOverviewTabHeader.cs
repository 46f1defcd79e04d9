/*
 * Shows a production device's header and keeps it in step with the device. Initialize stores the
 * device, sets up the base header and forces a full refresh. After that, Update calls Invalidate
 * every frame; it compares the enabled flag, state, recipe and produced count with cached copies
 * and rewrites only the texts those changes touch. The toggle reads and writes the device's
 * IsEnabled through the base class overrides.
 */
using System.ComponentModel;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Header of a device's overview tab: what it produces, its state, how far the current cycle
    /// is and how many items it made over the last 30 days. Texts are rebuilt only when a value
    /// they show changes; the bar moves every frame.
    /// </summary>
    public class DeviceWindowOverviewTabHeader : DeviceWindowOverviewTabHeaderBase
    {
        /// <summary>
        /// Null until Initialize; Update does nothing while it is null.
        /// </summary>
        private Device _device;
        private bool _deviceIsEnabled;
        private int _itemsProduced;
        private Recipes.Recipe _recipe;
        private DeviceState _state;

        public void Initialize(Device device)
        {
            _device = device;
            InitializeInternal(device, Appearance.Default);
            SetToggleVisibility(true);
            Invalidate(true);
        }

        protected override bool GetIsEnabled() => _device.IsEnabled;

        protected override void OnToggle(bool enabled) => _device.IsEnabled = enabled;

        protected void Update()
        {
            if (_device != null)
            {
                Invalidate(false);
            }
        }

        /// <summary>
        /// With no recipe there is no bar style at all. A disabled device whose state is Working
        /// still counts as Idle.
        /// </summary>
        private ProgressAppearance GetProgressAppearance()
        {
            if (_device.Recipe == null)
            {
                return ProgressAppearance.None;
            }
            return _device.IsEnabled && _device.State == DeviceState.Working ? ProgressAppearance.InProgress : ProgressAppearance.Idle;
        }

        private string GetProgressText()
        {
            // Paused wins over every state, so a disabled device never shows its DeviceState text.
            if (!_device.IsEnabled)
            {
                return S.DeviceStatePaused;
            }
            switch (_device.State)
            {
                case DeviceState.NoRecipe:
                    return S.DeviceStateNoRecipe;
                case DeviceState.WaitingForConsumeItem:
                    return S.DeviceStateWaitingForConsumeItem;
                case DeviceState.Working:
                    return S.DeviceStateWorking;
                case DeviceState.WaitingForOutputItem:
                    return S.DeviceStateWaitingForOutputItem;
                default:
                    // A DeviceState value with no case here throws instead of showing a blank
                    // text.
                    throw new InvalidEnumArgumentException();
            }
        }

        private string GetTitle()
        {
            var recipe = _device.Recipe;
            // Only the first output item names the title. A recipe with no outputs falls back to
            // the device name, just as no recipe does.
            if (recipe == null || recipe.OutputItems.Length == 0)
            {
                return _device.DisplayName;
            }
            return string.Format(S.DeviceWindowOverviewProducing, recipe.OutputItems[0].Item.DisplayName);
        }

        private void Invalidate(bool force)
        {
            // Every check runs each frame so each cached value stays current.
            var enabledChanged = Helper.Set(ref _deviceIsEnabled, _device.IsEnabled) || force;
            // Each Helper.Set sits left of the || so it runs and updates its cache even on a
            // forced pass; with force written first, the update would be skipped.
            var stateChanged = Helper.Set(ref _state, _device.State) || force;
            var recipeChanged = Helper.Set(ref _recipe, _device.Recipe) || force;
            var producedChanged = Helper.Set(ref _itemsProduced, _device.ItemsProducedCounter.Sum()) || force;

            // A recipe change reaches all three blocks below, since the title, the progress text
            // and the status all depend on it.
            if (recipeChanged)
            {
                SetTitle(GetTitle());
            }

            if (enabledChanged || stateChanged || recipeChanged)
            {
                SetProgressText(GetProgressText());
                SetProgressAppearance(GetProgressAppearance());
            }

            if (producedChanged || recipeChanged)
            {
                // With no recipe the status is null rather than a zero count.
                SetStatus(_device.Recipe != null ? $"{S.DeviceWindowStatsItemsProduced}: {StringHelper.Nicify(_itemsProduced)}" : null, null);
            }

            // Set every frame, outside the change checks, so the bar follows Progress
            // continuously; with no recipe it is held at 0.
            SetProgress(_device.Recipe != null ? _device.Progress : 0f);
        }
    }
}
