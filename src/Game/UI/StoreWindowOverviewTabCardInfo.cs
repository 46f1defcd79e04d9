/*
 * Shows supply against demand, stored count against capacity, and a warning mark that appears only
 * while the demand is oversupplied. Labels and both tooltips are built once in Initialize, so the
 * numbers inside the tooltips are not refreshed later. The value texts refresh on tab select, and
 * in Update whenever TimeHelper.OncePerTime returns true.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTabCardInfo : MonoBehaviour, IWindowTabSelectHandler
	{
		private Text _consumedText;

		private CityDemand _demand;

		private Text _inStorageText;

		private Text _warningButton;

		public void Initialize(CityDemand demand)
		{
			_demand = demand;
			transform.Find<Text>("Consumed/Label").text = S.DemandCardConsumed.ToUpper();
			_consumedText = transform.Find<Text>("Consumed/Value");
			transform.Find<Text>("Consumed/Label/Hint").For(GetConsumedTooltip());
			transform.Find<Text>("InStorage/Label").text = S.DemandCardInStorage.ToUpper();
			_inStorageText = transform.Find<Text>("InStorage/Value");
			_warningButton = transform.Find<Text>("InStorage/Label/Warning");
			_warningButton.color = DemandIndicatorWarning.BadColor;
			_warningButton.For(GetWarningTooltip());
		}

		public void OnSelect()
		{
			Invalidate();
		}

		private string GetConsumedTooltip()
		{
			return S.DemandCardConsumedTooltip.Format(_demand.DailyDemand.ToString().Boldify());
		}

		private string GetWarningTooltip()
		{
			return S.DemandCardWarningTooltip.Format(_demand.IsOversuppliedDays.ToString().Boldify());
		}

		private void Invalidate()
		{
			// Both values are fraction strings built from a pair of numbers, with the subtle text
			// color passed in for styling.
			_consumedText.text = StringHelper.FormatFractionString(_demand.Supply, _demand.Demand, UIColors.Solid.SubtleText);
			_inStorageText.text = StringHelper.FormatFractionString(_demand.Count, _demand.Capacity, UIColors.Solid.SubtleText);
			_warningButton.SetActive(_demand.IsOversupplied);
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
