/*
 * Defines the tutorial step for placing a freight road station next to a mine. It shows a video,
 * text, three instructions and a tip. The step listens to BuildingBuilt while active and completes
 * when a new freight RoadStation has a Mine among its storage-network source nodes.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Localization;
using QuateRel.Tracks.Roads;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
    public class BuildStationNearMineStep : TutorialStep
    {
        public override IEnumerable<object> Contents => new object[]
        {
            new Video("base/getting_started_build_station_near_mine.mp4"),
            S.TutorialsGettingStartedBuildStationNearMineStep,
            new UnorderedList(
                S.TutorialsGettingStartedBuildStationNearMineStep1.Format(S.ToolbarRoads.ToString().Boldify(), S.ToolbarRoadsStations.ToString().Boldify()),
                S.TutorialsGettingStartedBuildStationNearMineStep2.Format(LocaleManager.Current.Locale.GetString("base/freight.roadstation#DisplayName").ToString().Boldify()),
                S.TutorialsGettingStartedBuildStationNearMineStep3
                ),
            new Tip(TipType.Tip, S.TutorialsGettingStartedBuildStationNearMineStep4)
        };

        public override string Title => S.TutorialsGettingStartedBuildStationNearMineStepTitle;

        protected override void OnActivate()
        {
            BuildingManager.Current.BuildingBuilt += OnBuildingBuilt;
        }

        protected override void OnDeactivate()
        {
            BuildingManager.Current.BuildingBuilt -= OnBuildingBuilt;
        }

        private void OnBuildingBuilt(Building building)
        {
            // Only freight road stations are considered. A passenger station next to a mine is
            // ignored.
            if (building is RoadStation roadStation && roadStation.SharedData.Freight)
            {
                // This step checks source nodes, while the customer step checks target nodes. This
                // is how a station that collects from the mine is told apart from one that
                // delivers to a store.
                var sourceNodes = StorageNetworkManager.Current.GetSourceNodes(roadStation);
                for (var i = 0; i < sourceNodes.Count; i++)
                {
                    if (!(sourceNodes[i] is Mine))
                    {
                        continue;
                    }
                    
                    // Completion happens on the first mine found, and the loop ends there.
                    Complete();
                    break;
                }
            }
        }
    }
}
