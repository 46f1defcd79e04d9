/*
 * Styles a Selectable and plays its interface sounds. Apply overwrites the colors named in a
 * color-block variable. The pointer handlers play hover and click sounds through the sound
 * manager. Awake caches the selectable, and both pointer handlers read that cached value.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Theming;

namespace QuateRel.Styling.Setters
{
  public abstract class SelectableSetter<T> : 
    ComponentSetter<T>,
    IPointerClickHandler,
    IEventSystemHandler,
    IPointerEnterHandler where T : Selectable
  {
    private T _selectable;
    public ColorBlockVariable Colors;
    public SoundVariable HoverAudio;
    public SoundVariable ClickAudio;
    public SoundVariable DisabledClickAudio;

    public void Awake() => this._selectable = this.GetComponent<T>();

    public void OnPointerClick(PointerEventData eventData)
    {
      // A click on a non-interactable control plays the disabled-click sound instead. Either sound
      // is skipped when its variable is unset.
      if (this._selectable.IsInteractable())
      {
        if (!(this.ClickAudio != null))
          return;
        Manager<SoundManager>.Current.PlayOnce(this.ClickAudio.Value, new UnityEngine.Vector3?());
      }
      else
      {
        if (!(this.DisabledClickAudio != null))
          return;
        Manager<SoundManager>.Current.PlayOnce(this.DisabledClickAudio.Value, new UnityEngine.Vector3?());
      }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      // Hovering over a disabled control plays nothing.
      if (!this._selectable.IsInteractable() || !(this.HoverAudio != null))
        return;
      Manager<SoundManager>.Current.PlayOnce(this.HoverAudio.Value, new UnityEngine.Vector3?());
    }

    protected override void Apply(T target)
    {
      if (!(this.Colors != null))
        return;
      // ColorBlock is a struct, so it is copied, edited and then assigned back. Entries whose
      // variable is null keep their current color.
      ColorBlock colors = target.colors;
      if (this.Colors.NormalColor != null)
        colors.normalColor = this.Colors.NormalColor.Value;
      if (this.Colors.HighlightedColor != null)
        colors.highlightedColor = this.Colors.HighlightedColor.Value;
      if (this.Colors.PressedColor != null)
        colors.pressedColor = this.Colors.PressedColor.Value;
      if (this.Colors.DisabledColor != null)
        colors.disabledColor = this.Colors.DisabledColor.Value;
      target.colors = colors;
    }
  }
}
