/*
 * A row with previous and next buttons around a value that is polled every frame. A Color value is
 * shown as tinted swatch text, and any other value through ToString. The optional predicates
 * enable the buttons, and a null predicate counts as allowed. When the row is not interactable,
 * its content is dimmed. Update does nothing until Initialize has run.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
  public class SettingsStepper : MonoBehaviour
  {
    [SerializeField] private Color _textColor = Color.black;
    private Text _colorValueText;
    private bool _initialized;

    private Action _next;

    private Button _nextButton;

    private Action _prev;

    private Button _prevButton;

    private Text _stringValueText;

    private Func<object> _value;

    public Func<bool> CanNext { get; set; }
    public Func<bool> CanPrev { get; set; }
    public Func<bool> Interactable { get; set; }

    public Color TextColor
    {
      get => _textColor;
      set => _textColor = value;
    }

    public void Initialize([NotNull] Func<object> value, [NotNull] Action prev, [NotNull] Action next)
    {
      if (value == null) throw new ArgumentNullException(nameof(value));
      if (prev == null) throw new ArgumentNullException(nameof(prev));
      if (next == null) throw new ArgumentNullException(nameof(next));
      
      _prevButton = transform.Find<Button>("PrevButton");
      _nextButton = transform.Find<Button>("NextButton");
      _colorValueText = transform.Find<Text>("ColorValue");
      _stringValueText = transform.Find<Text>("StringValue/Text");

      // The listeners read _prev and _next when clicked, so setting those fields below is in time
      // for any click.
      _prevButton.onClick.AddListener(() => _prev());
      _nextButton.onClick.AddListener(() => _next());

      _value = value;

      _prev = prev;
      _next = next;

      _initialized = true;
    }

    protected void Update()
    {
      if (!_initialized) return;

      // With no Interactable predicate the row is treated as interactable.
      var interactable = Interactable?.Invoke() ?? true;

      _prevButton.interactable = interactable && (CanPrev?.Invoke() ?? true);
      _nextButton.interactable = interactable && (CanNext?.Invoke() ?? true);

      var value = _value();
      if (value is Color)
      {
        var valueAsColor = (Color) value;
        // The swatch alpha is set outright to 1 or 0.3, whatever the color's own alpha.
        _colorValueText.color = valueAsColor.WithAlpha(interactable ? 1f : .3f);
        _colorValueText.SetActive(true);
        // Hides the container of the string text, not only the text.
        _stringValueText.transform.parent.SetActive(false);
      }
      else
      {
        _stringValueText.text = value.ToString();
        // This scales the configured alpha, so an alpha of 0.8 shows as 0.24 when the row isn't
        // interactable.
        _stringValueText.color = _textColor.WithAlpha(_textColor.a * (interactable ? 1f : .3f));
        _colorValueText.SetActive(false);
        _stringValueText.transform.parent.SetActive(true);
      }
    }
  }
}
