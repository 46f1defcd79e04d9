/*
 * One row of the visibility popup: it polls its getter every frame and recolors two toggle
 * graphics when the value changes. Its toggle methods flip one flag and pass the result to the
 * setter. The redraw after a toggle therefore happens on the next Update, when the getter returns
 * the new value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VisibilitySettingsPopupItem : MonoBehaviour
    {
        public Text Icon;
        public Text NameText;
        public Graphic CommonVisibilityToggle;
        public Graphic AltVisibilityToggle;

        public void Initialize(FontIcon icon, string name, Func<VisibilitySettingValue> getter, Action<VisibilitySettingValue> setter)
        {
            Icon.SetFontIcon(icon);
            NameText.text = name;
            _getter = getter;
            _setter = setter;
        }

        private Func<VisibilitySettingValue> _getter;
        private Action<VisibilitySettingValue> _setter;

        /// <summary>
        /// Flips the Common flag of the last value seen in Update; _previousValue.Value needs
        /// Update to have run at least once, otherwise it holds no value.
        /// </summary>
        public void ToggleCommonVisibility()
        {
            _setter(_previousValue.Value ^ VisibilitySettingValue.Common);
            Manager<SoundManager>.Current.PlayOnce(R.Audio.SoftClick);
        }

        public void ToggleAltVisibility()
        {
            _setter(_previousValue.Value ^ VisibilitySettingValue.Alt);
            Manager<SoundManager>.Current.PlayOnce(R.Audio.SoftClick);
        }

        private VisibilitySettingValue? _previousValue;

        public void Update()
        {
            VisibilitySettingValue value = _getter();
            // _previousValue starts null, so the first Update always draws both toggles; after
            // that only a changed value repaints them.
            if (_previousValue != value)
            {
                GoToState(CommonVisibilityToggle, (value & VisibilitySettingValue.Common) == VisibilitySettingValue.Common);
                GoToState(AltVisibilityToggle, (value & VisibilitySettingValue.Alt) == VisibilitySettingValue.Alt);
                _previousValue = value;
            }
        }

        private void GoToState(Graphic target, bool state)
        {
            // A set flag shows the highlight color, a cleared one white.
            var color = state ? (Color)ColorHelper.FromHexString("8fff00") : Color.white;
            target.color = color;
        }
    }
}
