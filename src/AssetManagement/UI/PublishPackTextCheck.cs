/*
 * A checklist row that also shows a message line under the name. After the base check runs, a text
 * prefab is added to the row. It is hidden when GetMessage returns null; otherwise it shows the
 * message, turns the negative colour on failure, and gets a tooltip when GetTooltip returns one.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetManagement.UI
{
    public abstract class PublishPackTextCheck : PublishPackCheck
    {
        public override bool Check(PublishPackCheckContext context)
        {
            var isValid = base.Check(context);

            // A new text child is cloned under the row for each call.
            var text = Object.Instantiate(R.AssetManagement.PublishPackCheckTextCheckContent, transform);
            var message = GetMessage(context, isValid);
            if (message == null)
            {
                text.SetActive(false);
            }
            else
            {
                text.text = message;

                if (!isValid)
                {
                    // Only failed checks recolour the message; passing ones keep the prefab's
                    // colour.
                    text.color = UIColors.Solid.NegativeText;
                }

                var tooltip = GetTooltip(context, isValid);
                if (tooltip != null)
                {
                    Tooltip.For(text, tooltip);
                }
            }

            return isValid;
        }

        protected abstract string GetMessage(PublishPackCheckContext context, bool valid);

        /// <summary>
        /// By default there is no tooltip, so the message shows without one.
        /// </summary>
        protected virtual string GetTooltip(PublishPackCheckContext context, bool valid)
        {
            return null;
        }
    }
}
