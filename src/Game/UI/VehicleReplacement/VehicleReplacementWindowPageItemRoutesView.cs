/*
 * Fills a recipe's route strip with an optional wear-threshold badge, followed by one badge per
 * route, and attaches a hover popup that lists the routes. Each frame, Update compares the strip's
 * preferred width with the space available and enables clipping and the popup only when the badges
 * overflow.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowPageItemRoutesView : MonoBehaviour
    {
        private HorizontalLayoutGroup _container;
        private RectMask2D _mask;
        private PopupTarget _popupTarget;

        private RectTransform _rectTransform;

        public void Initialize(ImmutableList<VehicleRoute> routes, float? wearThreshold)
        {
            _rectTransform = GetComponent<RectTransform>();

            _container = transform.Find<HorizontalLayoutGroup>("Routes");
            _mask = GetComponent<RectMask2D>();

            // Wear threshold route

            if (wearThreshold != null)
            {
                var wearThresholdRouteItem = Object.Instantiate(
                    R.Game.UI.VehicleReplacementWindow.VehicleReplacementWindowPageItemRouteItem,
                    _container.transform);
                var wearThresholdPercentageText = wearThreshold.Value.ToPercentString();
                wearThresholdRouteItem.Initialize(wearThresholdPercentageText);
                Tooltip.For(wearThresholdRouteItem,
                    $"{S.ReplacementSettingWearThreshold} {wearThresholdPercentageText.Boldify()}");
            }

            // Other routes

            foreach (var route in routes.ToList().OrderBy(x => x == null).ThenBy(x => x?.Name))
            {
                var item = Object.Instantiate(
                    R.Game.UI.VehicleReplacementWindow.VehicleReplacementWindowPageItemRouteItem,
                    _container.transform);
                item.Initialize(route);
            }

            _popupTarget = _container.gameObject.GetOrAddComponent<PopupTarget>();
            _popupTarget.PopupFactory = () =>
            {
                // The popup is built at hover time at the mouse position and receives the original
                // unsorted list, without the wear-threshold badge.
                var frame = UIManager.Current.CreateFrame<VehicleReplacementWindowPageItemRoutesPopup>(Input.mousePosition);
                frame.Initialize(routes);
                return frame;
            };
            _popupTarget.Delay = 0.3f;
        }

        private void Update()
        {
            // Example: badges wanting 420 units in a 300-wide strip turn the mask and the popup
            // on; at 280 units both turn off.
            var hasPreferredWrapping = _container.preferredWidth > _rectTransform.rect.width;
            _mask.enabled = hasPreferredWrapping;
            _popupTarget.enabled = hasPreferredWrapping;
        }
    }
}
