/*
 * Defines the opening tutorial step. It shows a welcome line and a tip that names the Tutorials
 * control, and completes as soon as it is activated.
 */
using System.Collections.Generic;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
	public class WelcomeStep : TutorialStep
	{
		public override IEnumerable<object> Contents
		{
			get
            { 
				yield return S.TutorialsGettingStartedWelcomeStep;
                yield return new Tip(TipType.Tip, S.TutorialsGettingStartedWelcomeStep1.Format(S.Tutorials.ToString().Boldify()));
            }
		}

		public override string Title => S.TutorialsGettingStartedWelcomeStepTitle;

		protected override void OnActivate()
		{
			this.Complete();
		}
	}
}
