/*
 * Sets the sibling Image's color from a color variable. When no variable is assigned, the image
 * keeps its current color.
 */
using UnityEngine.UI;
using QuateRel.Theming;

namespace QuateRel.Styling.Setters
{
  [UnityEngine.RequireComponent(typeof (Image))]
  public class ImageSetter : ComponentSetter<Image>
  {
    public ColorVariable Color;

    protected override void Apply(Image target)
    {
      if (!(this.Color != null))
        return;
      target.color = this.Color.Value;
    }
  }
}
