/*
 * Wraps a UI button: Awake caches its Button, child Text icon and TooltipTarget, and Toggle
 * enables or disables the button and dims the icon to match.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class ActionButton : MonoBehaviour
    {
        public ActionButtonOnInvalidateEvent OnInvalidate;

        public TooltipTarget TooltipTarget;
        private Button _button;
        private Text _icon;

        public void Awake()
        {
            _button = GetComponent<Button>();
            _icon = GetComponentInChildren<Text>();
            TooltipTarget = GetComponent<TooltipTarget>();
        }

        public void Toggle(bool enabled)
        {
            _button.interactable = enabled;
            // Disabled buttons draw the icon at 0.3 alpha and enabled ones at full.
            _icon.canvasRenderer.SetColor(Color.white.WithAlpha(enabled ? 1 : 0.3f));
        }
    }
}
