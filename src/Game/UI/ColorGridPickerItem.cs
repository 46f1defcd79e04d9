/*
 * Shows one color choice in a grid picker by tinting its button's target graphic, and raises the
 * selection event on click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
    public class ColorGridPickerItem : GridPickerExItem<Color>
    {
        public override void Initialize(Color color, bool selected)
        {
            var button = transform.Find<Button>("Button");
            button.targetGraphic.color = color;
            button.onClick.AddListener(() => RaiseSelectedEvent());
        }
    }
}
