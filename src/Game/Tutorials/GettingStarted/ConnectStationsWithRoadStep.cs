/*
 * Defines the tutorial step for connecting the stations with a road. It shows a video, text, four
 * instructions, and a tip that names Escape and the right mouse button. While active, it counts
 * road pieces added to the company. The step completes after more than ten of them.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Localization;
using QuateRel.Tracks.Roads;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
	public class ConnectStationsWithRoadStep : TutorialStep
	{
		/// <summary>
		/// This count is not reset on deactivation, so roads placed during an earlier activation of
		/// the same instance still count.
		/// </summary>
		private int _counter;

		/// <summary>
		/// The content is an iterator, so it is rebuilt lazily each time it is enumerated.
		/// </summary>
		public override IEnumerable<object> Contents
		{
			get
			{
				yield return new Video("base/getting_started_connect_stations_with_road.mp4");
				yield return S.TutorialsGettingStartedConnectStationsWithRoadStep;
				yield return new UnorderedList(
						S.TutorialsGettingStartedConnectStationsWithRoadStep1.Format(S.ToolbarRoads.ToString().Boldify(), S.ToolbarRoadsBuild.ToString().Boldify()), 
						S.TutorialsGettingStartedConnectStationsWithRoadStep2.Format(LocaleManager.Current.Locale.GetString("base/regular.road#DisplayName").ToString().Boldify()), 
						S.TutorialsGettingStartedConnectStationsWithRoadStep3, 
						S.TutorialsGettingStartedConnectStationsWithRoadStep4
				);
				yield return new Tip(TipType.Tip, S.TutorialsGettingStartedConnectStationsWithRoadStep5.Format(new Hotkey(KeyCode.Escape).ToString().Boldify(), S.KeyRmb.ToString().Boldify()));
			}
		}

		public override string Title => S.TutorialsGettingStartedConnectStationsWithRoadStepTitle;

		protected override void OnActivate()
		{
			Company.Current.BuildingAdded += this.OnBuildingAddedToCompany;
		}

		protected override void OnDeactivate()
		{
			Company.Current.BuildingAdded -= this.OnBuildingAddedToCompany;
		}

		private void OnBuildingAddedToCompany(Building building)
		{
			// Only Road buildings with no Parent are counted. Roads that have a parent building
			// add nothing.
			if (building is Road && building.Parent == null)
			{
				this._counter++;
				// The count must exceed 10, so the eleventh qualifying road completes the step.
				// Every road after that calls Complete again.
				if (this._counter > 10)
				{
					this.Complete();
				}
			}
		}
	}
}
