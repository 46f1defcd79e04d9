/*
 * Defines the tutorial step for building a mine. It shows a video, an intro line, three
 * instructions and a tip. The step completes when BuildingManager reports that any Mine was built.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Localization;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
    public class BuildMineStep : TutorialStep
    {
        /// <summary>
        /// A new array is built on every read. The tip is formatted with the rotate hotkey as it is
        /// set at that moment, so a rebound key shows up the next time the content is read.
        /// </summary>
        public override IEnumerable<object> Contents => new object[]
        {
            new Video("base/getting_started_build_mine.mp4"),
            S.TutorialsGettingStartedBuildMineStep,
            new UnorderedList(
                S.TutorialsGettingStartedBuildMineStep1.Format(S.ToolbarIndustry.ToString().Boldify(), S.ToolbarIndustryMining.ToString().Boldify()),
                S.TutorialsGettingStartedBuildMineStep2.Format(LocaleManager.Current.Locale.GetString("base/coal.mine#DisplayName").ToString().Boldify()),
                S.TutorialsGettingStartedBuildMineStep3
                ),
            new Tip(TipType.Tip, S.TutorialsGettingStartedBuildMineStep4.Format(Manager<Settings>.Current.RotateKey.ToString().Boldify()))
        };

        public override string Title => S.TutorialsGettingStartedBuildMineStepTitle;

        protected override void OnActivate()
        {
            // The handler is attached only between activation and deactivation, so a mine built
            // earlier does not complete this step.
            BuildingManager.Current.BuildingBuilt += OnBuildingBuilt;
        }

        protected override void OnDeactivate()
        {
            BuildingManager.Current.BuildingBuilt -= OnBuildingBuilt;
        }

        private void OnBuildingBuilt(Building building)
        {
            if (building is Mine)
            {
                Complete();
            }
        }
    }
}
