/*
 * Base for centered milestone popups: subclasses supply the title and may override the accent
 * color, button text, icon and click behaviour. InitializeFrame fixes the window in place, gives
 * it DefaultPriority and instantiates the shared content. Prepare then fills that content from
 * these getters and shows an overlay for the window.
 */
using UnityEngine;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
    public abstract class MilestoneWindow : Window {
        /// <summary>
        /// Rule tooltips rank themselves one above this value.
        /// </summary>
        internal const int DefaultPriority = 5000;

        private MilestoneWindowContent _content;

        public abstract string GetTitle();

        public virtual Color GetAccentColor() {
            return Company.Current.Color;
        }

        public virtual string GetButtonText() {
            return S.GoalWindowActionButton;
        }

        public virtual FontIcon GetIcon() {
            return FontIcon.FaSolid("\uF058");
        }

        public virtual void OnButtonClick() {
            Close();
        }

        protected internal override void InitializeFrame() {
            base.InitializeFrame();

            Draggable = false;
            Priority = DefaultPriority;
            _content = Instantiate(R.Game.UI.MilestoneWindows.MilestoneWindowContent, Root);
        }

        protected override void Prepare() {
            base.Prepare();

            _content.Initialize(this);

            Overlay.ShowFor(this);
        }
    }
}
