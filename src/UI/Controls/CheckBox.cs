/*
 * Specializes CheckBoxBase so the unchecked button's highlight and pressed colors and the checked
 * graphic's tint follow the current company's color. While enabled, it listens for color changes
 * on the company it saw in OnEnable and re-runs Invalidate when one arrives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
  [RequireComponent(typeof (ButtonEx))]
  public class CheckBox : CheckBoxBase
  {
    protected override ColorBlock GetCheckedButtonColors()
    {
      return ColorBlock.defaultColorBlock;
    }

    protected override ColorBlock GetUncheckedButtonColors()
    {
      // The normal color is a fixed hex value. The highlight and pressed colors take the accent,
      // so hovering previews the accent.
      var accentColor = GetAccentColor();
      var defaultColorBlock = ColorBlock.defaultColorBlock;
      defaultColorBlock.normalColor = ColorHelper.FromHexString("cccccc");
      defaultColorBlock.highlightedColor = accentColor;
      defaultColorBlock.pressedColor = accentColor;
      return defaultColorBlock;
    }

    protected override void Invalidate()
    {
      base.Invalidate();
      // The check mark's tint follows the company color, which is read fresh on every Invalidate.
      CheckedGraphic.color = GetAccentColor();
    }

    protected override void OnDisable()
    {
      // Unsubscribes from the stored company, not from Company.Current, so the handler is removed
      // from the same instance it was added to even if the current company has changed since.
      _company.ColorChanged -= OnCompanyColorChanged;
    }

    protected override void OnEnable()
    {
      base.OnEnable();
      Company.Current.ColorChanged += OnCompanyColorChanged;
      _company = Company.Current;
    }

    private Color GetAccentColor()
    {
      return Company.Current.Color;
    }

    private void OnCompanyColorChanged()
    {
      Invalidate();
    }

    private Company _company;
  }
}
