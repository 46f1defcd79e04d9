using UnityEngine;
using UnityEngine.EventSystems;

namespace QuateRel.UI.Controls
{
    /// <summary>
    /// Marks a text or icon that explains itself: the info cursor shows over it, and a click
    /// opens its tooltip at once instead of waiting for the hover delay. It works with any
    /// tooltip target on the same object.
    /// </summary>
    [DisallowMultipleComponent]
    public class InfoTrigger : CursorSetterBase, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            var target = GetComponent<PopupTarget>();
            if (target == null)
            {
                return;
            }
            target.Trigger();
            Manager<QuateRel.Audio.SoundManager>.Current.PlayOnce(R.Audio.SilentClick);
        }

        protected override CursorInfo GetCursor()
        {
            return Cursors.Info;
        }
    }
}
