/*
 * A Button used for dialog actions that exposes its label text and its target graphic's colour,
 * and fades its child Text to half opacity while disabled and back to full opacity in every other
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Windows
{
    public class DialogButton : Button
    {
        #region Fields

        private Text _text;

        #endregion

        #region Properties

        public string Text
        {
            get => _text.text;
            set => _text.text = value;
        }

        public Color Background
        {
            get => targetGraphic.color;
            set => targetGraphic.color = value;
        }

        #endregion

        #region Overriden methods

        protected override void Awake()
        {
            base.Awake();
            // The label is cached once here; AddButton attaches the Text child after this
            // component is added.
            _text = GetComponentInChildren<Text>();
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            if (state == SelectionState.Disabled)
                CrossFadeAlpha(0.5f, instant);
            else
                CrossFadeAlpha(1f, instant);
        }

        #endregion

        #region Utility methods

        private void CrossFadeAlpha(float targetAlpha, bool instant)
        {
            // Looks the Text up on each transition instead of using the cached field, and does
            // nothing if none is present; instant changes use zero duration, others the ColorBlock
            // fade duration, ignoring time scale.
            GetComponentInChildren<Text>()?.CrossFadeAlpha(targetAlpha, instant ? 0f : colors.fadeDuration, true);
        }

        #endregion
    }
}
