using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    /// <summary>
    /// The wide button at the bottom of a window that carries its main action, such as "Got it",
    /// in the positive button colours.
    /// </summary>
    public class WindowPrimaryActionButton : UIControl
    {
        private readonly Action _onClick;
        private readonly string _text;

        public WindowPrimaryActionButton(string text, Action onClick)
        {
            _text = text;
            _onClick = onClick;
        }

        protected internal override Transform Initialize()
        {
            var button = Instantiate(R.UI.WindowPrimaryActionButton, null);
            var colors = UIColors.Solid.PrimaryActionButton.Positive;
            button.targetGraphic.color = colors.Background;
            var text = button.GetComponentInChildren<Text>();
            text.text = _text;
            text.color = colors.Foreground;
            button.onClick.AddListener(() => _onClick?.Invoke());
            ButtonHelper.Setup(button);
            return button.transform;
        }
    }
}
