/*
 * Button showing a vehicle unit's chosen storage as a cargo thumbnail and count/capacity, or an
 * auto icon when no storage is set, and opening a storage picker on click. Initialize must receive
 * a unit before use. After the picker applies a choice the button redraws and raises StoragePicked
 * with the storage before and after. The open picker is kept so closing the frame also closes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class CapacityPickerButton : MonoBehaviour, IFrameCloseHandler
    {
        public Graphic Graphic;
        public Text Icon;
        public Text Text;
        public RawImage Thumb;
        public TooltipTarget TooltipTarget;
        private GridPickerEx _picker;
        private VehicleUnit _vehicleUnit;

        public event Action<Storage, Storage> StoragePicked;

        public void Initialize(VehicleUnit vehicleUnit)
        {
            if (vehicleUnit == null) throw new ArgumentNullException("vehicleUnit");
            _vehicleUnit = vehicleUnit;
            Invalidate();
        }

        public void Invalidate()
        {
            InvalidateIcon();
            InvalidateText();
            TooltipTarget.Text = GetTooltip();
        }

        public void OnClick()
        {
            // Captured before the picker opens, so the callback can report the old storage after
            // the unit's storage has changed.
            var originalStorage = _vehicleUnit.Storage;
            _picker = GridPickerHelper.PickStorage(_vehicleUnit, delegate
            {
                Invalidate();
                StoragePicked?.Invoke(originalStorage, _vehicleUnit.Storage);
            });
            // Cleared on close so OnFrameClose does not call Close on a picker that is already
            // closed.
            _picker.Closed += delegate { _picker = null; };
        }

        void IFrameCloseHandler.OnFrameClose()
        {
            _picker?.Close();
        }

        private string GetTooltip()
        {
            var toolcheckTooltip = _vehicleUnit.Storage != null
                ? StringHelper.FormatRefitableStorageString(_vehicleUnit)
                : (string)S.StorageAuto;
            var text = S.SelectedCargo.Format(StringHelper.Boldify(toolcheckTooltip.ToString()));
            // Second tooltip line names the multiple-mode key in bold and is drawn in the popup's
            // subtle text color.
            var text2 = S.VehicleEditorWindowHoldToApplyToSimilarUnits.Format(
                StringHelper.Boldify(Manager<Settings>.Current.MultipleModeKey.ToString()));
            return text + "\n" + StringHelper.Colorify(text2, UIColors.Popup.SubtleText);
        }

        private void InvalidateIcon()
        {
            if (_vehicleUnit.Storage != null)
            {
                Thumb.SetActive(true);
                var rawItemIcon = LazyManager<IconRenderer>.Current.GetRawItemIcon(_vehicleUnit.Storage.Item);
                Thumb.SetSprite(rawItemIcon);
                var component = Thumb.GetComponent<LayoutElement>();
                // Width is scaled to keep the icon's aspect ratio at the fixed preferred height:
                // height 32 with a pixel rect 128 wide and 64 high gives scale 0.5 and width 64.
                var num = component.preferredHeight / rawItemIcon.PixelRect.height;
                component.preferredWidth = rawItemIcon.PixelRect.width * num;
                Icon.SetActive(false);
            }
            else
            {
                Thumb.SetActive(false);
                Icon.SetActive(true);
            }
        }

        private void InvalidateText()
        {
            if (_vehicleUnit.Storage != null)
            {
                Text.text = $"{_vehicleUnit.Storage.Count}/{_vehicleUnit.Storage.Capacity}";
                Text.SetActive(true);
            }
            else
            {
                Text.SetActive(false);
            }
        }
    }
}
