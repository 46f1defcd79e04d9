/*
 * Shows a units task's target selection as a property row and, in edit mode, opens the units
 * picker on click. Initialize returns false when the row would offer no choice, so the caller
 * discards it.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabUnitsPropertyView :
        VehicleWindowScheduleTabSubTaskPropertyView<UnitsTask>
    {
        private Transform _indicator;
        private UnitsTask _task;
        private Text _text;

        public override bool Initialize(UnitsTask task, bool editMode)
        {
            if (task == null) throw new ArgumentNullException(nameof(task));
            _task = task;

            _indicator = transform.Find("Icon/Indicator");
            _text = transform.Find<Text>("Text");

            var targetCount = task.GetTargetUnits().Count;
            var availableCount = task.GetAvailableUnits().Count;

            // For example, one available unit with one target hides the row.
            if (availableCount <= 1 && targetCount > 0) return false;

            var allOptionsSelected = task.TargetAllUnits;
            // Outside edit mode, an all-units selection is not shown.
            if (!editMode & allOptionsSelected) return false;

            // Reads either the all-units text or, for example, 2 of 4 units selected.
            var value = allOptionsSelected ? S.AllUnits : string.Format(S.NOfUnitsSelected, targetCount, availableCount);
            _text.text = value.ToUpper();

            _indicator.SetActive(!allOptionsSelected);

            var button = transform.Find<Button>("NestedButton");
            if (editMode)
            {
                gameObject.AddComponent<ClickableDecorator>();

                button.onClick.AddListener(OnClick);
            }
            else
            {
                // Read-only rows disable both the row button and the nested button.
                GetComponent<Button>().interactable = false;
                button.interactable = false;
            }

            return true;
        }

        private void OnClick()
        {
            VehicleWindowScheduleTabUnitsPropertyPicker.Pick(GetComponent<RectTransform>(),
                _task);
        }
    }
}
