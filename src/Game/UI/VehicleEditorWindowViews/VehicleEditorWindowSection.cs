/*
 * Holds one recipe section's add and remove buttons and controls container, plus the section
 * instance it shows.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class VehicleEditorWindowSection : MonoBehaviour
    {
        public VehicleRecipeSectionInstance Section { get; set; }

        public Button AddButton;
        public Button RemoveButton;

        public Transform ControlsTransform;
    }
}
