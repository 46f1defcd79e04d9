/*
 * Sets up one research list row: it stores its research and shows the upper-cased name with an
 * icon glyph and color for the research's state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Researches;

namespace QuateRel.UI
{
    public class ResearchPickerWindowListItem : MonoBehaviour
    {
        public Research Research { get; private set; }

        public void Initialize(Research research)
        {
            Research = research;

            var completed = LazyManager<ResearchManager>.Current.IsCompleted(research);

            transform.Find<Text>("Name").text = research.DisplayName.ToUpper();
            var icon = transform.Find<Text>("Icon");
            // The states are checked in order: completed wins even if some parents are still
            // locked, then any locked parent, and otherwise the last glyph.
            if (completed)
            {
                icon.text = "\uf00c";
                icon.color = "b1ff52".FromHexString();
            }
            else if (research.GetLockedParentResearches().Count > 0)
            {
                icon.text = "\uf023";
                icon.color = "ff3434".FromHexString();
            }
            else
            {
                icon.text = "\uf0c3";
                icon.color = "ffffff".FromHexString();
            }
        }
    }
}
