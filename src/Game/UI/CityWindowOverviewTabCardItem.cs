/*
 * Shows one labelled value on an overview card. It can also show a coloured delta from an optional
 * counter. The value text is pulled from a provider on each Invalidate. Without a counter, the
 * delta is always hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
  public class CityWindowOverviewTabCardItem : MonoBehaviour
  {
    private TimeSpanCounter<int> _deltaCounter;
    private Text _deltaText;
    private Func<string> _valueProvider;
    private Text _valueText;

    public void Initialize(
      DisplayString label,
      Func<string> valueProvider,
      TimeSpanCounter<int> deltaCounter = null)
    {
      this.transform.Find<Text>("Label").text = label.ToUpper();
      this._valueText = this.transform.Find<Text>("Value");
      this._deltaText = this.transform.Find<Text>("Value/Delta");
      this._valueProvider = valueProvider;
      this._deltaCounter = deltaCounter;
      if (deltaCounter != null)
      {
        // The tooltip uses the counter's day count, so the number it states matches the counter's
        // period.
        QuateRel.UI.Tooltip.For((Component) this._deltaText, S.CityWindowOverviewDeltaTooltip.Format(deltaCounter.Days));
        this._deltaText.gameObject.GetOrAddComponent<InfoTrigger>();
      }
    }

    public void Invalidate()
    {
      this._valueText.text = this._valueProvider();
      // A missing counter counts as a zero delta.
      int num = this._deltaCounter?.Sum(0) ?? 0;
      if (num != 0)
      {
        Color color = num < 0 ? UIColors.Solid.DeltaNegativeColor : UIColors.Solid.DeltaPositiveColor;
        string str = StringHelper.Nicify(num);
        // A positive sum gets a '+' prefix. A negative one is shown just as Nicify returns it. A
        // sum of zero hides the delta.
        this._deltaText.text = num < 0 ? str : "+" + str;
        this._deltaText.color = color;
        this._deltaText.SetActive(true);
      }
      else
        this._deltaText.SetActive(false);
    }
  }
}
