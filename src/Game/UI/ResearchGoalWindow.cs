/*
 * Milestone window for a research goal, titled from the goal and otherwise using the base
 * defaults. ShowFor stores the goal before Show, because GetTitle reads it when the content is
 * filled.
 */
using UnityEngine;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
    public class ResearchGoalWindow : MilestoneWindow {
        public ResearchGoal Goal { get; private set; }

        public static ResearchGoalWindow ShowFor(ResearchGoal goal) {
            var window = UIManager.Current.CreateFrame<ResearchGoalWindow>(Anchoring.Center);
            window.Initialize(goal);
            window.Show();

            return window;
        }

        public override string GetTitle() {
            return Goal.Title;
        }

        private void Initialize(ResearchGoal goal) {
            Goal = goal;
        }
    }
}
