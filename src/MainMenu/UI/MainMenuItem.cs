/*
 * A single menu row. Initialize finds the button and both labels by child path and wires the click
 * to whatever Action holds at click time. Text is shown upper-cased, and the secondary label hides
 * itself when its text is null. Update keeps the button interactable only while Action is set.
 * Initialize must run before Text or SecondaryText is assigned, because the setters use the
 * components it finds; MainMenuFrame.AddMenuItem follows this order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.MainMenu.UI
{
    public class MainMenuItem : MonoBehaviour
    {
        private Button _buttonComponent;
        private string _secondaryText;
        private Text _secondaryTextComponent;
        private string _text;
        private Text _textComponent;

        public Action Action { get; set; }

        [Localized]
        public string SecondaryText
        {
            get => _secondaryText;
            set {
                // The field starts as null, so assigning null first returns early and leaves the
                // label hidden, as Initialize left it.
                if (_secondaryText == value) {
                    return;
                }

                _secondaryText = value;

                if (_secondaryTextComponent.SetActive(value != null)) {
                    _secondaryTextComponent.text = value;
                }
            }
        }

        [Localized]
        public string Text
        {
            get => _text;
            set {
                // An unchanged value skips the label work. A null value hides the label, so the
                // ToUpper call below runs only on non-null text.
                if (_text == value) {
                    return;
                }

                _text = value;

                if (_textComponent.SetActive(value != null)) {
                    _textComponent.text = value.ToUpper();
                }
            }
        }

        public void Initialize()
        {
            _buttonComponent = transform.Find<Button>("Button");
            // Reads Action at click time, so Action can be set or replaced after Initialize.
            _buttonComponent.onClick.AddListener(() => Action?.Invoke());

            _textComponent = transform.Find<Text>("Text");
            _secondaryTextComponent = transform.Find<Text>("SecondaryText");
            // Hidden until a non-null SecondaryText arrives.
            _secondaryTextComponent.SetActive(false);

            Invalidate();
        }

        protected void Update()
        {
            Invalidate();
        }

        private void Invalidate()
        {
            // Re-evaluated every frame from Update, so clearing Action disables the button on the
            // next frame.
            _buttonComponent.interactable = Action != null;
        }
    }
}
