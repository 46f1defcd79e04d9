/*
 * Applies font, size and alignment to the sibling Text from theme variables. Any variable left
 * unset leaves the matching property unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Theming;

namespace QuateRel.Styling.Setters
{
  [UnityEngine.RequireComponent(typeof (Text))]
  public class TextSetter : ComponentSetter<Text>
  {
    public FontStyleVariable FontStyle;
    public FontVariable Font;
    public IntVariable FontSize;
    public TextAnchorVariable Alignment;

    protected override void Apply(Text target)
    {
      // A font style variable sets up to three properties at once, and each of its parts is
      // optional.
      if (this.FontStyle != null)
      {
        if (this.FontStyle.Font != null)
          target.font = this.FontStyle.Font.Value;
        if (this.FontStyle.FontSize != null)
          target.fontSize = this.FontStyle.FontSize.Value;
        if (this.FontStyle.Alignment != null)
          target.alignment = this.FontStyle.Alignment.Value;
      }
      // The separate variables are applied after the font style, so each one overrides the
      // matching value that came from the style.
      if (this.Font != null)
        target.font = this.Font.Value;
      if (this.FontSize != null)
        target.fontSize = this.FontSize.Value;
      if (!(this.Alignment != null))
        return;
      target.alignment = this.Alignment.Value;
    }
  }
}
