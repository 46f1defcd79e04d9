/*
 * Shows a refit step's target item, as a thumbnail when an item is set or as an icon with the
 * S.StorageAuto label when not. In edit mode a click opens a grid picker, and the chosen item is
 * written through RouteHelper.PropagateSubTaskAction. The open picker is tracked so that closing
 * the surrounding frame closes it too.
 */
using System;
using System.Linq;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabRefitPropertyView : VehicleWindowScheduleTabSubTaskPropertyView<RefitTask>,
        IFrameCloseHandler
    {
        private GridPickerEx _gridPicker;

        /// <summary>
        /// Always returns true; in read-only mode the button is only made non-interactable.
        /// </summary>
        public override bool Initialize(RefitTask task, bool editMode)
        {
            var image = transform.Find<RawImage>("Container/Thumb");
            var icon = transform.Find<Text>("Container/Icon");
            var text = transform.Find<Text>("Text");

            if (task.Item != null)
            {
                image.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(task.Item));
                image.SetActive(true);
                icon.SetActive(false);
            }
            else
            {
                image.SetActive(false);
                icon.SetActive(true);
            }

            var itemName = task.Item?.DisplayName ?? S.StorageAuto;
            text.text = itemName.ToUpper();

            var button = GetComponent<Button>();

            if (editMode)
            {
                button.gameObject.AddComponent<ClickableDecorator>();
                button.onClick.AddListener(() =>
                {
                    // The picker is offered the task's target units and starts with the current
                    // item selected. Its Closed event clears _gridPicker, so the field holds a
                    // picker only while it is open.
                    var gridPicker = GridPickerHelper.PickItemToRefitVehicleUnits(item => 
                    {
                        RouteHelper.PropagateSubTaskAction(task, t => t.Item = item);
                    }, task.GetTargetUnits().ToList(), new GridPickerHelper.SelectedItem(task.Item));
                    gridPicker.Closed += () =>
                    {
                        _gridPicker = null;
                    };
                    _gridPicker = gridPicker;
                });
            }
            else
            {
                button.interactable = false;
            }

            return true;
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through IFrameCloseHandler.
        /// </summary>
        void IFrameCloseHandler.OnFrameClose()
        {
            _gridPicker?.Close();
        }
    }
}
