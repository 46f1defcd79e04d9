/*
 * Shows the company's money each frame, but rewrites the text and background only when the amount
 * changes: red at zero or below, amber below 10,000, and the normal money color otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI {
  public class MoneyIndicator : MonoBehaviour {
    private static readonly Color WarningColor = ColorHelper.FromHexString("ffd12b");
    public Graphic Background;

    public Text Text;

    private double _money;

    public void Update() {
      var currentMoney = _money;
      _money = Company.Current.Money;

      if (_money != currentMoney) {
        Text.text = UIFormat.Money.Format(_money);
        var color = _money < 10000 ? (_money <= 0 ? Color.red : WarningColor) : GameColors.MoneyColor;
        Background.color = color;
      }
    }
  }
}
