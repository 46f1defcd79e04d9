/*
 * One labeled statistic row in the milestone body: the header is shown in upper case and the value
 * exactly as given.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI {
    public class MilestoneWindowContentItem : MonoBehaviour {
        public void Initialize(DisplayString header, string value) {
            transform.Find<Text>("Header").text = header.ToUpper();
            transform.Find<Text>("Value").text = value;
        }
    }
}
