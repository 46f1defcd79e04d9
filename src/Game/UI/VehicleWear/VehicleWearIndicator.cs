/*
 * Shows a unit's wear as three bars, with a hover popup for details. Initialize must run first to
 * find the bars and attach the PopupTarget. Set then colors the bars and refreshes any popup
 * already open, and Cleanup drops the unit reference.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearIndicator : PrefabView {
        private RectangleGraphic _bar1;
        private RectangleGraphic _bar2;
        private RectangleGraphic _bar3;
        private PopupTarget _popupTarget;
        private VehicleUnit _unit;

        public void Cleanup() {
            _unit = null;
        }

        [UsedImplicitly]
        public void Initialize() {
            _bar1 = Find<RectangleGraphic>("Bar1");
            _bar2 = Find<RectangleGraphic>("Bar2");
            _bar3 = Find<RectangleGraphic>("Bar3");

            _popupTarget = gameObject.AddComponent<PopupTarget>();
            // The factory reads _unit when the popup opens, so Set must have been called by then.
            // The popup is offset from the mouse by (20, 50) times the UI scale and pivoted at (0,
            // 1).
            _popupTarget.PopupFactory = () => {
                VehicleWearPopup popup = Frame<VehicleWearPopup>.Create(Input.mousePosition + new Vector3(20.0f, 50.0f) * UIManager.Current.Scale, new Vector2(0.0f, 1.0f));
                popup.Set(_unit);
                return popup;
            };
        }

        public void Set(VehicleUnit unit) {
            _unit = unit;

            float wear = _unit.Wear;
            Color accent = Common.GetWearColor(wear);
            Color placeholder = ColorExtensions.WithAlpha(Color.black, 0.1f);
            // Each bar lights once wear passes its threshold. Wear 0.6 lights the first two bars
            // in the normal color, and wear 0.9 lights all three in the bad color.
            _bar1.BackgroundColor = wear > 0.16666667f ? accent : placeholder;
            _bar2.BackgroundColor = wear > 0.5f ? accent : placeholder;
            _bar3.BackgroundColor = wear > 0.8333333f ? accent : placeholder;

            if (_popupTarget.Popup is VehicleWearPopup popup) {
                popup.Set(unit);
            }
        }
    }
}
