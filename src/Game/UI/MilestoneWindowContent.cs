/*
 * Wires a milestone window's shared content: the header and body initialize from the window, and
 * the action button takes the window's accent color, a contrasting text color and its button text.
 * Clicks go to the window's OnButtonClick, which closes the window unless a subclass overrides it.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI {
    public class MilestoneWindowContent : MonoBehaviour {
        public void Initialize(MilestoneWindow window) {
            transform.Find<MilestoneWindowHeader>("Header").Initialize(window);
            transform.Find<MilestoneWindowBody>("Body").Initialize();

            var accentColor = window.GetAccentColor();
            var actionButton = transform.Find<Button>("ActionButton");
            actionButton.onClick.AddListener(() => window.OnButtonClick());
            actionButton.GetComponent<Graphic>().color = accentColor;
            actionButton.transform.Find<Graphic>("Text").color = ColorHelper.GetContrastForegroundColor(accentColor, 0.3f);
            actionButton.transform.Find<Text>("Text").text = window.GetButtonText();
        }
    }
}
