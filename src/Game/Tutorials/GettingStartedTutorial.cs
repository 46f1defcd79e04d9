/*
 * Defines the getting-started tutorial: its title, its description, and ten steps in array order,
 * from welcome through camera, mine, stations, road, garage, truck purchase and setup, to the
 * final step.
 */
using System.Collections.Generic;
using QuateRel.Game.Tutorials.GettingStarted;

namespace QuateRel.Game.Tutorials
{
    public class GettingStartedTutorial : Tutorial
    {
        public override DisplayString Description => S.TutorialsGettingStartedGettingStartedTutorialDescription;
        
        public override DisplayString Title => S.TutorialsGettingStartedGettingStartedTutorialTitle;
        
        /// <summary>
        /// Each read of Steps creates new step instances. Step state, such as the road counter or
        /// the camera flags, lives in whichever instances the caller keeps.
        /// </summary>
        protected override IEnumerable<TutorialStep> Steps => new TutorialStep[]{
            new WelcomeStep(),
            new CameraControlsStep(),
            new BuildMineStep(),
            new BuildStationNearMineStep(),
            new BuildStationNearCustomerStep(),
            new ConnectStationsWithRoadStep(),
            new BuildGarageStep(),
            new BuyTruckStep(),
            new SetupTruckStep(),
            new FinalStep()};
    }
}
