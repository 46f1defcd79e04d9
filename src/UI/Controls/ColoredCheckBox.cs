using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
  /// <summary>
  /// Checkbox with fixed colours set on the prefab, such as the favourite star of builder items:
  /// CheckedColor while checked, UncheckedColor otherwise, turning CheckedColor on hover.
  /// </summary>
  [RequireComponent(typeof (ButtonEx))]
  public class ColoredCheckBox : CheckBoxBase
  {
    public Color CheckedColor = Color.white;
    public Color UncheckedColor = ColorHelper.FromHexString("cccccc");

    protected override ColorBlock GetCheckedButtonColors()
    {
      var colorBlock = ColorBlock.defaultColorBlock;
      colorBlock.normalColor = CheckedColor;
      colorBlock.highlightedColor = CheckedColor;
      colorBlock.pressedColor = CheckedColor;
      return colorBlock;
    }

    protected override ColorBlock GetUncheckedButtonColors()
    {
      var colorBlock = ColorBlock.defaultColorBlock;
      colorBlock.normalColor = UncheckedColor;
      colorBlock.highlightedColor = CheckedColor;
      colorBlock.pressedColor = CheckedColor;
      return colorBlock;
    }

    protected override void Invalidate()
    {
      base.Invalidate();
      CheckedGraphic.color = CheckedColor;
    }
  }
}
