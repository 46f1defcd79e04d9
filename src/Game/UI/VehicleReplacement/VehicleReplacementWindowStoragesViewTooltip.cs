/*
 * Hover tooltip that lists each storage of a consist. The static For method gets or adds a
 * PopupTarget on the target and gives it a factory that builds the tooltip at the mouse position
 * when needed, after a delay of 0.7, so nothing is created until the pointer hovers.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowStoragesViewTooltip : Popup
    {
        public static PopupTarget For(Transform target, List<Storage> storages)
        {
            var popupTarget = target.gameObject.GetOrAddComponent<PopupTarget>();
            popupTarget.PopupFactory = () =>
            {
                var frame = UIManager.Current.CreateFrame<VehicleReplacementWindowStoragesViewTooltip>(Input.mousePosition);
                frame.Initialize(storages);
                return frame;
            };
            popupTarget.Delay = 0.7f;
            return popupTarget;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Background = Color.white;
            Padding = new RectOffset(4, 4, 4, 4);
        }

        private void Initialize(List<Storage> storages)
        {
            // There is one row per storage, not per item, so two storages holding the same item
            // appear as two rows.
            foreach (var storage in storages)
            {
                var item = Object.Instantiate(R.Game.UI.VehicleReplacementWindow.VehicleReplacementWindowStoragesViewTooltipItem, ContentContainer);
                item.Initialize(storage);
            }
        }
    }
}
