/*
 * Shows a vehicle route as a colored dot and a name, read through a provider delegate. Initialize
 * must run first: it finds the Dot, Route and Fade children, reads the route and draws it.
 * OnUpdate then polls the provider and redraws only when the route object or its name differs from
 * the cached ones. A null route shows a clear dot and the individual-route text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI.Tables
{
    public class VehicleRouteTableCell : TableCell
    {
        private VehicleRoute _route;
        private Graphic _routeDot;
        private Graphic _routeFade;
        private string _routeName;
        private Text _routeText;
        private Func<VehicleRoute> _valueProvider;

        public override LayoutElement GetPrimaryLayoutElement()
        {
            return transform.Find<LayoutElement>("Route");
        }

        public void Initialize(Func<VehicleRoute> valueProvider)
        {
            if (valueProvider == null) throw new ArgumentNullException("valueProvider");
            _valueProvider = valueProvider;
            _routeDot = transform.Find<Graphic>("Dot");
            _routeText = transform.Find<Text>("Route");
            _routeFade = transform.Find<Graphic>("Fade");
            _route = _valueProvider();
            Invalidate();
        }

        public override void OnRowBackgroundColorChanged(Color color)
        {
            _routeFade.color = color;
        }

        public override void OnRowButtonColorTransition(Color color, bool instant)
        {
            _routeFade.CrossFadeColor(color, instant ? 0f : 0.1f, true, false);
        }

        public override void OnRowFontChanged(Font font)
        {
            _routeText.font = font;
        }

        public override void OnUpdate()
        {
            var vehicleRoute = _valueProvider();
            // The name is cached on its own because a renamed route is still the same object, so
            // comparing references alone would miss the rename.
            if (_route != vehicleRoute || _routeName != vehicleRoute?.Name)
            {
                _route = vehicleRoute;
                Invalidate();
            }
        }

        private void Invalidate()
        {
            _routeDot.color = _route?.Color ?? Color.clear;
            _routeText.text = _route?.Name ?? (string)S.IndividualRoute;
            _routeName = _route?.Name;
            // Text wider than its rect is clipped, so the fade and a tooltip with the full name
            // appear; otherwise any earlier tooltip component is destroyed.
            var flag = _routeText.preferredWidth > _routeText.rectTransform.rect.width;
            _routeFade.SetActive(flag);
            if (flag)
            {
                Tooltip.For(_routeText, _routeText.text);
            }
            else
            {
                Destroy(_routeText.GetComponent<TooltipTarget>());
            }
        }
    }
}
