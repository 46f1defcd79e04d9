/*
 * Defines the tutorial step for building a road depot. It shows a video, an intro line, three
 * instructions and a tip. The step completes as soon as BuildingManager reports that any RoadDepot
 * was built.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Localization;
using QuateRel.Tracks.Roads;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
    public class BuildGarageStep : TutorialStep
    {
        /// <summary>
        /// This is an expression-bodied property, so each read builds a new array. Localized
        /// strings and the depot's display name are looked up at that moment.
        /// </summary>
        public override IEnumerable<object> Contents => new object[]
        {
            new Video("base/getting_started_build_garage.mp4"),
            S.TutorialsGettingStartedBuildGarageStep,
            new UnorderedList(
                S.TutorialsGettingStartedBuildGarageStep1.Format(S.ToolbarRoads.ToString().Boldify(), S.ToolbarRoadsDepots.ToString().Boldify()),
                S.TutorialsGettingStartedBuildGarageStep2.Format(LocaleManager.Current.Locale.GetString("base/old.roaddepot#DisplayName").ToString().Boldify()),
                S.TutorialsGettingStartedBuildGarageStep3
                ),
            new Tip(TipType.Tip, S.TutorialsGettingStartedBuildGarageStep4)
        };

        public override string Title => S.TutorialsGettingStartedBuildGarageStepTitle;

		protected override void OnActivate()
        {
            // The step subscribes on activation and unsubscribes on deactivation, so buildings
            // count only while this step is active.
            BuildingManager.Current.BuildingBuilt += OnBuildingBuilt;
        }

        protected override void OnDeactivate()
        {
            BuildingManager.Current.BuildingBuilt -= OnBuildingBuilt;
        }

		private void OnBuildingBuilt(Building building)
		{
			if (building is RoadDepot)
			{
				Complete();
			}
		}
	}
}
