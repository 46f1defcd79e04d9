/*
 * One clickable swatch in the preset picker. SetPreset colors it with the preset and sets a
 * tooltip. Hovering grows it toward 1.2 times its size and leaving shrinks it back to 1. A left
 * click passes its preset to the callback given in SetPreset.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.AssetEditing
{
    public class PresetItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,
        IPointerClickHandler
    {
        private Coroutine _animation;
        private Action<PresetPicker.Preset> _selectedCallback;
        public PresetPicker.Preset Preset { get; private set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
                _selectedCallback(Preset);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Stopping the running animation first keeps enter and exit from scaling at the same
            // time.
            if (_animation != null)
                StopCoroutine(_animation);
            // Each step lerps from the current uniform scale toward 1.2 by x, so the growth builds
            // on the previous step's scale.
            _animation = StartCoroutine(
                CoroutineRunner.StartRepeat(0.2f, x => transform.localScale = Vector3.one *
                                                                         Mathf.Lerp(
                                                                             transform
                                                                                 .localScale.x,
                                                                             1.2f, x), null));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_animation != null)
                StopCoroutine(_animation);
            // Same as entering, but heading toward scale 1, with 0.1 instead of 0.2 as the first
            // StartRepeat argument.
            _animation = StartCoroutine(
                CoroutineRunner.StartRepeat(0.1f, x => transform.localScale = Vector3.one *
                                                                         Mathf.Lerp(
                                                                             transform
                                                                                 .localScale.x,
                                                                             1, x), null));
        }

        public void SetPreset(PresetPicker.Preset preset,
            Action<PresetPicker.Preset> selectedCallback)
        {
            Preset = preset;
            _selectedCallback = selectedCallback;
            GetComponent<Image>().color = preset.Color;
            gameObject.GetComponent<UI.TooltipTarget>().Text = GetTooltipText(preset);
        }

        /// <summary>
        /// The tooltip is the name, then only nonzero properties, each as an italic label and a
        /// bold value on its own line. TrimEnd removes the trailing newline. A preset with only
        /// glassiness 40 gives its name, a newline, and the glassiness line. A preset with all
        /// values zero gives just the name.
        /// </summary>
        private static string GetTooltipText(PresetPicker.Preset preset)
        {
            var result = preset.Name + "\n";
            if (preset.CompanyTint > 0)
                result += $"<i>Company tint</i> = <b>{preset.CompanyTint}</b>\n";
            if (preset.Glassiness > 0)
                result += $"<i>Glassiness</i> = <b>{preset.Glassiness}</b>\n";
            if (preset.Specular > 0)
                result += $"<i>Specular</i> = <b>{preset.Specular}</b>\n";
            if (preset.Smoothness > 0)
                result += $"<i>Smoothness</i> = <b>{preset.Smoothness}</b>\n";
            if (preset.Emission > 0)
                result += $"<i>Emission</i> = <b>{preset.Emission}</b>";
            return result.TrimEnd('\n');
        }
    }
}
