/*
 * Base classes for picker cells. The generic one receives its typed item and selected state and
 * lets subclasses raise Selected. The non-generic base holds the owning picker and optional hover,
 * show and hide hooks.
 */
using System;
using UnityEngine;

namespace QuateRel.Game.UI
{
    public abstract class GridPickerExItem<T> : GridPickerExItem
    {
        public event Action Selected;

        public abstract void Initialize(T item, bool selected);

        protected void RaiseSelectedEvent()
        {
            Selected();
        }
    }

    public abstract class GridPickerExItem : MonoBehaviour
    {
        public GridPickerEx GridPicker { get; set; }

        public virtual void OnHide()
        {
        }

        public virtual void OnPointerEnterGrid()
        {
        }

        public virtual void OnPointerExitGrid()
        {
        }

        public virtual void OnShow()
        {
        }
    }
}
