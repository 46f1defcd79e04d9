/*
 * Defines the milestone window for losing. It overrides the base's accent color, button text, icon
 * and title, and keeps the default close-on-click button. Spawn creates it as a centered frame and
 * shows it at once.
 */
using UnityEngine;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
    public class LoosingWindow : MilestoneWindow {
        public static LoosingWindow Spawn() {
            var window = UIManager.Current.CreateFrame<LoosingWindow>(Anchoring.Center);
            window.Show();

            return window;
        }

        public override Color GetAccentColor() {
            return ColorHelper.FromHexString("3a3a3a");
        }

        public override string GetButtonText() {
            return S.LoosingWindowPrimaryButton;
        }

        public override FontIcon GetIcon() {
            return FontIcon.FaSolid("\uF714");
        }

        public override string GetTitle() {
            return S.LoosingWindowTitle;
        }
    }
}
