/*
 * Renders one action button on an overview card. Initialize sets the label and wires the click
 * callback. Each Invalidate asks the state provider whether the action is allowed and for its
 * secondary text, then sets the button's interactivity and the text colour from that answer.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class CityWindowOverviewTabCardAction : MonoBehaviour
  {
    private Button _button;
    private Text _secondaryText;
    private Func<CityWindowOverviewTabCardActionState> _stateProvider;

    public void Initialize(
      DisplayString text,
      Func<CityWindowOverviewTabCardActionState> stateProvider,
      Action callback)
    {
      this._stateProvider = stateProvider;
      this._button = this.transform.Find<Button>("Button");
      this.transform.Find<Text>("Button/Text").text = text.ToUpper();
      this._secondaryText = this.transform.Find<Text>("Button/SecondaryText");
      // The callback is wrapped in a lambda so a plain Action can serve as the button's click
      // listener.
      this._button.onClick.AddListener((UnityAction) (() => callback()));
    }

    public void Invalidate()
    {
      // The provider is called on every refresh, so it must be cheap and must not return null text
      // expectations beyond what Text accepts.
      CityWindowOverviewTabCardActionState overviewTabCardActionState = this._stateProvider();
      bool isActionAllowed = overviewTabCardActionState.IsActionAllowed;
      this._secondaryText.text = overviewTabCardActionState.SecondaryText;
      // The money colour shows that the action is allowed; the subtle colour shows that it is
      // blocked.
      this._secondaryText.color = isActionAllowed ? UIColors.Solid.MoneyText : UIColors.Solid.SubtleText;
      this._button.interactable = overviewTabCardActionState.IsActionAllowed;
    }
  }
}
