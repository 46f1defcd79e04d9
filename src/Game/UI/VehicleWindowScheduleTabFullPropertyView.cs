/*
 * Shows, and in edit mode toggles, whether a load or unload step waits for a full transfer.
 * Initialize decides whether the row is shown at all and sets the icon and tooltip by task type.
 * In edit mode, clicks go to OnClick, which flips the mode between Full and Float through
 * RouteHelper.PropagateSubTaskAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabFullPropertyView : VehicleWindowScheduleTabSubTaskPropertyView<TransferTask>
    {
        private bool _editMode;
        private Text _icon;
        private TransferTask _task;

        /// <summary>
        /// When not editing and the mode isn't Full, this returns false without building anything,
        /// so a read-only schedule shows the row only when a full transfer is set. _task is stored
        /// first because GetValue reads it. Task types other than UnloadTask and LoadTask throw
        /// ArgumentException.
        /// </summary>
        public override bool Initialize(TransferTask task, bool editMode)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            _task = task;

            if (!editMode && !GetValue())
            {
                return false;
            }

            _editMode = editMode;

            _icon = transform.Find<Text>("Icon");

            transform.Find<Text>("Text").text = S.VehicleWindowScheduleFull.ToUpper();

            var button = GetComponent<Button>();
            if (editMode)
            {
                gameObject.AddComponent<ClickableDecorator>();
                button.onClick.AddListener(OnClick);

                // In edit mode the icon is one of two glyphs picked from the current value.
                // Read-only rows use a fixed glyph in half-transparent black on a disabled button.
                _icon.SetFontIcon(GetValue() ? FontIcon.FaSolid("\uF14A") : FontIcon.FaRegular("\uF0C8"));
            }
            else
            {
                button.interactable = false;

                _icon.color = Color.black.WithAlpha(0.5f);
                _icon.SetFontIcon(FontIcon.FaRegular("\uF14A"));
            }

            Tooltip.For(this, GetTooltip());

            Update();

            return true;
        }

        private DisplayString GetTooltip()
        {
            switch (_task)
            {
                case UnloadTask _:
                    return S.VehicleWindowScheduleWaitForFullUnload;
                case LoadTask _:
                    return S.VehicleWindowScheduleWaitForFullLoad;
                default:
                    throw new ArgumentException();
            }
        }

        private bool GetValue()
        {
            switch (_task)
            {
                case UnloadTask _:
                    return _task.UnloadMode == TransferMode.Full;
                case LoadTask _:
                    return _task.LoadMode == TransferMode.Full;
                default:
                    throw new ArgumentException();
            }
        }

        private void OnClick()
        {
            switch (_task)
            {
                case UnloadTask _:
                    // The new mode is computed once from _task and captured, so every task the
                    // action reaches gets the same value rather than toggling its own.
                    var unloadMode = _task.UnloadMode == TransferMode.Full ? TransferMode.Float : TransferMode.Full;
                    RouteHelper.PropagateSubTaskAction(_task, t => t.UnloadMode = unloadMode);
                    break;
                case LoadTask _:
                    var loadMode = _task.LoadMode == TransferMode.Full ? TransferMode.Float : TransferMode.Full;
                    RouteHelper.PropagateSubTaskAction(_task, t => t.LoadMode = loadMode);
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Unity runs this every frame; only editable rows follow the company colour.
        /// </summary>
        private void Update()
        {
            if (_editMode)
            {
                _icon.color = Company.Current.Color;
            }
        }
    }
}
