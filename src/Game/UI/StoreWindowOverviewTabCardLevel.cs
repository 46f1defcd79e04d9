/*
 * Shows the city's population progress from the current demand level's population threshold to the
 * next level's threshold. Invalidate fills the level numbers, thresholds, progress bar and warning
 * marker. It runs on tab select and in Update whenever TimeHelper.OncePerTime returns true. An
 * optional debug tooltip on the progress bar lists per-level figures.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTabCardLevel : MonoBehaviour, IWindowTabSelectHandler
	{
		private CityDemand _demand;

		private Text _levelFromText;

		private Text _levelToText;

		private Text _populationFromText;

		private Text _populationToText;

		private ProgressBar _progress;

		private Transform _warningButton;

		public void Initialize(CityDemand demand)
		{
			_demand = demand;
			_levelFromText = transform.Find<Text>("Content/Top/From");
			_levelToText = transform.Find<Text>("Content/Top/To");
			_progress = transform.Find<ProgressBar>("Content/Progress");
			_populationFromText = transform.Find<Text>("Content/Bottom/From");
			_populationToText = transform.Find<Text>("Content/Bottom/To");
			_warningButton = transform.Find("Content/Top/Text/Warning");
			transform.Find<Text>("Content/Top/Text").text = S.DemandLevel.ToUpper();
			transform.Find<Text>("Content/Bottom/Text").text = S.RequiredPopulation.ToUpper();
			_warningButton.For(GetTooltip());
			AddDebugTooltip();
		}

		public void OnSelect()
		{
			Invalidate();
		}

		private void AddDebugTooltip()
		{
			if (DebugSettings.DemandLevelTooltip)
			{
				var stringBuilder = new System.Text.StringBuilder();
				int num = 0;
				// Lists levels 1 through 14, each with its demand, required population, and
				// increase over the previous level. Level 1 shows 0 for the increase. For example,
				// if level 2 needs 500 and level 3 needs 1200, level 3's line ends with "1200
				// (700)".
				for (int i = 1; i < 15; i++)
				{
					var population = num;
					num = _demand.GetPopulation(i);
					stringBuilder.AppendLine($"{i} [{_demand.GetDemand(i)}] {num} ({((i > 1) ? (num - population) : 0)})");
				}
				_progress.For(stringBuilder.ToString().Trim());
			}
		}

		private string GetTooltip()
		{
			return S.DemandCardStatsLevelTooltip.Format(Grade.High.GetDisplayString().ToUpper().Boldify());
		}

		private void Invalidate()
		{
			// The start threshold is clamped to at least 0 and the end to at least 1.
			// Mathf.InverseLerp then maps population into 0..1 and clamps values outside the
			// range. For example, a range of 1000 to 3000 with population 2000 gives 0.5.
			int from = System.Math.Max(_demand.GetPopulation(_demand.Level), 0);
			int to = System.Math.Max(_demand.GetPopulation(_demand.Level + 1), 1);
			_levelFromText.text = _demand.Level.ToString();
			_levelToText.text = (_demand.Level + 1).ToString();
			_populationFromText.text = StringHelper.Nicify(from);
			_populationToText.text = StringHelper.Nicify(to);
			_progress.Progress = Mathf.InverseLerp(from, to, _demand.City.Population);
			// The warning shows when the grade's underlying value is below 3. Its tooltip, built
			// once in Initialize, names the High grade.
			_warningButton.SetActive((int)_demand.SatisfactionGrade < 3);
		}

		private void Update()
		{
			if (TimeHelper.OncePerTime())
			{
				Invalidate();
			}
		}
	}
}
