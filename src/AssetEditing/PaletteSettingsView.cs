/*
 * Builds the settings panel's sliders by cloning a hidden SliderTemplate child found on first use.
 * Each clone gets an icon, sends changes to the given setter, and shows a tooltip with the
 * getter's live value.
 */
using System;
using UnityEngine;

namespace QuateRel.AssetEditing
{
    public class PaletteSettingsView : MonoBehaviour
    {
        private PaletteSettingsSlider _sliderTemplate;
        private bool _initialized;

        /// <summary>
        /// Runs on the first AddSlider call; hiding the template keeps only its clones visible.
        /// </summary>
        private void Initialize()
        {
            _sliderTemplate = transform.Find("SliderTemplate")
                .GetComponent<PaletteSettingsSlider>();
            _sliderTemplate.gameObject.SetActive(false);
            _initialized = true;
        }

        public PaletteSettingsSlider AddSlider(string icon, string tooltipText, Func<byte> getter,
            Action<byte> setter)
        {
            if (!_initialized)
                Initialize();
            var slider = Instantiate(_sliderTemplate, transform);
            slider.name = "Slider";
            slider.SetIcon(icon);
            slider.gameObject.SetActive(true);
            slider.OnValueChange = setter;
            slider.GetComponentInChildren<UI.TooltipTarget>().DynamicText =
                () => $"{tooltipText} {StringHelper.Boldify(getter().ToString())}";
            return slider;
        }
    }
}
