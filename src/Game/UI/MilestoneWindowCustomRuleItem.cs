/*
 * Labels one active rule or the cheat notice. It adds a tooltip only when a description is given
 * and tints the background only when a color is passed.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI {
    public class MilestoneWindowCustomRuleItem : MonoBehaviour {
        public void Initialize(string title, string description, Color? colorOverride = default) {
            transform.Find<Text>("Text").text = title.ToUpper();
            if (description != null) {
                // One above DefaultPriority, so the tooltip ranks above milestone windows.
                Tooltip.For(this, description).OverridePriority = MilestoneWindow.DefaultPriority + 1;
            }

            if (colorOverride != null) {
                transform.GetComponent<Graphic>().color = colorOverride.Value;
            }
        }
    }
}
