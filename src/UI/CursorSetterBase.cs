/*
 * Tracks whether the pointer is over this object and, while it is, asks CursorManager for
 * GetCursor's cursor on every Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace QuateRel.UI
{
    public abstract class CursorSetterBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private bool _cursorIsOver;

        protected abstract CursorInfo GetCursor();

        public void OnPointerEnter(PointerEventData eventData)
        {
            _cursorIsOver = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _cursorIsOver = false;
        }

        /// <summary>
        /// Requests must repeat every frame because the manager falls back to the default cursor
        /// after applying one.
        /// </summary>
        public void Update()
        {
            if (_cursorIsOver)
            {
                CursorManager.Current.SetCursor(GetCursor());
            }
        }

        /// <summary>
        /// Clears the hover flag so that a re-enabled object waits for a fresh pointer-enter before
        /// requesting its cursor again.
        /// </summary>
        private void OnDisable()
        {
            _cursorIsOver = false;
        }
    }
}
