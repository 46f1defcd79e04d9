/*
 * A sidebar toggle row showing a label and either a coloured font icon or a coloured dot. It keeps
 * no value of its own. Toggle runs the supplied action, then Invalidate reads the value again from
 * the provider. The row is drawn at full alpha when on and 0.3 alpha when off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowSidebarCheckbox : MonoBehaviour
    {
        public Graphic Dot;
        public Text Icon;
        public Text Text;
        public ColorBlock ToggledColors;
        public ColorBlock UntoggledColors;

        private Action _onToggle;
        private bool _toggled;

        private Func<bool> _valueProvider;

        public void Initialize(FontIcon? icon, Color color, string text, Action onToggle, Func<bool> valueProvider)
        {
            // With an icon the dot is hidden, and without one the icon is hidden. Invalidate still
            // changes the alpha of both.
            if (icon != null)
            {
                Icon.SetFontIcon(icon.Value);
                Icon.color = color;
                Dot.SetActive(false);
            }
            else
            {
                Dot.color = color;
                Icon.SetActive(false);
            }

            Text.text = text;

            _onToggle = onToggle;
            _valueProvider = valueProvider;

            // Sets the starting look from the provider's current value.
            Invalidate();
        }

        public void Invalidate()
        {
            _toggled = _valueProvider();
            var alpha = _toggled ? 1f : 0.3f;
            Dot.color = Dot.color.WithAlpha(alpha);
            Icon.color = Icon.color.WithAlpha(alpha);
            Text.color = Text.color.WithAlpha(alpha);
        }

        public void Toggle()
        {
            _onToggle();
            Invalidate();
        }
    }
}
