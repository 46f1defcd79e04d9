/*
 * Serializable UnityEvent carrying the ActionButton, so handlers can be assigned in the Inspector.
 */
using System;
using UnityEngine.Events;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    [Serializable]
    public class ActionButtonOnInvalidateEvent : UnityEvent<ActionButton>
    {
    }
}
