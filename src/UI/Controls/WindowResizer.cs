/*
 * Turns pointer input on its GameObject into events without resizing anything itself. Each drag
 * step raises Resize with the pointer's vertical delta, the end of a drag raises ResizeCompleted,
 * and a double click raises RestoreSize.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.UI.Windows;

namespace QuateRel.UI.Controls
{
    public class WindowResizer : MonoBehaviour, IDragHandler, IPointerClickHandler, IEndDragHandler
    {
        public event Action<float> Resize;
        public event Action ResizeCompleted;
        public event Action RestoreSize;

        public Panel Graphic
        {
            get
            {
                // The child named "Panel" is looked up on first access and kept in _graphic.
                return _graphic ?? (_graphic = transform.Find<Panel>("Panel"));
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            Resize?.Invoke(eventData.delta.y);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            ResizeCompleted?.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only a click count of exactly 2 fires the event, so a third click in the same
            // sequence does not.
            if (eventData.clickCount == 2)
            {
                RestoreSize?.Invoke();
            }
        }

        private Panel _graphic;
    }
}
