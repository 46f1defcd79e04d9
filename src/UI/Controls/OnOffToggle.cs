/*
 * Shows a Toggle bound to externally provided state: after Initialize, every Update pulls the
 * state from the provider and sets isOn, x scale and target-graphic color. Before Initialize,
 * ForceInvalidate does nothing, and Initialize throws if called twice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls {
    [RequireComponent(typeof(Text))]
    [RequireComponent(typeof(Toggle))]
    public class OnOffToggle : MonoBehaviour {
        public Color DisabledColor = ColorHelper.FromHexString("ff0000");
        public Color EnabledColor = ColorHelper.FromHexString("96ff00");
        private Func<Color?> _colorProvider;
        private bool _initialized;
        private Func<bool> _stateProvider;
        private Toggle _toggle;

        public bool Interactable {
            get => Toggle.interactable;
            set => Toggle.interactable = value;
        }

        private Toggle Toggle => _toggle ? _toggle : _toggle = GetComponent<Toggle>();

        public void ForceInvalidate() {
            if (!_initialized) {
                return;
            }

            var value = _stateProvider();
            Toggle.isOn = value;
            // Off mirrors the toggle horizontally with scale -1.
            Toggle.transform.localScale = new Vector3(value ? 1 : -1, 1f, 1f);
            // A non-null color from the color provider overrides the on/off colors.
            Toggle.targetGraphic.color = _colorProvider?.Invoke() ?? (value ? EnabledColor : DisabledColor);
        }

        public void Initialize(Action<bool> onValueChanged, Func<bool> valueProvider,
            Func<Color?> colorProvider = null) {
            if (_initialized) {
                throw new InvalidOperationException("Already initialized.");
            }

            _initialized = true;
            _stateProvider = valueProvider;
            _colorProvider = colorProvider;
            if (onValueChanged != null) {
                // User clicks are forwarded, but the next Update re-reads the provider, so the
                // shown state follows the provider rather than the click.
                Toggle.onValueChanged.AddListener(value => onValueChanged(value));
            }
        }

        private void Update() {
            ForceInvalidate();
        }
    }
}
