/*
 * Base for the picker's header cell: Initialize receives the default's selected state, and the
 * show and hide hooks are optional.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
    public abstract class GridPickerExDefaultValueItem : MonoBehaviour
    {
        public abstract void Initialize(bool selected);

        public virtual void OnHide()
        {
        }

        public virtual void OnShow()
        {
        }
    }
}
