/*
 * Shows a station task's stop behavior as an icon and label in the task row, and in edit mode
 * opens the behavior picker on click. Outside edit mode, a task with default behavior gets no
 * view, because Initialize returns false. In edit mode, default behavior shows only a
 * half-transparent black icon with the label hidden. Other behaviors show icon plus an upper-cased
 * label, and Update repaints that icon in the company color every frame.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabStationBehaviorPropertyView : VehicleWindowScheduleTabRootTaskPropertyView<VehicleStationTask>
    {
        private bool _editMode;
        private Text _icon;
        private VehicleStationTask _task;

        private Text _text;

        public override bool Initialize(VehicleStationTask task, bool editMode)
        {
            _task = task ?? throw new ArgumentNullException(nameof(task));
            var behavior = task.Behavior;

            // Returning false here means nothing is shown for a default, non-editable behavior.
            if (!editMode && behavior == VehicleStationTaskBehavior.Default) return false;

            _editMode = editMode;

            _icon = transform.Find<Text>("Icon");
            _icon.SetFontIcon(GetIcon());

            _text = transform.Find<Text>("Text");

            // GetText would throw for Default, so the label is hidden instead of filled.
            if (behavior == VehicleStationTaskBehavior.Default)
            {
                _icon.color = Color.black.WithAlpha(0.5f);
                _text.SetActive(false);
            }
            else
            {
                _text.text = GetText().ToUpper();
            }

            var button = GetComponent<ButtonEx>();
            // The listener is added in both modes, but the button is made non-interactable outside
            // edit mode.
            button.onClick.AddListener(OnClick);

            if (editMode)
            {
                gameObject.AddComponent<ClickableDecorator>();
            }
            else
            {
                button.interactable = false;
            }

            Tooltip.For(this, S.VehicleWindowScheduleCustomBehavior);
            return true;
        }

        private bool BothCabs()
        {
            return _task.Vehicle.FrontCab && _task.Vehicle.RearCab;
        }

        private FontIcon GetIcon()
        {
            return _task.Behavior switch
            {
                VehicleStationTaskBehavior.Default => FontIcon.FaSolid("\uf013"),
                VehicleStationTaskBehavior.NonStop => FontIcon.Ketizoloto("\ue962"),
                VehicleStationTaskBehavior.TurnAround => FontIcon.FaSolid("\uf2f9"),
                _ => throw new InvalidEnumArgumentException()
            };
        }

        private string GetText()
        {
            return _task.Behavior switch
            {
                VehicleStationTaskBehavior.NonStop => S.VehicleWindowScheduleNonStop,
                VehicleStationTaskBehavior.TurnAround => BothCabs() ? S.VehicleWindowScheduleTurnAround : S.TurnAround,
                _ => throw new InvalidEnumArgumentException()
            };
        }

        private void OnClick()
        {
            // Pick has already shown the popup, so the parent window is assigned after it appears.
            VehicleWindowScheduleTabStationBehaviorPropertyPicker.Pick(GetComponent<RectTransform>(), _task).Parent = GetComponentInParent<VehicleWindow>();
        }

        private void Update()
        {
            // Default behavior is skipped so its half-transparent icon color stays.
            if (!_editMode || _task.Behavior == VehicleStationTaskBehavior.Default) return;
            _icon.color = Company.Current.Color;
        }
    }
}
