/*
 * Swaps a Toggle's ColorBlock: ToggledColors while the toggle is on, and the colours it had in
 * Awake while it is off.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    [RequireComponent(typeof(Toggle))]
    public class ToggledColorSetter : MonoBehaviour
    {
        /// <summary>
        /// FormerlySerializedAs keeps values that were saved under the old private field name.
        /// </summary>
        [FormerlySerializedAs("_toggledColors")]
        public ColorBlock ToggledColors;

        private ColorBlock _normalColors;

        private void Awake()
        {
            var toggle = GetComponent<Toggle>();
            // These are read before anything changes them, so they serve as the off-state colours.
            _normalColors = toggle.colors;
            toggle.onValueChanged.AddListener(isOn =>
            {
                if (isOn)
                {
                    toggle.colors = ToggledColors;
                }
                else
                {
                    toggle.colors = _normalColors;
                }
            });

            // Adding a listener does not fire it for the current state, so a toggle that starts on
            // is coloured here.
            if (toggle.isOn)
            {
                toggle.colors = ToggledColors;
            }
        }
    }
}
