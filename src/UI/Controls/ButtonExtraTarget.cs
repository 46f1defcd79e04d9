/*
 * Mirrors a ButtonEx's selection state onto a second Graphic on this object by cross-fading the
 * graphic's color. It subscribes to the button's StateTransition event while enabled and
 * unsubscribes when disabled or when the button is replaced. Each subscription, and each inspector
 * validation, applies the current state at once. The colors come from the button's ColorBlock, or
 * from a custom block when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
  [RequireComponent(typeof (Graphic))]
  public class ButtonExtraTarget : MonoBehaviour
  {
    public ButtonEx Button
    {
      get => _button;
      set
      {
        // Moves the subscription from the old button to the new one. A new button is only
        // subscribed while this component is active and enabled; otherwise OnEnable subscribes
        // later.
        if (_button == value)
          return;
        if (_button != null)
          Unsubscribe();
        _button = value;
        if (_button == null || !isActiveAndEnabled)
          return;
        Subscribe();
      }
    }

    public ColorBlock? CustomColors
    {
      // Null when the custom block is off. Assigning null turns it off and resets the stored block
      // to default(ColorBlock).
      get => !_useCustomColors ? new ColorBlock?() : new ColorBlock?(_customColors);
      set
      {
        _customColors = value.GetValueOrDefault();
        _useCustomColors = value.HasValue;
      }
    }

    [SerializeField]
    private ButtonEx _button;

    [SerializeField]
    private ColorBlock _customColors = ColorBlock.defaultColorBlock;

    [SerializeField]
    private bool _useCustomColors;

    [SerializeField]
    private bool _useCustomFadeDuration;

    /// <summary>
    /// The custom fade duration is read from _customColors even when custom colors are off.
    /// </summary>
    private float GetFadeDuration(bool instant)
    {
      if (instant)
        return 0f;
      return _useCustomFadeDuration ? _customColors.fadeDuration : _button.colors.fadeDuration;
    }

    private Color GetTargetColor(ButtonEx.SelectionStateEx state)
    {
      return ButtonHelper.GetColorForState(_useCustomColors ? _customColors : _button.colors, state);
    }

    private void OnDisable()
    {
      if (_button == null)
        return;
      Unsubscribe();
    }

    private void OnEnable()
    {
      if (_button == null)
        return;
      Subscribe();
    }

    private void OnStateTransition(ButtonEx.SelectionStateEx state, bool instant)
    {
      // The fade ignores time scale, so paused game time doesn't freeze it, and it tweens alpha as
      // well.
      GetComponent<Graphic>().CrossFadeColor(GetTargetColor(state), GetFadeDuration(instant), ignoreTimeScale: true, useAlpha: true);
    }

    private void OnValidate()
    {
      if (!_button)
        return;
      OnStateTransition(_button.CurrentSelectionState, instant: true);
    }

    private void Subscribe()
    {
      _button.StateTransition += OnStateTransition;
      // Applies the button's current state instantly, so the graphic matches before any transition
      // event arrives.
      OnStateTransition(_button.CurrentSelectionState, instant: true);
    }

    private void Unsubscribe()
    {
      _button.StateTransition -= OnStateTransition;
    }
  }
}
