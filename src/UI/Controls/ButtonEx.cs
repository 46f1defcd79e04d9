/*
 * Extends the UGUI Button to publish each state transition as an event, to force instant
 * transitions, and to allow interaction even when the base rules would block it. The public
 * SelectionStateEx mirrors Selectable's protected SelectionState, so listeners and color lookups
 * can use it from outside.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
  public class ButtonEx : Button
  {
    public event StateTransitionEvent StateTransition;

    public SelectionStateEx CurrentSelectionState => ConvertToSelectionStateEx(currentSelectionState);

    public bool ForceInstantStateTransition { get; set; }

    public bool IsInteractableOverride { get; set; }

    public Color GetColorForCurrentState()
    {
      return ButtonHelper.GetColorForState(colors, CurrentSelectionState);
    }

    public override bool IsInteractable()
    {
      // The override can only add interactability: true here wins over a disabled base button.
      return base.IsInteractable() || IsInteractableOverride;
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
      instant = instant || ForceInstantStateTransition;
      base.DoStateTransition(state, instant);
      // Raised after the base transition, with the same instant flag that was actually used.
      StateTransition?.Invoke(ConvertToSelectionStateEx(state), instant);
    }

    private SelectionStateEx ConvertToSelectionStateEx(SelectionState state)
    {
      // A plain cast, so it depends on these enum members keeping the same order as
      // Selectable.SelectionState.
      return (SelectionStateEx) state;
    }

    public enum SelectionStateEx
    {
      Normal,
      Highlighted,
      Pressed,
      Selected,
      Disabled,
    }

    public delegate void StateTransitionEvent(SelectionStateEx state, bool instant);
  }
}
