/*
 * Extension helpers for Unity buttons: they link extra graphics to a ButtonEx, turn off
 * navigation, look up a state colour, and replace click handlers or colours. Navigation and
 * ColorBlock are structs, so each edit copies the value, changes it and assigns it back; changing
 * the local copy alone would not affect the selectable.
 */
using System;
using System.ComponentModel;
using QuateRel.UI.Controls;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
    public static class ButtonHelper
    {
        /// <summary>
        /// A null argument throws. An existing ButtonExtraTarget on the graphic's object is reused,
        /// so a second call points it at the new button instead of adding another component.
        /// </summary>
        public static void AddExtraTarget(this ButtonEx button, Graphic extraTarget)
        {
            if (button == null)
            {
                throw new ArgumentNullException(nameof(button));
            }
            
            if (extraTarget == null)
            {
                throw new ArgumentNullException(nameof(extraTarget));
            }
            
            extraTarget.gameObject.GetOrAddComponent<ButtonExtraTarget>().Button = button;
        }

        /// <summary>
        /// Mode None keeps keyboard and gamepad navigation from moving selection onto or off this
        /// selectable.
        /// </summary>
        public static void ClearNavigationMode(Selectable selectable)
        {
            var navigation = selectable.navigation;
            navigation.mode = Navigation.Mode.None;
            selectable.navigation = navigation;
        }

        /// <summary>
        /// A value outside the five known states, such as a cast integer, throws
        /// InvalidEnumArgumentException.
        /// </summary>
        public static Color GetColorForState(this ColorBlock colors, ButtonEx.SelectionStateEx state)
        {
            switch (state)
            {
                case ButtonEx.SelectionStateEx.Normal:
                    return colors.normalColor;
                case ButtonEx.SelectionStateEx.Highlighted:
                    return colors.highlightedColor;
                case ButtonEx.SelectionStateEx.Pressed:
                    return colors.pressedColor;
                case ButtonEx.SelectionStateEx.Selected:
                    return colors.selectedColor;
                case ButtonEx.SelectionStateEx.Disabled:
                    return colors.disabledColor;
                default:
                    throw new InvalidEnumArgumentException(nameof(state), (int)state, typeof(ButtonEx.SelectionStateEx));
            }
        }

        /// <summary>
        /// Every runtime listener is removed first, so only this handler remains. A second call
        /// replaces the first action, and listeners added elsewhere through onClick.AddListener are
        /// dropped too.
        /// </summary>
        public static void OnClick(this Button button, Action onClick)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => onClick());
        }

        /// <summary>
        /// Brightens or dims every state colour of the button at once; 1 leaves them as they are.
        /// </summary>
        public static void SetColorMultiplier(this Button button, float colorMultiplier)
        {
            var colors = button.colors;
            colors.colorMultiplier = colorMultiplier;
            button.colors = colors;
        }

        /// <summary>
        /// A null argument keeps that colour as it is, and the selected colour is never changed.
        /// For example, SetColors(pressedColor: c) alters only the pressed colour.
        /// </summary>
        public static void SetColors(this Button button, Color? normalColor = default, Color? highlightedColor = default, Color? pressedColor = default, Color? disabledColor = default)
        {
            var colors = button.colors;
            if (normalColor.HasValue)
            {
                colors.normalColor = normalColor.Value;
            }

            if (highlightedColor.HasValue)
            {
                colors.highlightedColor = highlightedColor.Value;
            }

            if (pressedColor.HasValue)
            {
                colors.pressedColor = pressedColor.Value;
            }

            if (disabledColor.HasValue)
            {
                colors.disabledColor = disabledColor.Value;
            }
            
            button.colors = colors;
        }

        /// <summary>
        /// ClickableDecorator is added only if the object lacks one, so repeated calls are
        /// harmless.
        /// </summary>
        public static void Setup(Button button)
        {
            ClearNavigationMode(button);
            button.gameObject.GetOrAddComponent<ClickableDecorator>();
        }
    }
}
