/*
 * Defines the tutorial step for buying a truck from a depot. It shows a video, text and four
 * instructions. While active, it watches VehicleManager changes and completes on the first Car
 * that is added.
 */
using System.Collections.Generic;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
    public class BuyTruckStep : TutorialStep
    {
        public override IEnumerable<object> Contents => new object[]
        {
            new Video("base/getting_started_buy_truck.mp4"),
            S.TutorialsGettingStartedBuyTruckStep,
            new UnorderedList(
                S.TutorialsGettingStartedBuyTruckStep1,
                S.TutorialsGettingStartedBuyTruckStep2.Format(S.DepotBuyButton.ToString().Boldify()),
                S.TutorialsGettingStartedBuyTruckStep3,
                S.TutorialsGettingStartedBuyTruckStep4
                )
        };

        public override string Title => S.TutorialsGettingStartedBuyTruckStepTitle;

        protected override void OnActivate()
        {
            // The step listens to the vehicle manager's Changed event rather than BuildingManager.
            // It unsubscribes on deactivation.
            VehicleManager.Current.Changed += OnVehiclesChanged;
        }

        protected override void OnDeactivate()
        {
            VehicleManager.Current.Changed -= OnVehiclesChanged;
        }

        private void OnVehiclesChanged(Vehicle vehicle, VehicleManagerChangedEventType eventType)
        {
            // Only Added events count. Other event types, and vehicles that are not a Car, leave
            // the step open.
            if (eventType == VehicleManagerChangedEventType.Added && vehicle is Car)
            {
                Complete();
            }
        }
    }
}
