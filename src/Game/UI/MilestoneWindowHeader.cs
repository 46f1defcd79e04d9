/*
 * Fills the milestone header with the company name, the upper-cased title, the accent-colored
 * hexagon and the icon, all taken from the window's getters. Independently, Awake starts an
 * animation that reveals the icon after a short realtime delay, shrinking it to normal size while
 * it fades in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI {
    public class MilestoneWindowHeader : MonoBehaviour {
        public void Initialize(MilestoneWindow window) {
            transform.Find<Text>("CompanyName").text = Company.Current.Name;
            transform.Find<Text>("GoalTitle").text = window.GetTitle().ToUpper();
            transform.Find<Graphic>("Hexagon").color = window.GetAccentColor();
            transform.Find<Text>("Hexagon/Icon").SetFontIcon(window.GetIcon());
        }

        private void Awake() {
            StartCoroutine(AnimateCheck());
        }

        private IEnumerator AnimateCheck() {
            var icon = transform.Find<Graphic>("Hexagon/Icon");
            // Scale zero keeps the icon invisible during the delay.
            icon.transform.localScale = default;

            // A realtime wait ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(0.2f);
            yield return CoroutineRunner.StartRepeat(0.2f, t => {
                // The lerp gives scale 5 at t 0 and scale 1 at t 1, with alpha following t.
                icon.transform.localScale = Vector3.Lerp(new Vector3(5, 5, 5), Vector3.one, t);
                icon.canvasRenderer.SetAlpha(t);
            });
        }
    }
}
