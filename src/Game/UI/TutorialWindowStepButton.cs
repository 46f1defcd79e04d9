using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Numbered button of one tutorial step in the tutorial window's header. The current step
    /// shows in the company colour, completed steps in green, steps not reached yet in grey and
    /// unclickable.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class TutorialWindowStepButton : MonoBehaviour
    {
        private static readonly Color NotReachedColor = ColorHelper.FromHexString("00000033");

        private Button _button;
        private Text _text;

        public void Initialize(int stepIndex, Action onClick)
        {
            _button = GetComponent<Button>();
            _text = transform.Find<Text>("Text");
            _text.text = (stepIndex + 1).ToString();
            _button.onClick.AddListener(() => onClick());
            ButtonHelper.Setup(_button);
        }

        public void SetState(bool current, bool completed, bool reachable)
        {
            var background = current
                ? Company.Current.Color
                : completed
                    ? UIColors.Solid.PositiveText
                    : NotReachedColor;
            _button.targetGraphic.color = background;
            _text.color = ColorHelper.GetContrastForegroundColor(background, 0.3f);
            _button.interactable = reachable && !current;
        }
    }
}
