/*
 * On a click, triggers the TooltipTarget on the same GameObject and plays a click sound through
 * the sound manager. The base class is given Cursors.Info as its cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Utils;

namespace QuateRel.UI.Controls
{
    [HideFromR]
    [System.Obsolete("Use InfoTrigger instead.")]
    public class TooltipTargetClickTrigger : CursorSetterBase, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            // The component is looked up on every click and must be present on this GameObject.
            GetComponent<TooltipTarget>().Trigger();
            Manager<QuateRel.Audio.SoundManager>.Current.PlayOnce(R.Audio.SilentClick, null);
        }

        protected override CursorInfo GetCursor()
        {
            return Cursors.Info;
        }
    }
}
