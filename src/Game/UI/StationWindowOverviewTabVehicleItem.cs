/*
 * Shows one vehicle in the station overview as a row of unit thumbnails with a tooltip and a click
 * target. Initialize stores the vehicle and sizes, lays out the thumbnails, hands the vehicle to
 * the Background button and registers a tooltip. One state check feeds both the tooltip's second
 * line and the per-frame fading of the thumbnails.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI.Controls;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    [UsedImplicitly]
    public class StationWindowOverviewTabVehicleItem : UnityEngine.MonoBehaviour, IVehiclePickerToolTarget
    {
        private int _itemWidth;
        private int _thumbHeight;
        private CanvasGroup _unitThumbsCanvasGroup;
        public QuateRel.Tracks.Vehicle Vehicle { get; private set; }

        /// <summary>
        /// thumbScale is stored as the thumbnail height used by the icon layout.
        /// </summary>
        public void Initialize(Vehicle vehicle, int itemWidth, int thumbScale)
        {
            this.Vehicle = vehicle;
            this._itemWidth = itemWidth;
            this._thumbHeight = thumbScale;
            this.InitializeThumbs();
            this.transform.Find<StationWindowOverviewTabVehicleItemButton>("Background").Initialize(vehicle);
            Tooltip.For(this, new System.Func<string>(this.GetTooltipText), new float?());
        }

        private string GetTooltipText()
        {
            string str = this.Vehicle.Name;
            DisplayString vehicleStateText = this.GetVehicleStateText();
            if (vehicleStateText != null)
                str = str + "\n" + vehicleStateText.ToString().Colorify(UIColors.Popup.SubtleText);
            return str;
        }

        /// <summary>
        /// Checks the states in a fixed order and returns the first match, so a vehicle in depot
        /// reports only that, even if it is also switched off. The signal check applies only to
        /// trains. Returns null when no state applies.
        /// </summary>
        private DisplayString GetVehicleStateText()
        {
            if (this.Vehicle.IsInDepot)
                return S.InDepot;
            if (!this.Vehicle.IsEnabled)
                return S.SwitchedOff;
            if (!this.Vehicle.IsPowered)
                return S.NoPower;
            Train vehicle = this.Vehicle as Train;
            if (vehicle != null && vehicle.IsLostBySignal)
                return S.ImLostBySignal;
            return this.Vehicle.IsLost ? S.ImLost : null;
        }

        /// <summary>
        /// Lays out the unit icons inside Mask/Units at the stored height, limited to the item
        /// width. If the arranged row is still wider than the item, the rect is sized to just the
        /// first icon's scaled width. For example, a row 160 wide in a 120 item, with a 40-pixel
        /// first sprite at scale 1.5, gives 60.
        /// </summary>
        private void InitializeThumbs()
        {
            int height = this._thumbHeight;
            UnityEngine.RectTransform rootRectTransform = this.transform.Find<UnityEngine.RectTransform>("Mask/Units");
            this._unitThumbsCanvasGroup = rootRectTransform.GetComponent<CanvasGroup>();
            VehicleIconHelper.ArrangeResult arrangeResult =
                VehicleIconHelper.Arrange(this.Vehicle.Units, rootRectTransform, (float)height, new float?((float)this._itemWidth));
            // The pivot's x follows the first icon's pivot, and y is centred.
            rootRectTransform.pivot = new Vector2(arrangeResult.FirstIcon.Pivot.x, 0.5f);
            float x = arrangeResult.Width;
            if ((double)x > this._itemWidth)
                x = arrangeResult.FirstIcon.Sprite.PixelRect.size.x * arrangeResult.Scale;
            rootRectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, x);
            rootRectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, arrangeResult.Height);
        }
        
        [UsedImplicitly]
        private void Update()
        {
            // Any state text dims the thumbnails to 30% opacity; this is re-evaluated every frame.
            this._unitThumbsCanvasGroup.alpha = this.GetVehicleStateText() != null ? 0.3f : 1f;
        }
    }
}
