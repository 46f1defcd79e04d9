/*
 * Defines the tutorial step for giving the truck a schedule. It shows a video, six instructions
 * and a tip with the multiple-mode hotkey. Instead of listening to an event, it polls every update
 * and completes once any vehicle is enabled.
 */
using System.Collections.Generic;
using QuateRel.Tracks;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
	public class SetupTruckStep : TutorialStep
	{
		public override IEnumerable<object> Contents
		{
			get
			{
				yield return new Video("base/getting_started_setup_truck.mp4");
				yield return S.TutorialsGettingStartedSetupTruckStep;
				yield return new UnorderedList(
				    S.TutorialsGettingStartedSetupTruckStep1, 
				    S.TutorialsGettingStartedSetupTruckStep2.Format(string.Format("+ {0}", S.VehicleWindowScheduleAddStop).Boldify()),
				    S.TutorialsGettingStartedSetupTruckStep3.Format(S.Load.ToString().Boldify()), 
				    S.TutorialsGettingStartedSetupTruckStep4.Format(string.Format("+ {0}", S.VehicleWindowScheduleAddStop).Boldify(), S.Unload.ToString().Boldify()),
				    S.TutorialsGettingStartedSetupTruckStep5.Format(S.Ok.ToUpper().Boldify()),
				    S.TutorialsGettingStartedSetupTruckStep6.Format(S.Ok.ToUpper().Boldify()));
				yield return new Tip(TipType.Tip, S.TutorialsGettingStartedSetupTruckStep9.Format(Manager<Settings>.Current.MultipleModeKey.ToString().Boldify()));
			}
		}

        public override string Title => S.TutorialsGettingStartedSetupTruckStepTitle;

		protected override void OnUpdate()
		{
			// All vehicles are checked, not only the one bought in the previous step. Any enabled
			// vehicle is enough.
			foreach (Vehicle vehicle in VehicleManager.Current.GetAll())
			{
				if (vehicle.IsEnabled)
				{
					this.Complete();
					// Stopping at the first enabled vehicle keeps the scan short. The step still
					// checks again on every later update.
					break;
				}
			}
		}
	}
}
