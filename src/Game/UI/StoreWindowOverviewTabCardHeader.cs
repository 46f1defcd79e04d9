/*
 * Shows the item thumbnail, name, satisfaction grade, price and price change for one demand.
 * Initialize caches the child elements, wires the thumbnail button and the tooltips, and runs a
 * first Invalidate. Invalidate runs again every frame and on tab select. Each block rewrites its
 * texts only when Helper.Set reports true for its cached nullable copy, and the copies start out
 * null.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTabCardHeader : MonoBehaviour, IWindowTabSelectHandler
	{
		private Panel _deltaBackground;

		private Text _deltaText;

		private CityDemand _demand;

		private Graphic _gradeGraphic;

		private Text _gradeText;

		private TooltipTarget _gradeTooltipTarget;

		private double? _price;

		private double? _priceDelta;

		private Text _priceText;

		private float? _satisfaction;

		private Grade? _satisfactionGrade;

		public void Initialize(CityDemand demand)
		{
			_demand = demand;
			transform.Find<RawImage>("ThumbWrapper/Thumb").SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(demand.Item));
			var button = transform.Find<Button>("ThumbWrapper/Button");
			button.onClick.AddListener(OnThumbClick);
			button.For(S.DemandCardClickToRevealOriginTooltip);
			transform.Find<Text>("Content/Row/NameWrapper/Mask/Name").text = demand.Item.DisplayName.ToUpper();
			_gradeGraphic = transform.Find<Graphic>("Content/Row/Grade");
			_gradeTooltipTarget = _gradeGraphic.For(string.Empty);
			_gradeText = transform.Find<Text>("Content/Row/Grade/Text");
			_priceText = transform.Find<Text>("Content/Price/Value");
			_deltaBackground = transform.Find<Panel>("Content/Price/Delta/");
			_deltaBackground.For(S.DemandCardPriceDeltaTooltip.Format(demand.PriceDeltaDays));
			_deltaText = transform.Find<Text>("Content/Price/Delta/Value");
			Invalidate();
		}

		public void Invalidate()
		{
			// The non-short-circuiting | makes both Helper.Set calls run every time, so both
			// cached grade values stay current even when the first reports a change.
			if (Helper.Set(ref _satisfactionGrade, _demand.SatisfactionGrade) | Helper.Set(ref _satisfaction, _demand.Satisfaction))
			{
				var grade = _demand.SatisfactionGrade;
				_gradeGraphic.color = grade.GetColor();
				_gradeText.text = grade.GetDisplayString().ToUpper();
				_gradeTooltipTarget.Title = $"{_demand.SatisfactionGrade.GetDisplayString().ToUpper()} "
				                            + $"<color=#999>{_demand.Satisfaction.ToPercentString()}</color>";
				_gradeTooltipTarget.Text = S.DemandCardGradeTooltip;
			}

			if (Helper.Set(ref _price, _demand.Price))
			{
				_priceText.text = UIFormat.Money.Format(_demand.Price);
			}

			if (Helper.Set(ref _priceDelta, _demand.PriceDelta))
			{
				// A negative delta takes the negative color and keeps its own sign. Zero or a
				// positive delta takes the positive color and a "+" prefix. The background uses
				// the same color at 0.1 alpha and is hidden when the delta is exactly zero.
				var color = _demand.PriceDelta < 0
					? UIColors.Solid.DeltaNegativeColor
					: UIColors.Solid.DeltaPositiveColor;
				var str = UIFormat.Money.Format(_demand.PriceDelta);
				_deltaText.text = _demand.PriceDelta < 0 ? str : "+" + str;
				_deltaText.color = color;
				_deltaBackground.color = color.WithAlpha(0.1f);
				_deltaBackground.gameObject.SetActive(_demand.PriceDelta != 0.0);
			}
		}

		public void OnSelect()
		{
			Invalidate();
		}

		private void OnThumbClick()
		{
			// Clicking the thumbnail reveals the demanded item at the store's origin.
			_demand.Item.Reveal(_demand.Store.Origin);
		}

		private void Update()
		{
			Invalidate();
		}
	}
}
