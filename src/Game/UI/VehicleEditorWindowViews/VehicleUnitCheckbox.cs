/*
 * Animates one unit's checkbox among hidden, unchecked and checked looks by fading the unchecked
 * graphic's alpha and scaling the checked graphic. Awake zeroes the unchecked graphic's alpha.
 * Transitions take 0.1 seconds unless InstantStateTransition is set, then none.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class VehicleUnitCheckbox : MonoBehaviour
    {
        public Graphic UncheckedImage;
        public Graphic CheckedImage;

        public bool InstantStateTransition { get; set; }

        public float TransitionDuration
        {
            get
            {
                if (!InstantStateTransition)
                {
                    return 0.1f;
                }

                return 0f;
            }
        }

        public void Awake()
        {
            UncheckedImage.GetComponent<CanvasRenderer>().SetAlpha(0f);
        }

        public void GoToHiddenState()
        {
            UncheckedImage.CrossFadeAlpha(0f, TransitionDuration, true);
            StartCoroutine(AnimateCheckedTransition(0f));
        }

        public void GoToUncheckedState()
        {
            UncheckedImage.CrossFadeAlpha(1f, TransitionDuration, true);
            StartCoroutine(AnimateCheckedTransition(0f));
        }

        public void GoToCheckedState()
        {
            UncheckedImage.CrossFadeAlpha(1f, TransitionDuration, true);
            StartCoroutine(AnimateCheckedTransition(1f));
        }

        private IEnumerator AnimateCheckedTransition(float targetValue)
        {
            // The checked graphic scales to 1 for the checked look and to 0 for the other two,
            // which hides it.
            yield return CheckedImage.transform.AnimateScale(targetValue, TransitionDuration);
        }
    }
}
