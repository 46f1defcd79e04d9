/*
 * Switches a Button's normal color between two inspector-set colors depending on ShouldOverride.
 * Awake caches the Button and applies the current choice. Later changes to the flag reapply it.
 * Only normalColor in the button's ColorBlock is replaced.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
  [RequireComponent(typeof (Button))]
  public class ButtonColorOverride : MonoBehaviour
  {
    [NotNull]
    public Button Button { get; private set; }

    public bool ShouldOverride
    {
      get => _override;
      set
      {
        if (value == _override)
          return;
        _override = value;
        InvalidateColor();
      }
    }

    public Color NormalColor;

    public Color OverrideColor;

    private bool _override;

    private void Awake()
    {
      Button = GetComponent<Button>();
      InvalidateColor();
    }

    private void InvalidateColor()
    {
      // ShouldOverride can be set before Awake has cached the Button. In that case nothing is
      // applied until Awake runs.
      if (Button == null)
        return;
      var colors = Button.colors;
      colors.normalColor = _override ? OverrideColor : NormalColor;
      Button.colors = colors;
    }
  }
}
