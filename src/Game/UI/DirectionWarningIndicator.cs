using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Warning sign placed in the world where two conveyors run head-on into each other (see
    /// DirectionWarningIndicatorManager). It always faces the camera and explains itself in a
    /// tooltip.
    /// </summary>
    public class DirectionWarningIndicator : MonoBehaviour
    {
        protected void Awake()
        {
            Tooltip.For(this, S.DirectionWarningIndicatorTooltip);
        }

        protected void LateUpdate()
        {
            var camera = CameraController.Current.Camera;
            transform.rotation = camera.transform.rotation;
        }
    }
}
