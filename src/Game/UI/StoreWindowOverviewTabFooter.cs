/*
 * Shows a footer button that lets the player pay the demand's fund price. Initialize wires the
 * texts and the click handler. Each frame, Update checks whether the company can afford the price,
 * sets the button's interactability, recolors every text, and shows the price, with a
 * not-enough-money note appended when it is unaffordable. The days-left line is rebuilt only when
 * DaysToClosing differs from the cached value.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Cities;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class StoreWindowOverviewTabFooter : MonoBehaviour
    {
	    public void Initialize(StoreWindow window)
	    {
		    _demand = window.Demand;
		    _button = transform.Find<Button>("Button");
		    _iconText = transform.Find<Text>("Button/Icon");
		    _priceText = transform.Find<Text>("Button/Group/Price");
		    _actionText = transform.Find<Text>("Button/Group/Label");
		    _priceText = transform.Find<Text>("Button/Group/Price");
		    _infoText = transform.Find<Text>("Button/Group/Info");
		    _actionText.text = GetActionText().ToUpper();
        	_button.onClick.AddListener(delegate
        	{
        		// Unity does not fire onClick while the button is not interactable, and Update
        		// clears interactability whenever HasEnoughMoney fails.
        		this.DoAction();
        	});
        	transform.Find<Text>("Button/Group/Label").text = S.PreventBusinessFromClosing.ToUpper();
	    }

	    private bool CanDoAction(out string priceText)
	    {
		    double num = _demand.FundPrice;
		    if (!Company.Current.HasEnoughMoney(num))
		    {
			    // When unaffordable, the price text reads "<price> - <not enough money text>".
			    priceText = string.Format("{0} - {1}", UIFormat.Money.Format(num), S.NotEnoughMoney);
			    return false;
		    }
		    priceText = UIFormat.Money.Format(num);
		    return true;
	    }

	    private void DoAction()
	    {
		    // The fund price is deducted first, then the demand is funded, then the coin sound
		    // plays.
		    Company.Current.AddMoney(-_demand.FundPrice, BudgetItem.Other, true);
		    _demand.Fund();
		    Manager<SoundManager>.Current.PlayOnce(new Sound
		    {
			    Clip = R.Audio.Raw.Coins
		    });
	    }

	    private string GetActionText()
	    {
		    return S.PreventBusinessFromClosing;
	    }

	    private void Update()
	    {
		    bool flag = this.CanDoAction(out string text);
		    _button.interactable = flag;
		    // The icon shows only while its text is non-empty.
		    _iconText.SetActive(!string.IsNullOrEmpty(_iconText.text));
		    _iconText.color = (flag ? StoreWindowOverviewTabFooter.EnabledTextColor : StoreWindowOverviewTabFooter.DisabledTextColor);
		    _actionText.color = (flag ? StoreWindowOverviewTabFooter.EnabledTextColor : StoreWindowOverviewTabFooter.DisabledTextColor);
		    _priceText.color = (flag ? StoreWindowOverviewTabFooter.EnabledTextColor : StoreWindowOverviewTabFooter.DisabledTextColor);
		    _priceText.text = text;
		    // When the action is available, the info line uses half-alpha white so it reads dimmer
		    // than the other texts.
		    _infoText.color = (flag ? StoreWindowOverviewTabFooter.EnabledTextColor.MultiplyAlpha(0.5f) : StoreWindowOverviewTabFooter.DisabledTextColor);
		    if (this._daysToClosing != _demand.DaysToClosing)
		    {
			    this._daysToClosing = _demand.DaysToClosing;
			    _infoText.text = StringHelper.Format(S.PreventBusinessFromClosingDaysLeft.ToUpper(), _demand.DaysToClosing);
		    }
	    }

	    private CityDemand _demand;

	    private Button _button;

	    private Text _iconText;

	    private Text _priceText;

	    private Text _actionText;

	    private Text _infoText;

	    /// <summary>
	    /// Starts at -1 so the first Update writes the days-left text, unless DaysToClosing is
	    /// itself -1.
	    /// </summary>
	    private int _daysToClosing = -1;

	    protected static readonly Color DisabledTextColor = Color.black.WithAlpha(0.5f);

	    protected static readonly Color EnabledTextColor = Color.white;
    }
}
