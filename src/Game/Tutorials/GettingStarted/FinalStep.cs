/*
 * Defines the closing tutorial step. It shows four lines of text, one of which names the company,
 * and completes as soon as it is activated.
 */
using System.Collections.Generic;

namespace QuateRel.Game.Tutorials.GettingStarted
{
	public class FinalStep : TutorialStep
	{
		public override IEnumerable<object> Contents
		{
		    get
			{
                yield return S.TutorialsGettingStartedFinalStep;
                yield return S.TutorialsGettingStartedFinalStep1;
                // Spaces in the company name become no-break spaces, so the bold name is not
                // wrapped across lines.
                yield return S.TutorialsGettingStartedFinalStep2.Format(Company.Current.Name.Replace(" ", "\u00A0").Boldify());
                yield return S.TutorialsGettingStartedFinalStep3;
			}
		}

        public override string Title => S.TutorialsGettingStartedFinalStepTitle;

		protected override void OnActivate()
		{
			this.Complete();
		}
	}
}
