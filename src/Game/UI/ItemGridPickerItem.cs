/*
 * One item tile in a grid picker: shows the item's icon and tooltip, marks selection, and raises
 * the selected event on click. Its opacity, set through the button colors, signals selection
 * state.
 */
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class ItemGridPickerItem : GridPickerExItem<Item>
  {
    private const float DefaultAlpha = 0.55f;
    private Button _button;
    private bool _selected;

    public override void Initialize(Item item, bool selected)
    {
      this._selected = selected;
      this.transform.Find<RawImage>("Thumb").SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(item));
      this.transform.Find("Selected").SetActive(selected);
      this._button = this.transform.GetComponent<Button>();
      this._button.onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.RaiseSelectedEvent()));
      this.SetAlpha(this.GetDefaultAlpha());
      Tooltip.For(this.transform, (string) item.DisplayName).LockBelow(-40f);
    }

    public override void OnPointerEnterGrid()
    {
      if (this.GridPicker.HasSelection)
        return;
      // While the pointer is over a grid with no selection, a tile flagged selected stays opaque
      // and the others dim to 0.55.
      this.SetAlpha(this._selected ? 1f : DefaultAlpha);
    }

    public override void OnPointerExitGrid() => this.SetAlpha(this.GetDefaultAlpha());

    /// <summary>
    /// Example: with a selection in the grid, the selected tile gets 1 and the others 0.55. With no
    /// selection, every tile gets 1.
    /// </summary>
    private float GetDefaultAlpha() => !this.GridPicker.HasSelection || this._selected ? 1f : DefaultAlpha;

    private void SetAlpha(float alpha) => this._button.SetColors(new UnityEngine.Color?(UnityEngine.Color.white.WithAlpha(alpha)));
  }
}
