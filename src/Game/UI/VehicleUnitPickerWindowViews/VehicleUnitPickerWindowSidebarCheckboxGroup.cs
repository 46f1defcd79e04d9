/*
 * Holds a vertical stack of sidebar checkboxes built from a prefab, one per Add call, with or
 * without an icon. Each checkbox's toggle first runs the caller's change handler. It then makes
 * every other checkbox in the group read its value again, because one change can alter what the
 * others report; the toggled checkbox refreshes itself afterwards. ResetValues refreshes all of
 * them, and Clear empties the container and the tracking list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowSidebarCheckboxGroup : MonoBehaviour
    {
        public VerticalLayoutGroup ItemsContainer;

        private readonly List<VehicleUnitPickerWindowSidebarCheckbox> _checkboxes = new List<VehicleUnitPickerWindowSidebarCheckbox>();

        /// <summary>
        /// resetValueProvider is what the checkbox reads on every Invalidate, not only on reset.
        /// </summary>
        public void Add(FontIcon icon, Color color, string text, Action onValueChanged, Func<bool> resetValueProvider)
        {
            var checkbox = InstantiateCheckbox();
            // The lambda captures this checkbox so the group can skip it; the checkbox itself then
            // invalidates after the handler runs.
            checkbox.Initialize(icon, color, text, () =>
            {
                onValueChanged();
                InvalidateOtherCheckboxes(checkbox);
            }, resetValueProvider);
        }

        public void Add(Color color, string text, Action onValueChanged, Func<bool> resetValueProvider)
        {
            var checkbox = InstantiateCheckbox();
            checkbox.Initialize(null, color, text, () =>
            {
                onValueChanged();
                InvalidateOtherCheckboxes(checkbox);
            }, resetValueProvider);
        }

        public void Clear()
        {
            ItemsContainer.transform.Clear(false);
            _checkboxes.Clear();
        }

        public void ResetValues()
        {
            foreach (var checkbox in _checkboxes)
            {
                checkbox.Invalidate();
            }
        }

        private VehicleUnitPickerWindowSidebarCheckbox InstantiateCheckbox()
        {
            var checkbox = Instantiate(R.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowSidebarCheckbox,
                ItemsContainer.transform);
            // Tracking each instance lets group-wide invalidation reach it.
            _checkboxes.Add(checkbox);
            return checkbox;
        }

        private void InvalidateOtherCheckboxes(VehicleUnitPickerWindowSidebarCheckbox except)
        {
            foreach (var checkbox in _checkboxes)
            {
                if (checkbox != except)
                {
                    checkbox.Invalidate();
                }
            }
        }
    }
}
