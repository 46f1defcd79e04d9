/*
 * Asks the user for a line of text under a message. ShowFor creates the frame through UIManager,
 * fills message, value and validation through Initialize, then shows it, and OnShow puts keyboard
 * focus in the field. The OK button runs the optional Validator: an error message hides this
 * dialog, shows the message and reshows this dialog when that one closes; otherwise the entered
 * text goes to the positive action and the dialog closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Windows
{
    public class InputDialog : DialogBase
    {
        #region Fields

        private Text _text;

        #endregion

        #region Properties

        public int CharacterLimit
        {
            get => InputField.characterLimit;
            set => InputField.characterLimit = value;
        }

        public InputField InputField { get; private set; }

        public string InputFieldValue
        {
            get => InputField.text;
            set => InputField.text = value;
        }

        public DialogButton PrimaryButton { get; private set; }

        public string Text
        {
            get => _text.text;
            set => _text.text = value;
        }

        /// <summary>
        /// Returns null when the value is accepted, or the message to show when it is rejected.
        /// </summary>
        public Func<string, string> Validator { get; set; }

        #endregion

        #region Methods

        public static InputDialog ShowFor(string message, string value,
            InputField.CharacterValidation characterValidation, Action<string> positiveAction)
        {
            var dialog = UIManager.Current.CreateFrame<InputDialog>(Anchoring.Center);
            dialog.Initialize(message, value, characterValidation, positiveAction);
            dialog.Show();
            return dialog;
        }

        public static InputDialog ShowFor(string message, string value, Action<string> positiveAction)
        {
            return ShowFor(message, value, InputField.CharacterValidation.None, positiveAction);
        }

        #endregion

        #region Overriden methods

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            // Added before the input field prefab, so the message sits above the field.
            _text = LayoutHelper.AddUIChild(ContentContainer.transform, "").AddComponent<Text>();
            _text.color = Color.black;
            _text.font = R.Fonts.OpenSans.OpenSansLight;
            _text.fontSize = 13;

            var inputTransform =
                Instantiate(R.UI.InputDialogInputField, ContentContainer.transform).transform;
            InputField = inputTransform.Find<InputField>("InputField");

            // Overrides the 284 minimum set by DialogBase.
            MinWidth = 350;
        }

        #endregion

        #region Utility methods

        protected void Initialize(string message, string value, InputField.CharacterValidation characterValidation,
            Action<string> positiveAction)
        {
            Text = message;
            InputFieldValue = value;
            InputField.characterValidation = characterValidation;
            // Reset to 100 on every Initialize; set CharacterLimit after ShowFor to change it.
            InputField.characterLimit = 100;
            // closeOnClick is false so the handler alone decides whether to close, which keeps the
            // dialog alive when validation fails.
            PrimaryButton = AddPositiveButton(S.Ok, () =>
            {
                var inputValue = InputFieldValue;
                var errorMessage = Validator?.Invoke(inputValue);
                if (errorMessage != null)
                {
                    Hide();
                    // The dialog is only hidden, so the entered text survives and OnShow refocuses
                    // the field when it returns.
                    Dialog.ShowMessage(errorMessage).Closed += () => Show();
                    return;
                }

                positiveAction(InputFieldValue);
                Close();
            }, false);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Selecting and then activating the field lets typing go straight into it without a
            // click.
            InputField.Select();
            InputField.ActivateInputField();
        }

        #endregion
    }
}
