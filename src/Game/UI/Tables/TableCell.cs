/*
 * Base for table cells that a row notifies of background color, button color transitions, font
 * changes and per-frame updates; each hook does nothing unless a subclass overrides it, and the
 * layout element defaults to the cell's own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.Game.UI.Tables
{
    public abstract class TableCell : UIBehaviour
    {
        public virtual LayoutElement GetPrimaryLayoutElement()
        {
            return GetComponent<LayoutElement>();
        }

        public virtual void OnRowBackgroundColorChanged(Color color)
        {
        }

        public virtual void OnRowButtonColorTransition(Color color, bool instant)
        {
        }

        public virtual void OnRowFontChanged(Font font)
        {
        }

        public virtual void OnUpdate()
        {
        }
    }
}
