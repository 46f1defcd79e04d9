/*
 * Defines the tutorial step for placing a freight road station that delivers to a store. It is
 * built the same way as the other building steps: content plus a BuildingBuilt subscription that
 * lasts while the step is active. The step completes only when the new station is a freight
 * station and one of its storage-network target nodes is a Store.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Localization;
using QuateRel.Tracks.Roads;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
    public class BuildStationNearCustomerStep : TutorialStep
    {
        public override IEnumerable<object> Contents => new object[]
        {
            new Video("base/getting_started_build_station_near_customer.mp4"),
            S.TutorialsGettingStartedBuildStationNearCustomerStep,
            S.TutorialsGettingStartedBuildStationNearCustomerStep1,
            new UnorderedList(
                S.TutorialsGettingStartedBuildStationNearCustomerStep2.Format(S.ToolbarRoads.ToString().Boldify(), S.ToolbarRoadsStations.ToString().Boldify()),
                S.TutorialsGettingStartedBuildStationNearCustomerStep3.Format(LocaleManager.Current.Locale.GetString("base/freight.roadstation#DisplayName").ToString().Boldify()),
                S.TutorialsGettingStartedBuildStationNearCustomerStep4
                ),
            new Tip(TipType.Tip, S.TutorialsGettingStartedBuildStationNearCustomerStep5.Format(Manager<Settings>.Current.RotateKey.ToString().Boldify()))
        };

        public override string Title => S.TutorialsGettingStartedBuildStationNearCustomerStepTitle;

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
            // Non-freight stations, and buildings that are not a RoadStation, are ignored.
            if (building is RoadStation roadStation && roadStation.SharedData.Freight)
            {
                // The station's target nodes from StorageNetworkManager are scanned for a Store.
                var targetNodes = StorageNetworkManager.Current.GetTargetNodes(roadStation);
                // A station with no target nodes, or only non-store ones, does not complete the
                // step, but a later station still can.
                for (var i = 0; i < targetNodes.Count; i++)
                {
                    if (!(targetNodes[i] is Buildings.Store))
                    {
                        continue;
                    }
                    
                    Complete();
                    // The loop stops at the first store found, so Complete is called at most once
                    // per station.
                    break;
                }
            }
        }
    }
}
