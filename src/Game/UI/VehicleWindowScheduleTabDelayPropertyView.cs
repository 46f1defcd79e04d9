/*
 * Shows a wait task's delay in seconds. In edit mode a click opens an input dialog to change it,
 * and otherwise the button is disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabDelayPropertyView : VehicleWindowScheduleTabSubTaskPropertyView<WaitTask>
    {
        private WaitTask _task;
        private Text _text;

        public override bool Initialize(WaitTask task, bool editMode)
        {
            _task = task ?? throw new ArgumentNullException(nameof(task));
            _text = transform.Find<Text>("Text");
            _text.text = $"{task.Delay} {S.Sec}";

            var button = GetComponent<Button>();

            if (editMode)
            {
                gameObject.AddComponent<ClickableDecorator>();
                button.onClick.AddListener(OnClick);
            }
            else
            {
                button.interactable = false;
            }

            // Returns true in both modes, unlike the behavior view, which can decline.
            return true;
        }

        private void OnClick()
        {
            InputDialog.ShowFor(S.VehicleWindowScheduleSecondsToWait, _task.Delay.ToString(), InputField.CharacterValidation.Decimal,
                s =>
                {
                    // Non-numeric input is dropped. Values are clamped to 0.1–9999 seconds, so 0
                    // becomes 0.1 and 12000 becomes 9999, and the result is applied through
                    // PropagateSubTaskAction.
                    if (!float.TryParse(s, out var delay)) return;
                    delay = Mathf.Clamp(delay, 0.1f, 9999.0f);
                    RouteHelper.PropagateSubTaskAction(_task, t => t.Delay = delay);
                });
        }
    }
}
