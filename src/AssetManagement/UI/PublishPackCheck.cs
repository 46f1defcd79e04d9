/*
 * Base for one row in the publish checklist. A subclass supplies the Name, an optional Hint and
 * Validate. Check runs Validate, shows the name with either the Passed or the Failed mark,
 * attaches the hint as a tooltip or hides the hint icon, and returns the result.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetManagement.UI
{
    public abstract class PublishPackCheck : MonoBehaviour
    {
        public abstract string Name { get; }

        public virtual string Hint => null;

        protected abstract bool Validate(PublishPackCheckContext context);

        public virtual bool Check(PublishPackCheckContext context)
        {
            var isValid = Validate(context);
            GoToState(isValid);
            SetupHint();

            return isValid;
        }

        private void GoToState(bool valid)
        {
            transform.Find<Text>("Name/Text").text = Name;

            // Exactly one of the two marks is active, chosen by the validation result.
            transform.Find<Text>("Passed").SetActive(valid);
            transform.Find<Text>("Failed").SetActive(!valid);
        }

        private void SetupHint()
        {
            var hint = transform.Find("Name/Hint");
            // Without a hint, the hint icon is deactivated instead of being given an empty
            // tooltip.
            if (Hint != null)
            {
                Tooltip.For(hint, Hint);
            }
            else
            {
                hint.SetActive(false);
            }
        }
    }
}
