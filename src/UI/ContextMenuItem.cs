/*
 * Handle to one context menu row. ContextMenu fills its references when it adds the row, and
 * Interactable reads and writes the row button's interactable flag, so it needs Button to be set
 * first.
 */
using QuateRel.UI.Controls;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
    public class ContextMenuItem : MonoBehaviour
    {
        public Text Text { get; internal set; }
        public ButtonEx Button { get; internal set; }
        public Graphic ToggleIndicator { get; internal set; }
        public bool Interactable
        {
            get => Button.interactable;
            set => Button.interactable = value;
        }
    }
}
